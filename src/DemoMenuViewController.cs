using Sigtrap;
using Sigtrap.Relays;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Assertions;
using DG.Tweening;

public class DemoMenuViewController : MonoBehaviour
{

    [SerializeField] TitleSceneMenuItemView onePlayer;
    [SerializeField] TitleSceneMenuItemView twoPlayer;    
    
    public Relay OnOnePlayer = new Relay();
    public Relay OnTwoPlayer = new Relay();
    
    public void Activate()
    {
        EventSystem.current.SetSelectedGameObject(onePlayer.gameObject);
        onePlayer.OnMenuItemSubmit.AddListener(onOnePlayer_OnMenuItemSubmit);
        twoPlayer.OnMenuItemSubmit.AddListener(twoPlayer_OnMenuItemSubmit);
    }

    public void Deactivate()
    {
        onePlayer.OnMenuItemSubmit.RemoveListener(onOnePlayer_OnMenuItemSubmit);
        twoPlayer.OnMenuItemSubmit.RemoveListener(twoPlayer_OnMenuItemSubmit);
    }

    private void onOnePlayer_OnMenuItemSubmit()
    {
        OnOnePlayer.Dispatch();
    }

    private void twoPlayer_OnMenuItemSubmit()
    {
        OnTwoPlayer.Dispatch();
    }
}
