/*
 * Keeps a character's current stats and pending stat changes in plain fields, then draws them into
 * health and mana bars, stat icons and change labels. Callers fill values with SetStats and
 * SetStatChanges, then call UpdateView, which tweens the tint, writes the stats and overlays the
 * changes, in that order. Awake collects the Graphic components under the bars and stat icons,
 * minus those under the change labels, into one list that the tint tween recolors together.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class CharacterStatsViewController : InventorySubViewController {
	public int health;
	public int maxHealth;
	public int mana;
	public int maxMana;
	public int attack;
	public int magic;
	public int defense;
	public int attackChange;
	public int magicChange;
	public int defenseChange;
	public int healthChange;
	public int manaChange;
	public float maxHPMultiplier;
	public float maxHPMultiplierChange;

	[SerializeField]
	StatBar healthBar;
	[SerializeField]
	StatBar manaBar;
	[SerializeField]
	StatIconText attackStat;
	[SerializeField]
	StatIconText magicStat;
	[SerializeField]
	StatIconText defenseStat;
	[SerializeField]
	ChangeText healthChangeText;
	[SerializeField]
	ChangeText manaChangeText;
	[SerializeField]
	ChangeText attackChangeText;
	[SerializeField]
	ChangeText magicChangeText;
	[SerializeField]
	ChangeText defenseChangeText;

	public bool isActive;
	[SerializeField]
	Color currentColor;
	[SerializeField]
	List<Graphic> graphics = new List<Graphic>();


	void Awake() {
		// The true argument includes inactive children, so graphics hidden now are still tinted
		// once shown.
		graphics.AddRange(healthBar.GetComponentsInChildren<Graphic>(true));
		graphics.AddRange(manaBar.GetComponentsInChildren<Graphic>(true));
		graphics.AddRange(attackStat.GetComponentsInChildren<Graphic>(true));
		graphics.AddRange(magicStat.GetComponentsInChildren<Graphic>(true));
		graphics.AddRange(defenseStat.GetComponentsInChildren<Graphic>(true));

		ChangeText[] changeTexts = {
			healthChangeText,
			manaChangeText,
			attackChangeText,
			magicChangeText,
			defenseChangeText
		};
		// Change-label graphics are removed from the tint list, so they keep their own colors
		// during the active/inactive tween; each Remove drops one matching entry.
		foreach (ChangeText changeText in changeTexts) {
			foreach (Graphic graphic in changeText.GetComponentsInChildren<Graphic>(true)) {
				graphics.Remove(graphic);
			}
		}
	}


	public void SetStats(int attack, int magic, int defense, int mana, int maxMana, int health, int maxHealth, float maxHPMultiplier) {
		this.attack = attack;
		this.magic = magic;
		this.defense = defense;
		this.health = health;
		this.maxHealth = maxHealth;
		this.mana = mana;
		this.maxMana = maxMana;
		this.maxHPMultiplier = maxHPMultiplier;
	}

	/// <summary>
	/// Parameter order differs from SetStats: here health comes before mana, while SetStats takes
	/// mana before health.
	/// </summary>
	public void SetStatChanges(int attack, int magic, int defense, int health, int mana, float maxHPMultiplier) {
		attackChange = attack;
		magicChange = magic;
		defenseChange = defense;
		healthChange = health;
		manaChange = mana;
		this.maxHPMultiplierChange = maxHPMultiplier;
	}

	public void UpdateView() {
		UpdateActiveColor();
		UpdateStats();
		UpdateStatChanges();
	}

	void UpdateStats() {
		healthBar.SetValues(health, maxHealth);
		manaBar.SetValues(mana, maxMana);
		attackStat.SetText(attack.ToString());
		magicStat.SetText(magic.ToString());
		defenseStat.SetText(defense.ToString());

		// The health bar's text is cleared and set to maxHealth, and its width is scaled by
		// maxHPMultiplier.
		healthBar.ClearText();
		healthBar.SetText(maxHealth.ToString());
		healthBar.SetNormalizedWidth(maxHPMultiplier);
	}

	void UpdateStatChanges() {
		attackChangeText.SetValue(attackChange);
		magicChangeText.SetValue(magicChange);
		defenseChangeText.SetValue(defenseChange);
		healthChangeText.SetValue(healthChange);
		manaChangeText.SetValue(manaChange);
		// A positive pending multiplier redraws the bar with the same values but at the new width,
		// replacing the width UpdateStats just set; zero or a negative value keeps the current
		// width.
		if (maxHPMultiplierChange > 0) {
			healthBar.SetValues(health, maxHealth);
			healthBar.SetText(maxHealth.ToString());
			healthBar.SetNormalizedWidth(maxHPMultiplierChange);
		}
	}

	void UpdateActiveColor() {
		// The tween starts from the first collected graphic's color, so an empty list throws here;
		// each update copies the tweened color to every graphic, and SetUpdate(true) runs it on
		// unscaled time.
		currentColor = graphics[0].color;
		Color targetColor = isActive ? SingletonScriptableObject<InventoryConfig>.Instance.activeCharacterColor : SingletonScriptableObject<InventoryConfig>.Instance.inactiveCharacterColor;
		DOTween.To(() => currentColor, (c) => { currentColor = c; }, targetColor, SingletonScriptableObject<InventoryConfig>.Instance.activeTransitionTime)
			.OnUpdate(() => {
				foreach (var graphic in graphics) {
					graphic.color = currentColor;
				}
			})
			.SetUpdate(true);
	}

	/// <summary>
	/// Both ranged-weapon handlers ignore the entity and only resize the health bar; removal resets
	/// the width to 1, not to maxHPMultiplier.
	/// </summary>
	public void OnRangedWeaponHPReduction(GameEntity entity, float percentage) {
		healthBar.SetNormalizedWidth(percentage);
	}

	public void OnRangedWeaponHPReductionRemoved(GameEntity entity) {
		healthBar.SetNormalizedWidth(1f);
	}
}
