/*
 * Skin for a humanoid unit. It covers head, face, body, arms, legs, hair, ears, headgear, short
 * and long weapon sprites, and a shadow. ChangeSkin stores the data and reapplies the sprites. The
 * data is cast with as, so passing data of another skin type sets it to null. The base hook then
 * still runs, but every renderer keeps its old sprite. Most renderers take the data field of the
 * same name.
 */
using CatQuest.Data;
using UnityEngine;

public class UnitSkin_Humanoid : UnitSkin
{
	public SpriteRenderer headFront;
	public SpriteRenderer headBack;
	public SpriteRenderer eyes;
	public SpriteRenderer eyesClosed;
	public SpriteRenderer mouth;
	public SpriteRenderer bodyFront;
	public SpriteRenderer bodyBack;
	public SpriteRenderer upperArmFront;
	public SpriteRenderer upperArmFront2;
	public SpriteRenderer lowerArmFront;
	public SpriteRenderer lowerArmFront2;
	public SpriteRenderer upperArmBack;
	public SpriteRenderer lowerArmBack;
	public SpriteRenderer legs1;
	public SpriteRenderer legs2;
	public SpriteRenderer legs3;
	public SpriteRenderer legs4;
	public SpriteRenderer hair1;
	public SpriteRenderer hair2;
	public SpriteRenderer hair3;
	public SpriteRenderer hair4;
	public SpriteRenderer earLeftFront;
	public SpriteRenderer earRightFront;
	public SpriteRenderer earLeftBack;
	public SpriteRenderer earRightBack;
	public SpriteRenderer headgearFront;
	public SpriteRenderer headgearBack;
	public SpriteRenderer weapon;
	public SpriteRenderer weaponBack;
	public SpriteRenderer weaponHand;
	public SpriteRenderer weaponHandBack;
	public SpriteRenderer shadow;

	public SpriteRenderer weaponLong;
	public SpriteRenderer weaponBackLong;
	public SpriteRenderer weaponHandLong;

	public UnitSkinData_Humanoid data;

	/// <summary>
	/// The stored data is replaced before the refresh, so a failed cast leaves it null until
	/// humanoid data is passed in.
	/// </summary>
	public override void ChangeSkin(UnitSkinData data)
	{
		this.data = data as UnitSkinData_Humanoid;
		OnSkinChanged();
	}

	protected override void OnSkinChanged()
	{
		// Runs before the null check, so the base hook runs even when no humanoid data is stored.
		base.OnSkinChanged();
		if (data != null)
		{
			headFront.sprite = data.headFront;
			headBack.sprite = data.headBack;
			eyes.sprite = data.eyes;
			eyesClosed.sprite = data.eyesClosed;
			mouth.sprite = data.mouth;
			bodyFront.sprite = data.bodyFront;
			bodyBack.sprite = data.bodyBack;
			// The renderers that end in 2 take the same sprite as their base renderer, from
			// upperArmFront and lowerArmFront. The data has no separate second sprite for them.
			upperArmFront.sprite = data.upperArmFront;
			upperArmFront2.sprite = data.upperArmFront;
			lowerArmFront.sprite = data.lowerArmFront;
			lowerArmFront2.sprite = data.lowerArmFront;
			upperArmBack.sprite = data.upperArmBack;
			lowerArmBack.sprite = data.lowerArmBack;
			// Legs and hair copy four numbered sprites one-to-one. Ear and headgear sprites map to
			// the renderers of the same name.
			legs1.sprite = data.legs1;
			legs2.sprite = data.legs2;
			legs3.sprite = data.legs3;
			legs4.sprite = data.legs4;
			hair1.sprite = data.hair1;
			hair2.sprite = data.hair2;
			hair3.sprite = data.hair3;
			hair4.sprite = data.hair4;
			earLeftFront.sprite = data.earLeftFront;
			earLeftBack.sprite = data.earLeftBack;
			earRightFront.sprite = data.earRightFront;
			earRightBack.sprite = data.earRightBack;
			headgearFront.sprite = data.headgearFront;
			headgearBack.sprite = data.headgearBack;
			weapon.sprite = data.weapon;
			weaponBack.sprite = data.weaponBack;
			weaponHand.sprite = data.weaponHand;
			weaponHandBack.sprite = data.weaponHandBack;
			shadow.sprite = data.shadow;

			// Long-weapon renderers get their own sprites alongside the normal weapon ones.
			// Choosing which set is visible is left to other code.
			weaponLong.sprite = data.weaponLong;
			weaponBackLong.sprite = data.weaponBackLong;
			weaponHandLong.sprite = data.weaponHandLong;
		}
	}
}
