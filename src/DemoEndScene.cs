/*
 * Runs the demo-end screen. On start it registers for UI input, plays the background music and
 * shows the menu. Every UI action is passed to the menu along with its player ID. Disabling
 * unregisters and tears the menu down, and destruction destroys every entity that carries an input
 * action.
 */
using UnityEngine;
using Entitas;

public class DemoEndScene : MonoBehaviour, IUIInputListener
{
    [SerializeField] CatQuest.Data.SoundData bgm;
    [Header("[ Menu ]")]
    [SerializeField] DemoEndSceneMenu menu;

    void Start()
    {
        Contexts.sharedInstance.gUI.gUIBaseEntity.AddUIInputListener(this);
        Contexts.sharedInstance.audio.CreateBGM(bgm);
        menu.Initialize();
        menu.Show();
    }

    void OnDisable()
    {
        Contexts.sharedInstance.gUI.gUIBaseEntity.RemoveUIInputListener(this);
        menu.TearDown();
    }

    public void OnUIInput(GUIEntity entity, int playerID, UIInputActions action)
    {
        menu.HandleInput(playerID, action);
    }

    void OnDestroy()
    {
        foreach (var entity in Contexts.sharedInstance.input.GetEntities(InputMatcher.InputAction))
        {
            entity.Destroy();
        }
    }
}
