/*
 * Plain data holder pairing an equipped Equipment with one passive stat modifier and a per-IntStat
 * modifier map; it has no behaviour of its own.
 */
using System.Collections.Generic;

public class EquippedItem
{
	public Equipment        equipment;
	public IntStat          passiveIntStat;
	public FloatStat        passiveFloatStat;
	public StatModifier     passiveModifier;
	public Dictionary<IntStat, StatModifier>   modifiers = new Dictionary<IntStat, StatModifier>();
}
