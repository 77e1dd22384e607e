/*
 * Plays the game-over animation behind a black-mask fade and can show a lives-left counter.
 * SetLivesLeft displays the starting count and plays the deduction animation. The animation's
 * event then calls AnimEvent_ChangeValueNow to swap in the new count.
 */
using TMPro;

using UnityEngine;

public class GameOverPanelViewController : BasePanelViewController
{
	/// <summary>
	/// Animator state hashes are computed once and shared by all instances.
	/// </summary>
	private static int gameOverHash = Animator.StringToHash("UI_GameOver");
    private static int gameOverLivesLeftDeductHash = Animator.StringToHash("UI_GameOver_LivesLeftDeduct");

    [SerializeField] Animator animator;
	[SerializeField] BlackMaskViewController blackMask;

	
	[Header("Lives Left References")]
	[SerializeField] GameObject refLivesLeftGroup;
	[SerializeField] TextMeshProUGUI nineLivesLabelX;
	[SerializeField] TextMeshProUGUI txtLivesLeftValue;
    int livesLeftFrom;
    int livesLeftTo;

	public override void Show()
    {
		animator.enabled = true;
        baseCanvas.enabled = true;
		blackMask.FadeIn();
		animator.Play(gameOverHash);
	}

    public override void Hide()
    {
        animator.enabled = false;
        baseCanvas.enabled = false;
        base.Hide();
    }

    /// <summary>
    /// Only the starting value is shown here; the final value appears when the animation event
    /// fires.
    /// </summary>
    public void SetLivesLeft( int from, int to ) {
        nineLivesLabelX.SetText( "x" );
        txtLivesLeftValue.gameObject.SetActive( true );
		refLivesLeftGroup.SetActive( true );
        animator.Play( gameOverLivesLeftDeductHash );
        livesLeftFrom = from;
        livesLeftTo = to;
        txtLivesLeftValue.text = livesLeftFrom.ToString();
    }

    /// <summary>
    /// Shows "-" in place of the multiplier and hides the number.
    /// </summary>
    public void DisableLifeCounter() {
        nineLivesLabelX.SetText( "-" );
        txtLivesLeftValue.gameObject.SetActive( false ); 
    }

    public void HideLivesLeft() {
        refLivesLeftGroup.SetActive( false );
    }

    public void AnimEvent_ChangeValueNow() {
        this.txtLivesLeftValue.text = livesLeftTo.ToString();
    }

}
