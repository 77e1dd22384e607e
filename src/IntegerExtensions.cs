/// <summary>
/// Extension methods for integers.
/// </summary>
public static class IntegerExtensions
{
    /// <summary>
    /// Caps positive overflow at int.MaxValue; e.g. int.MaxValue - 1 plus 5 returns int.MaxValue.
    /// Negative changes are added as they are.
    /// </summary>
    public static int AddEnsureMaxValue(this int current, int change)
    {
        if (change > 0 && int.MaxValue - change <= current)
        {
            return int.MaxValue;
        }
        return current + change;
    }
}
