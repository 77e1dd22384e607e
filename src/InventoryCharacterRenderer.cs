/*
 * Renders the cat and dog characters through their own cameras into off-screen textures that two
 * RawImages display inside the UI. Awake creates the textures and leaves everything off. Enable
 * and Disable switch the cameras and animators together, and OnDisable detaches and releases the
 * textures.
 */
using UnityEngine;
using UnityEngine.UI;
public class InventoryCharacterRenderer : MonoBehaviour
{
    [Header("[ Targets ]")]
    [SerializeField] private RawImage                                   catCharacterImage;
    [SerializeField] private RawImage                                   dogCharacterImage;
    
    [SerializeField] private Camera                                     catCamera;
    [SerializeField] private Camera                                     dogCamera;

    [SerializeField] private Animator                                   catAnimator;
    [SerializeField] private Animator                                   dogAnimator;

    private RenderTexture                                               catRenderTexture;
    private RenderTexture                                               dogRenderTexture;

    private SavedGame                                                   savedGame;

    #region Unity API
    private void Awake()
    {
        // Square 500 by 500 colour textures with no depth buffer. Each camera is bound here,
        // and Enable binds the cameras again and hands the textures to the images.
        catRenderTexture                                = new RenderTexture(500, 500, 0, RenderTextureFormat.ARGB32);
        dogRenderTexture                                = new RenderTexture(500, 500, 0, RenderTextureFormat.ARGB32);

        catCamera.targetTexture                         = catRenderTexture;
        dogCamera.targetTexture                         = dogRenderTexture;
        
        Disable();
    }
    #endregion
    /// <summary>
    /// Binds each camera to its texture again and gives the textures to the images before turning
    /// cameras and animators on, which restores the bindings OnDisable cleared.
    /// </summary>
    public void Enable()
    {
        catCamera.targetTexture                         = catRenderTexture;
        dogCamera.targetTexture                         = dogRenderTexture;

        catCharacterImage.texture                       = catRenderTexture;
        dogCharacterImage.texture                       = dogRenderTexture;

        catCamera.enabled                               = dogCamera.enabled 
                                                        = true;

        catAnimator.enabled                             = dogAnimator.enabled 
                                                        = true;
    }

    /// <summary>
    /// Stops the cameras and animators but keeps the textures and bindings.
    /// </summary>
    public void Disable()
    {
        catCamera.enabled                               = dogCamera.enabled 
                                                        = false;

        catAnimator.enabled                             = dogAnimator.enabled 
                                                        = false;
    }

    /// <summary>
    /// Unity calls this when the component or its object is disabled. Each camera is detached
    /// before its texture is released, and the texture objects remain for a later Enable.
    /// </summary>
    private void OnDisable()
    {
        Debug.Log("Releasing render textures!");

        Disable();

        catCamera.targetTexture                         = null;
        catRenderTexture.Release();

        dogCamera.targetTexture                         = null;
        dogRenderTexture.Release();
    }
}
