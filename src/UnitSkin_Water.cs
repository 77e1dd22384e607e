/*
 * Skin for a water unit: front and back body halves plus two ripple layers. Data of another skin
 * type becomes null through the as cast. The base hook still runs, but no sprites change.
 */
using CatQuest.Data;
using UnityEngine;

public class UnitSkin_Water : UnitSkin
{
	public SpriteRenderer bodyFrontTop;
	public SpriteRenderer bodyFrontBottom;
	public SpriteRenderer bodyBackTop;
	public SpriteRenderer bodyBackBottom;
	public SpriteRenderer ripple1;
	public SpriteRenderer ripple2;

	public UnitSkinData_Water data;

	public override void ChangeSkin(UnitSkinData data)
	{
		this.data = data as UnitSkinData_Water;
		OnSkinChanged();
	}

	protected override void OnSkinChanged()
	{
		base.OnSkinChanged();
		if (data != null)
		{
			// Top and bottom halves are separate renderers. Each takes the data sprite of the same
			// name.
			bodyFrontTop.sprite = data.bodyFrontTop;
			bodyFrontBottom.sprite = data.bodyFrontBottom;
			bodyBackTop.sprite = data.bodyBackTop;
			bodyBackBottom.sprite = data.bodyBackBottom;
			ripple1.sprite = data.ripple1;
			ripple2.sprite = data.ripple2;
		}
	}
}
