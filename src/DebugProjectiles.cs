/*
 * Moves a transform each frame by direction times speed times frame time, recording its position
 * before and after the step.
 */
using UnityEngine;

public class DebugProjectiles : MonoBehaviour
{
    public Transform transformToMove;

    public Vector3 currentPosition;
    public Vector3 nextPosition;
    public Vector3 moveDirection;
    public float moveSpeed;

    public float sqrDistanceTravelled;
    public float distanceTravelled;

    void Start()
    {
        
    }

    void Update()
    {
        float delta = Time.deltaTime;

        currentPosition = transformToMove.position;
        transformToMove.position += (moveDirection * moveSpeed * delta);
        nextPosition = transformToMove.position;

        // Sums squared step lengths, so steps of 3 and 4 give 25, and distanceTravelled becomes 5.
        sqrDistanceTravelled += (nextPosition - currentPosition).sqrMagnitude;
        distanceTravelled = Mathf.Sqrt(sqrDistanceTravelled);
    }
}
