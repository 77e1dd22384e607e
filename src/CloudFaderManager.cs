/*
 * Animates only the clouds that are on screen: at Awake it subscribes to every CloudFader in the
 * scene, keeps the visible ones in a set driven by their visibility events, and calls Execute on
 * them each frame. Minimap mode stops that per-frame update and re-applies opacity on every cloud.
 */
using System.Collections.Generic;
using UnityEngine;

public class CloudFaderManager : MonoBehaviour
{
    private CloudFader[] cloudFaders;
    private HashSet<CloudFader> activeCloudFaders = new HashSet<CloudFader>();
    /// <summary>
    /// False in minimap mode; while false no cloud moves or fades.
    /// </summary>
    private bool willUpdateCloudFaders = true;

    void Awake()
    {
        cloudFaders = FindObjectsOfType<CloudFader>();
        foreach(var cloud in cloudFaders) {
            cloud.OnVisibilityChanged.AddListener(Cloud_OnVisibilityChanged);
        }
    }

    public void EnableMinimapMode()
    {
        willUpdateCloudFaders = false;
        foreach(var cloudFader in cloudFaders) {
            cloudFader.isFullOpacity = true;
        }
    }

    public void DisableMinimapMode()
    {
        willUpdateCloudFaders = true;
        foreach(var cloudFader in cloudFaders) {
            cloudFader.isFullOpacity = false;
        }
    }

    void OnDisable()
    {
        // After clearing, a cloud that is already visible rejoins the set only on its next
        // visibility change.
        activeCloudFaders.Clear();
    }

    void Update()
    {
        if(willUpdateCloudFaders) {
            foreach(CloudFader activeCloudFader in activeCloudFaders) {
                activeCloudFader.Execute();
            }
        }
    }

    private void Cloud_OnVisibilityChanged(CloudFader cloud, bool visible)
    {
        if(visible) {
            activeCloudFaders.Add(cloud);
        }
        else {
            activeCloudFaders.Remove(cloud);
        }
    }
}
