/*
 * Wraps Unity's non-allocating 2D physics queries around two static 32-slot buffers, one for
 * colliders and one for cast hits. Each query overwrites the previous results, and at most 32 hits
 * are seen. The overlap helpers return a count, the first collider, or call a callback per
 * collider; the cast helpers report only whether anything was hit. ObstacleAvoidanceScan uses
 * CircleCast to find a clear heading, and OverlapCircleSectorNonAlloc narrows a circle query to a
 * cone.
 */
using UnityEngine;

namespace Gardaro.Core {
  public sealed class Physics2DUtility {
    static private Collider2D[] results = new Collider2D[32];
    static private RaycastHit2D[] rayResults = new RaycastHit2D[32];

    /// <summary>
    /// The returned array is the shared buffer. Only its first hits entries belong to this query,
    /// and they are valid only until the next query.
    /// </summary>
    public static Collider2D[] OverlapCircle(Vector3 point, float radius, int mask, out int hits) {
      hits = Physics2D.OverlapCircleNonAlloc(point, radius, results, mask);
      return results;
    }

    public static int OverlapCircle(Vector3 point, float radius, int mask) {
      return OverlapCircle(point, radius, mask, null);
    }

    public static int OverlapCircle(Vector3 point, float radius, int mask, System.Action<Collider2D> forEach) {
      int colliderCounts = Physics2D.OverlapCircleNonAlloc(point, radius, results, mask);

      if(colliderCounts > 0 && forEach != null) {
        for(int i = 0; i < colliderCounts; ++i) {
          forEach(results[i]);
        }
      }

      return colliderCounts;
    }

    public static Collider2D FirstOverlapCircle(Vector3 point, float radius, int mask) {
      int colliderCounts = Physics2D.OverlapCircleNonAlloc(point, radius, results, mask);

      if(colliderCounts > 0) {
        return results[0];
      }

      return null;
    }

    public static bool Raycast(Vector2 origin, Vector2 direction, float distance, int mask) {
      return Physics2D.RaycastNonAlloc(origin, direction, rayResults, distance, mask) > 0;
    }

    public static bool CircleCast(Vector2 origin, float radius, Vector2 direction, float distance, int mask) {
      return Physics2D.CircleCastNonAlloc(origin, radius, direction, rayResults, distance, mask) > 0;
    }

    public static bool Linecast(Vector2 start, Vector2 end, int mask) {
      return Physics2D.LinecastNonAlloc(start, end, rayResults, mask) > 0;
    }

    public static Vector3 ObstacleAvoidanceScan(Vector3 origin, Vector3 direction, float radius, float distance, int mask) {
      if(!CircleCast(origin, radius, direction, distance, mask)) {
        return direction;
      }

      // Twelve steps of 15 degrees sweep up to 180 degrees on each side. Step i tries -15·i
      // degrees first, then +15·i, so i=1 tests -15 and +15. If every heading is blocked, the
      // original direction is returned.
      const int checkCount = 12;
      const float angle = 180f / checkCount;

      for(int i = 1; i <= checkCount; ++i) {
        // One jitter of up to ±2.5 degrees per step is shared by both sides of that step.
        var randomness = Random.Range(-2.5f, 2.5f);

        var newDirection = Quaternion.Euler(0f, 0f, i * angle * -1f + randomness) * direction;
        if(!CircleCast(origin, radius, newDirection, distance, mask)) {
          return newDirection;
        }

        newDirection = Quaternion.Euler(0f, 0f, i * angle + randomness) * direction;
        if(!CircleCast(origin, radius, newDirection, distance, mask)) {
          return newDirection;
        }
      }

      return direction;
    }

    public static bool OverlapPoint(Vector3 position, int layerMask) {
      return Physics2D.OverlapPointNonAlloc(position, results, layerMask) > 0;
    }

    public static int OverlapCircleSectorNonAlloc(Vector2 point, float radius, Vector2 direction, float angle, Collider2D[] results, int layerMask) {
      // Nulls the caller's array, so slots past the query's hit count are empty.
      ClearCollider2DArray(results);

      int index = 0;
      var hits = Physics2D.OverlapCircleNonAlloc(point, radius, results, layerMask);
      for(int i = 0; i < hits; ++i) {
        var zone = results[i];
        var position = zone.transform.position;

        position.x -= point.x;
        position.y -= point.y;
        // Only the XY offset counts, so z differences do not affect the angle.
        position.z = 0f;
        position.Normalize();

        // A collider is kept when the angle between its unit offset and direction is under half
        // the sector angle; with angle 90 the cutoff is cos 45°, about 0.707. Because direction is
        // used as given, it needs unit length. Kept colliders are packed in place at the front of
        // results.
        if(Vector2.Dot(position, direction) > Mathf.Cos(angle * Mathf.Deg2Rad * 0.5f)) {
          results[index++] = zone;
        }
      }

      return index;
    }

    static void ClearCollider2DArray(Collider2D[] array) {
      var length = array.Length;
      for(int i = 0; i < length; ++i) {
        array[i] = null;
      }
    }
  }
}
