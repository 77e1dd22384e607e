/*
 * Holds Steam app ids; Game is an alias for Value, and Demo is separate.
 */
namespace Gardaro.Platforms.Steam
{
    public static class SteamAppId
    {
        public const int Value = 914710;
        public const int Game = Value;
        public const int Demo = 1179900;
    }
}
