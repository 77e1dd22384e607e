/*
 * Drifts a cloud, with its shadow and reflection parts, 4 units along x over a 20-second loop from
 * its starting position, fading in over the first fifth of the loop and out over the last fifth.
 * The cloud's own alpha also depends on its height above the camera. Visibility changes from the
 * three parts are merged and re-dispatched, so a manager can run Execute only while some part is
 * on screen.
 */
using UnityEngine;

public class CloudFader : MonoBehaviour
{
    [SerializeField] private CloudRendererPart cloud;
    [SerializeField] private CloudRendererPart cloudShadow;
    [SerializeField] private CloudRendererPart cloudReflection;

    static float distanceToTravel = 4f;
    static float travelPeriod = 20f;

    /// <summary>
    /// Fade-in ends at 0.2 of the loop and fade-out starts at 0.8, making both fades equally long.
    /// </summary>
    const float tFade = 0.2f;
    const float tComp = 0.8f;

    const float shadowAlpha = 0.5f;
    const float reflectionAlpha = 0.3f;
    float elapsedTime;
    Vector3 startingPosition;

    public Sigtrap.Relays.Relay<CloudFader, bool> OnVisibilityChanged = new Sigtrap.Relays.Relay<CloudFader, bool>();

    public bool isFullOpacity {
        set {
            if(value == true) {
                UpdateOpacity();
            }
            else {
                UpdateOpacity();
            }
        }
    }

    void Awake()
    {
        cloud.OnVisibilityChanged.AddListener(CloudRendererPart_OnVisibilityChanged);
        cloudShadow.OnVisibilityChanged.AddListener(CloudRendererPart_OnVisibilityChanged);
        cloudReflection.OnVisibilityChanged.AddListener(CloudRendererPart_OnVisibilityChanged);

        UpdateOpacity();

        startingPosition = transform.position;
    }

    public void Execute()
    {
        // Subtracts one period to wrap, so the cloud jumps back to its start while the leftover
        // time keeps the loop continuous.
        if(elapsedTime > travelPeriod) {
            elapsedTime -= travelPeriod;
        }

        float tNormalized = elapsedTime / travelPeriod;

        Vector3 position = startingPosition;
        position.x += tNormalized * distanceToTravel;
        transform.position = position;

        // At 2 s tNormalized is 0.1, giving factor 0.5; at 18 s it is 0.9, giving 1 - 0.1 / 0.2 =
        // 0.5.
        if(tNormalized < tFade) {
            UpdateOpacity(tNormalized / tFade);
        }
        else if(tNormalized > tComp) {
            UpdateOpacity(1f - (tNormalized - tComp) / tFade);
        }
        else {
            UpdateOpacity(1f);
        }

        // Time advances after positioning, so the first call shows the start position.
        elapsedTime += Time.deltaTime;
    }

    void UpdateOpacity(float factor = 1f)
    {
        const float fullOpacity = .9f;
        float cameraPositionY = Com.LuisPedroFonseca.ProCamera2D.ProCamera2D.Instance.GameCamera.transform.position.y;
        float minY = cameraPositionY + 2.2f;
        float maxY = cameraPositionY + 6f;
        // Alpha rises from 0 at 2.2 units above the camera to 0.9 at 6 units above, and Mathf.Lerp
        // clamps outside that band; a cloud 4.1 units above gets 0.45 before the fade factor.
        float opacity = factor * Mathf.Lerp(0f, fullOpacity, (transform.position.y - minY) / (maxY - minY));

        cloud.SetAlpha(opacity);

        // Shadow and reflection ignore height and use fixed alphas scaled only by the fade factor.
        cloudShadow.SetAlpha(factor * shadowAlpha);

        cloudReflection.SetAlpha(factor * reflectionAlpha);
    }

    private void CloudRendererPart_OnVisibilityChanged()
    {
        // Visible while at least one of the three parts is visible.
        var isVisible = cloud.isVisible || cloudShadow.isVisible || cloudReflection.isVisible;
        OnVisibilityChanged.Dispatch(this, isVisible);
    }
}
