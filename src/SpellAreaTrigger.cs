/*
 * Turns a spell's area trigger into spell-area commands. Initialize binds the spell entity and
 * deactivates the trigger, and Filter admits allies or foes of the caster depending on whether the
 * spell is friendly. Enter and exit events then send a command carrying the target, the caster's
 * stats, this position and an enter flag.
 */
using UnityEngine;

public class SpellAreaTrigger : GameTrigger
{
	CombatEntity spellEntity;
	bool isSourceMonster;
	bool isForInstantCasting;

	public override void OnAwake()
	{
		OnTriggerEnter.AddListener(SpellAreaTrigger_OnTriggerEnter);
		OnTriggerExit.AddListener(SpellAreaTrigger_OnTriggerExit);
	}

	public void Initialize(CombatEntity e)
	{
		spellEntity = e;
		isSourceMonster = e.source.value.isMonster;
		// A spell with no overtime effects counts as instant, so enter and exit events send
		// nothing for it.
		isForInstantCasting = spellEntity.spellData.data.overtimeEffects.Count == 0;
		Deactivate();
	}

	public void TearDown()
	{
		Deactivate();
		spellEntity = null;
	}

	public override bool Filter(GameEntity e)
	{
		if (e == null)
			return false;

		if (spellEntity == null)
			return false;

		var caster = spellEntity.source.value;

		bool targetIsFriendly = spellEntity.spellData.data.isFriendly;

		if (targetIsFriendly)
		{
			return (e.isPlayerControlled && caster.isPlayerControlled) || 
			       (e.isMonster && caster.isMonster);
		}
		else
		{
			return (e.isPlayerControlled && isSourceMonster) || 
			       (e.isMonster && caster.isPlayerControlled);
		}
	}

	void SpellAreaTrigger_OnTriggerEnter(GameEntity obj)
	{
		if (!enabled || isForInstantCasting)
			return;

		CreateAreaCommand(obj, true);
	}

	void SpellAreaTrigger_OnTriggerExit(GameEntity obj)
	{
		if (!enabled || isForInstantCasting)
			return;

		CreateAreaCommand(obj, false);
	}

	void CreateAreaCommand(GameEntity target, bool enter)
	{
		Contexts.sharedInstance.combat.CreateSpellAreaCommand(
			spellEntity.source.value,
			target,
			spellEntity.spellData.data,
			spellEntity.spellLevel.value,
			enter,
			spellEntity.spellCasterStats,
			this.transform.position);
	}
}
