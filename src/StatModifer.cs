/// <summary>
/// Contributions that Stat adds to a base value: the base StatModifier returns the base itself,
/// doubling the stat when added; a flat modifier returns its fixed amount whatever the base; a
/// multiply modifier returns base times its factor, rounded up for integers, e.g. 0.25 on 10 gives
/// CeilToInt(2.5) = 3.
/// </summary>
public class FlatStatModifier : StatModifier
{
    private readonly int modifierValue;

    public FlatStatModifier(int modifierValue)
    {
        this.modifierValue = modifierValue;
    }

    public override int GetModifierValue(int baseValue)
    {
        return modifierValue;
    }

    public override float GetModifierValue(float baseValue)
    {
        return modifierValue;
    }
}

public class MultiplyStatModifier : StatModifier
{
    private readonly float modifierValue;

    public MultiplyStatModifier(float modifierValue)
    {
        this.modifierValue = modifierValue;
    }

    public override int GetModifierValue(int baseValue)
    {
        return UnityEngine.Mathf.CeilToInt(modifierValue * baseValue);
    }
    
    public override float GetModifierValue(float baseValue)
    {
        return modifierValue * baseValue;
    }
}

public class StatModifier
{
    public virtual int GetModifierValue(int baseValue)
    {
        return baseValue;
    }
    
    public virtual float GetModifierValue(float baseValue)
    {
        return baseValue;
    }
}
