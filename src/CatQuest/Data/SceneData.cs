using UnityEngine;

namespace CatQuest.Data
{
    /// <summary>
    /// Describes one scene of the game: the engine scene to load, its level and title, the camera
    /// background and foreground, ambient particles and sounds, and the chests and spells found
    /// there.
    /// </summary>
    public class SceneData : BaseDatabaseEntry
    {
        public string sceneName;
        public string sceneTitle;
        public int level;
        public Color backgroundColor;
        public Sprite backgroundSprite;
        public Sprite foregroundSprite;
        public ParticleSystemPreset particleSystemPreset;
        public SoundData backgroundMusic;
        public SoundData ambientSound;
        public TriggerID[] chests = new TriggerID[0];
        public SpellData[] spells = new SpellData[0];

        public int GetLevel()
        {
            return level;
        }

        public string GetSceneTitle()
        {
            return sceneTitle;
        }
    }
}
