/*
 * Stat block on Game entities. It holds IntStat fields for health, mana, attack, magic, defence,
 * shielding and attack speed, and FloatStat fields for move speed and roll distance. It also holds
 * a resistance and a buff for each of six elements, four general buffs and one ElementalType.
 * Nothing is initialized here, so every field starts at its type's default.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
public sealed class StatsComponent : IComponent
{
    public IntStat health;
    public IntStat mana;
    public IntStat attack;
    public IntStat magic;
    public IntStat defence;
    public IntStat shielding;
    public FloatStat moveSpeed;
    public FloatStat rollDistance;
    public IntStat attackSpeed;
    public IntStat increasedAttackSpeed;
    public IntStat fireElementResistance;
    public IntStat iceElementResistance;
    public IntStat lightningElementResistance;
    public IntStat arcaneElementResistance;
    public IntStat physicalElementResistance;
    public IntStat royalElementResistance;
    public IntStat fireElementBuff;
    public IntStat iceElementBuff;
    public IntStat lightningElementBuff;
    public IntStat arcaneElementBuff;
    public IntStat physicalElementBuff;
    public IntStat royalElementBuff;
    public IntStat attackBuff;
    public IntStat magicBuff;
    public IntStat defenceBuff;
    public IntStat healthBuff;
    public ElementalType elementalType;
}
