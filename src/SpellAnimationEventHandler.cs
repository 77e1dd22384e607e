/*
 * Turns spell animation events into relays that other code can subscribe to. Unity animation
 * events can call these private methods by name. Each method dispatches its matching relay, and
 * the relay passes no arguments to its listeners.
 */
using Sigtrap.Relays;

public class SpellAnimationEventHandler : BaseAnimationEventHandler
{
	public Relay OnSpellCast = new Relay();
	public Relay OnSpellCastHit = new Relay();
	public Relay OnSpellStopFollowing = new Relay();
	public Relay OnSpellDeactivateTriggers = new Relay();

	public Relay OnSpellCasterTintAdded = new Relay();
	public Relay OnSpellCasterTintRemoved = new Relay();

	private void SpellCast()
	{
		OnSpellCast.Dispatch();
	}

	private void SpellCastHit()
	{
		OnSpellCastHit.Dispatch();
	}

	private void SpellStopFollowing()
	{
		OnSpellStopFollowing.Dispatch();
	}

	private void SpellDeactivateTriggers()
	{
		OnSpellDeactivateTriggers.Dispatch();
	}

	private void SpellCasterTintAdded()
	{
		OnSpellCasterTintAdded.Dispatch();
	}

	private void SpellCasterTintRemoved()
	{
		OnSpellCasterTintRemoved.Dispatch();
	}
}
