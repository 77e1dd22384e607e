/*
 * Shows the player's gold from the shared game state and redraws whenever the gold entity notifies
 * its listeners. Initialize must run first, because it sets the context that UpdateView reads.
 */
using UnityEngine;

public class GoldCounter : MonoBehaviour, IGoldListener {
    public UnityEngine.CanvasGroup canvasGroup;

    GameStateContext gameStateContext;

    [SerializeField]
    StatIconText goldIconText;

    public void Initialize()
    {
        gameStateContext = Contexts.sharedInstance.gameState;
        gameStateContext.goldEntity.AddGoldListener(this);
        UpdateView();
    }

    public void TearDown() {
        gameStateContext = Contexts.sharedInstance.gameState;
        gameStateContext.goldEntity.RemoveGoldListener(this, true);
    }

    public void UpdateView()
    {
        goldIconText.SetText(gameStateContext.gold.value.ToString());
    }

    void IGoldListener.OnGold(GameStateEntity entity, int value)
    {
        UpdateView();
    }
}
