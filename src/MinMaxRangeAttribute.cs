/*
 * Attribute carrying a float Min and Max, set once by its constructor.
 */
using System;
using UnityEngine;

public class MinMaxRangeAttribute : System.Attribute
{
    public MinMaxRangeAttribute(float min, float max)
    {
        Min = min;
        Max = max;
    }

    public float Min { get; private set; }
    public float Max { get; private set; }
}
