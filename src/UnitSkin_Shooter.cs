/*
 * Skin for a shooter unit, covering its glow layers, outer glow and shadow. Data is cast with as.
 * Data of another skin type becomes null, so nothing is assigned, though the base hook still runs.
 */
using CatQuest.Data;
using UnityEngine;

public class UnitSkin_Shooter : UnitSkin
{
	public SpriteRenderer body;
	public SpriteRenderer glow1;
	public SpriteRenderer glow2;
	public SpriteRenderer glow3;
	public SpriteRenderer glow4;
	public SpriteRenderer glow4b;
	public SpriteRenderer outerGlow;
	public SpriteRenderer shadow;

	public UnitSkinData_Shooter data;

	public override void ChangeSkin(UnitSkinData data)
	{
		this.data = data as UnitSkinData_Shooter;
		OnSkinChanged();
	}

	protected override void OnSkinChanged()
	{
		base.OnSkinChanged();
		if (data != null)
		{
			// The body renderer is not assigned here, so it keeps whatever sprite it already has.
			glow1.sprite = data.glow1;
			glow2.sprite = data.glow2;
			glow3.sprite = data.glow3;
			glow4.sprite = data.glow4;
			glow4b.sprite = data.glow4b;
			outerGlow.sprite = data.outerGlow;
			shadow.sprite = data.shadow;
		}
	}
}
