/*
 * Combat component made of nine integer fields, each set to zero in its declaration.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Combat]
public class SpellCasterStatsComponent : IComponent
{
    public int magicStat = 0;
    public int fireElementBuff = 0;
    public int iceElementBuff = 0;
    public int lightningElementBuff = 0;
    public int arcaneElementBuff = 0;
    public int physicalBuff = 0;
    public int healingBuff = 0;
    public int royalElementBuff = 0;
    public int magicBuff = 0;
}
