/*
 * Stat values built from a base value and a list of modifiers: Value recomputes on every read by
 * adding each modifier's contribution, each computed from the base rather than from the running
 * total, and clamping to the min and max given at construction. Stat<T> holds the data and
 * modifier list, while FloatStat and IntStat supply the arithmetic. The AddModifier overloads wrap
 * a float as a multiplier and an int as a flat bonus.
 */
using System.Collections.Generic;
using UnityEngine;

public class FloatStat : Stat<float>
{
    public FloatStat(float baseValue, float minValue = float.MinValue, float maxValue = float.MaxValue) : base(baseValue, minValue, maxValue)
    {
        
    }

    protected override float GetModifiedStatValue()
    {
        float modifiedValue = baseValue;

        for (int i = 0; i < modifiers.Count; i++)
        {
            // Modifiers stack additively on the base; e.g. base 10 with a 0.5 multiplier and a +3
            // flat gives 10 + 5 + 3 = 18 before clamping.
            modifiedValue += modifiers[i].GetModifierValue(baseValue);
        }

        return Mathf.Clamp(modifiedValue, _minValue, _maxValue);
    }
}

public class IntStat : Stat<int>
{
    public IntStat(int baseValue, int minValue = int.MinValue, int maxValue = int.MaxValue) : base(baseValue, minValue, maxValue)
    {
        
    }

    protected override int GetModifiedStatValue()
    {
        int modifiedValue = baseValue;

        for (int i = 0; i < modifiers.Count; i++)
        {
            // Integer multipliers round up per modifier; e.g. base 7 with 0.5 adds CeilToInt(3.5)
            // = 4, giving 11.
            modifiedValue += modifiers[i].GetModifierValue(baseValue);
        }

        return Mathf.Clamp(modifiedValue, _minValue, _maxValue);
    }
}

public class Stat<T>
{
    protected T                 _baseValue;

    protected T			        _minValue;
    protected T			        _maxValue;

    public T baseValue
    {
        get				=> _baseValue;
        set				=> _baseValue = value;
    }

    public T Value          => GetModifiedStatValue();
    
    protected List<StatModifier>    modifiers   = new List<StatModifier>();

    public Stat(T initialValue, T minValue, T maxValue)
    {
        _baseValue      = initialValue;
        _minValue       = minValue;
		_maxValue       = maxValue;
    }

    /// <summary>
    /// The factor is a fraction of the base, so 0.2 adds 20% of baseValue.
    /// </summary>
    public StatModifier AddModifier(float percent)
    {
        MultiplyStatModifier newModifier    = new MultiplyStatModifier(percent);
        modifiers.Add(newModifier);
        return newModifier;
    }
    
    public void AddModifier(StatModifier modifier)
    {
        modifiers.Add(modifier);
    }
    
    public StatModifier AddModifier(int flat)
    {
        FlatStatModifier    newModifier = new FlatStatModifier(flat);
        modifiers.Add(newModifier);
        return newModifier;
    }

    /// <summary>
    /// Removal matches by reference, as StatModifier has no equality override, so callers keep the
    /// returned modifier to remove it later; only the first matching entry is taken out.
    /// </summary>
    public void RemoveModifier(StatModifier modifier)
    {
        modifiers.Remove(modifier);
    }

    /// <summary>
    /// Returns default, so only FloatStat and IntStat produce a computed Value.
    /// </summary>
    protected virtual T GetModifiedStatValue()
    {
        return default;
    }
}
