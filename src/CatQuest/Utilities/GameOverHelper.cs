/*
 * Derives game-over and Nine Lives values from the shared game state's isMewGame setting and
 * mewGameFlags, recomputing them from that state on every read.
 */
using CatQuest.Components;

namespace CatQuest.Utilities
{
    public static class GameOverHelper
    {
        static int deathCountTillGameOver = int.MinValue;
        static bool useFureverAloneValue = false;
        public static int DeathCountTillGameOver
        {
            get
            {
                // The result is 1 when isMewGame is set with the FureverAlone flag, and 2
                // otherwise. The static fields are overwritten on every read, so their initial
                // values never reach callers.
                useFureverAloneValue = Contexts.sharedInstance.gameState.isMewGame && Contexts.sharedInstance.gameState.mewGameFlags.value.HasFlag(MewGameFlags.FureverAlone);
                if (useFureverAloneValue)
                {
                    deathCountTillGameOver = 1;
                }
                else
                {
                    deathCountTillGameOver = 2;
                }
                return deathCountTillGameOver;
            }
        }
        public static int LivesLeftOnNineLives
        {
            get
            {
                if (NineLivesActive)
                {
                    return Contexts.sharedInstance.gameState.mewGameInfo.info.remainingLives;
                }
                else
                {
                    return 0;
                }
            }
        }
        /// <summary>
        /// True whenever Nine Lives is off; with it on, true only while remaining lives are above
        /// 0.
        /// </summary>
        public static bool HaveLivesLeftOnNineLives => !NineLivesActive || LivesLeftOnNineLives > 0;
        public static bool NineLivesActive => Contexts.sharedInstance.gameState.isMewGame && Contexts.sharedInstance.gameState.mewGameFlags.value.HasFlag(MewGameFlags.NineLives);
        /// <summary>
        /// Adds value without clamping, so a negative value removes lives, and saves the game
        /// immediately. Does nothing when Nine Lives is not active.
        /// </summary>
        public static void AddLivesLeftOnNineLives(int value)
        {
            if (NineLivesActive)
            {
                Contexts.sharedInstance.gameState.mewGameInfo.info.remainingLives += value;
                Contexts.sharedInstance.gameState.SaveGame();
            }
        }
    }
}
