/*
 * Groups nine IntStat fields on a Game entity. None of them is initialized here, so each starts at
 * its type's default until it is assigned.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
public class PassiveStatsComponent : IComponent
{
    public IntStat healpawBuff;
    public IntStat critChance;
    public IntStat manaRegen;
    public IntStat lifeSteal;
    public IntStat expIncrease;
    public IntStat goldIncrease;
    public IntStat goldSteal;
    public IntStat smashStrikeChance;
    public IntStat spellCostReduction;
}
