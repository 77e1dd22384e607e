/*
 * Keeps the grassland and desert tilemap grids alive across scene loads and switches them on and
 * off together. Enable turns on rendering and physics simulation, and Disable turns both off.
 * Awake builds the composite collider geometry once, up front.
 */
using UnityEngine;
using UnityEngine.Tilemaps;

public class TilemapGridOptimized : MonoBehaviour
{
    [SerializeField]
    private TilemapRenderer[] tilemapRenderers = null;

    [SerializeField]
    private TilemapCollider2D grasslandTilemapCollider = null;

    [SerializeField]
    private TilemapCollider2D desertTilemapCollider = null;

    [SerializeField]
    private CompositeCollider2D grasslandCompositeCollider = null;

    [SerializeField]
    private CompositeCollider2D desertCompositeCollider = null;

    [SerializeField]
    private Rigidbody2D grasslandRigidbody = null;

    [SerializeField]
    private Rigidbody2D desertRigidbody = null;

    void Awake()
    {
        // The object survives scene loads, so it is registered with Bootstrap for teardown.
        DontDestroyOnLoad(gameObject);
        Bootstrap.RegisterObjectForTearDown(gameObject);

        // Builds the merged collider outlines in Awake, before any call to Enable.
        grasslandCompositeCollider.GenerateGeometry();
        desertCompositeCollider.GenerateGeometry();
    }

    public void Enable()
    {
        EnableRigidbody();
        foreach (var tilemapRenderer in tilemapRenderers)
        {
            tilemapRenderer.enabled = true;
        }
    }

    public void Disable()
    {
        DisableRigidbody();
        foreach (var tilemapRenderer in tilemapRenderers)
        {
            tilemapRenderer.enabled = false;
        }
    }

    void EnableRigidbody()
    {
        // Toggling simulated takes the bodies and their attached colliders in and out of physics
        // without destroying them.
        grasslandRigidbody.simulated = true;
        desertRigidbody.simulated = true;
    }

    void DisableRigidbody()
    {
        grasslandRigidbody.simulated = false;
        desertRigidbody.simulated = false;
    }
}
