/*
 * Marks a player with an arrow. `Initialize` picks the sprite from the player id: 0 and 1 have
 * sprites, and other ids keep the current one. `Execute` snaps to the entity's view, so it must
 * not run after `TearDown` clears the entity. The fades last 0.3 s and use `SetUpdate(true)`, so
 * they ignore the time scale.
 */
using UnityEngine;
using Gardaro.Core;
using UnityEngine.UI;
using DG.Tweening;

public class WorldUIPlayerArrrowViewController : PoolableMonoBehaviour
{
    [SerializeField] Image image;
    [SerializeField] Sprite player1;
    [SerializeField] Sprite player2;

    private GameEntity e;

    protected internal override void OnCreateInstance()
    {

    }

    protected internal override void OnGetInstance()
    {

    }

    protected internal override void OnReturnInstance()
    {

    }

    public void Initialize(GameEntity e)
    {
        this.e = e;
        if (e.playerId.value == 0) image.sprite = player1;
        if (e.playerId.value == 1) image.sprite = player2;
    }

    public void TearDown()
    {
        e = null;
    }

    public void Execute()
    {
        transform.position = e.view.transform.position;
    }

    public void FadeIn()
    {
        // A partly faded image restarts from alpha 0; a fully opaque image is left alone.
        if (image.color.a < 1f)
        {
            image.DOKill();
            var color = image.color;
            color.a = 0;
            image.color = color;
            image.DOFade(1f, 0.3f).SetUpdate(true);
        }
    }

    public void FadeOut()
    {
        if (image.color.a > 0f)
        {
            image.DOKill();
            image.DOFade(0f, 0.3f).SetUpdate(true);
        }
    }

}
