/*
 * Skin for a flying unit: a front and back body, four front and four back wing pieces per side, a
 * shadow and a wave. ChangeSkin stores the data and reapplies sprites. The data is cast with as,
 * so data of any other skin type becomes null. In that case the base hook still runs, but every
 * renderer keeps its previous sprite. Each renderer takes the data field of the same name.
 */
using CatQuest.Data;
using UnityEngine;

public class UnitSkin_Flying : UnitSkin
{
	public SpriteRenderer bodyFront;
	public SpriteRenderer bodyBack;
	public SpriteRenderer leftWingFront;
	public SpriteRenderer leftWingFront2;
	public SpriteRenderer leftWingFront3;
	public SpriteRenderer leftWingFront4;

	public SpriteRenderer rightWingFront;
	public SpriteRenderer rightWingFront2;
	public SpriteRenderer rightWingFront3;
	public SpriteRenderer rightWingFront4;

	public SpriteRenderer leftWingBack;
	public SpriteRenderer leftWingBack2;
	public SpriteRenderer leftWingBack3;
	public SpriteRenderer leftWingBack4;

	public SpriteRenderer rightWingBack;
	public SpriteRenderer rightWingBack2;
	public SpriteRenderer rightWingBack3;
	public SpriteRenderer rightWingBack4;

	public SpriteRenderer shadow;
	public SpriteRenderer wave;

	public UnitSkinData_Flying data;

	/// <summary>
	/// The incoming data replaces the stored data even when the cast fails. The stored value then
	/// stays null until a flying skin is passed in.
	/// </summary>
	public override void ChangeSkin(UnitSkinData data)
	{
		this.data = data as UnitSkinData_Flying;
		OnSkinChanged();
	}

	protected override void OnSkinChanged()
	{
		// The base hook runs before the null check, so it runs even when no flying data is set.
		base.OnSkinChanged();
		if (data != null)
		{
			// All renderers are assigned in one pass. A null sprite in the data clears that
			// renderer's sprite.
			bodyFront.sprite = data.bodyFront;
			bodyBack.sprite = data.bodyBack;
			leftWingFront.sprite = data.leftWingFront;
			leftWingFront2.sprite = data.leftWingFront2;
			leftWingFront3.sprite = data.leftWingFront3;
			leftWingFront4.sprite = data.leftWingFront4;

			rightWingFront.sprite = data.rightWingFront;
			rightWingFront2.sprite = data.rightWingFront2;
			rightWingFront3.sprite = data.rightWingFront3;
			rightWingFront4.sprite = data.rightWingFront4;

			leftWingBack.sprite = data.leftWingBack;
			leftWingBack2.sprite = data.leftWingBack2;
			leftWingBack3.sprite = data.leftWingBack3;
			leftWingBack4.sprite = data.leftWingBack4;

			rightWingBack.sprite = data.rightWingBack;
			rightWingBack2.sprite = data.rightWingBack2;
			rightWingBack3.sprite = data.rightWingBack3;
			rightWingBack4.sprite = data.rightWingBack4;

			shadow.sprite = data.shadow;
			wave.sprite = data.wave;
		}
	}
}
