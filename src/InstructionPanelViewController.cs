/*
 * Shows a translated instruction line and, in tutorial mode, a button hint for one player's
 * action. Calling SetData or SetDataForTutorial before Show sets the mode that Show applies.
 */
using DG.Tweening;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

using CatQuest.Data;
using Gardaro.Localization;

public class InstructionPanelViewController : BasePanelViewController
{
	[SerializeField] ButtonHint buttonHint;
	[SerializeField] TextMeshProUGUI instruction;

	bool usesButtonHint;

	#region Show/Hide
	public void SetData(string message)
	{
		usesButtonHint = false;
		SetText(message);
	}

	public void SetDataForTutorial(string message, int playerId, int actionId)
	{
		usesButtonHint = true;
		SetText(message);
		buttonHint.SetValues(playerId, actionId, true);
	}

	void SetText(string message)
	{
		instruction.SetTranslatedText( message );
	}

	/// <summary>
	/// Activates and shows the hint only if the most recent SetData call was the tutorial variant.
	/// </summary>
	public override void Show()
	{
		baseCanvas.enabled = true;
		buttonHint.gameObject.SetActive(usesButtonHint);
		buttonHint.UpdateView( -1, true );
		if (usesButtonHint)
		{
			buttonHint.Show();
		}
		else
		{
			buttonHint.Hide();
		}
	}

	public override void Hide()
	{
		base.Hide();
	}
    #endregion
}
