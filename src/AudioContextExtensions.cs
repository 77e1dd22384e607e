/*
 * Turns audio requests into data: every method creates a new AudioContext entity and tags it, and
 * nothing here plays sound itself. Each entity gets a channel flag (BGM, SFX or Ambient) and a
 * Sound component. Some also get priority, position, loop, duration or fade data. Stop requests
 * are entities too: they carry the stop-command flag, a fade duration and a null sound. No method
 * reads existing entities. CreateSFXLoop is the only method that returns its entity to the caller.
 */
using UnityEngine;
using CatQuest.Data;

public static class AudioContextExtensions
{
    public static void CreateBGM(this AudioContext context, SoundData sound, int priority = 0)
    {
        AudioEntity e = context.CreateEntity();
        e.isBGM = true;
        e.AddPriority(priority);
        e.AddSound(sound);
    }

    public static void CreateSFX(this AudioContext context, SoundData sound)
    {
        AudioEntity e = context.CreateEntity();
        e.isSFX = true;
        e.AddSound(sound);
    }

    public static void CreatePositionalSFX(this AudioContext context, SoundData sound, Vector3 position)
    {
        AudioEntity e = context.CreateEntity();
        e.AddPosition(position);
        e.isSFX = true;
        e.AddSound(sound);
    }

    public static AudioEntity CreateSFXLoop(this AudioContext context, SoundData sound, float duration, float fade)
    {
        AudioEntity e = context.CreateEntity();
        e.isSFX = true;
        e.isLoop = true;
        e.AddDuration(duration);
        e.AddFadeDuration(fade);
        e.AddSound(sound);

        return e;
    }

    public static void StopBGM(this AudioContext context, float fadeDuration = 0.5f)
    {
        AudioEntity e = context.CreateEntity();
        e.isBGM = true;
        e.isStopCommand = true;
        e.AddFadeDuration(fadeDuration);
        // A stop entity still receives a Sound component, but its value is null, so it carries no
        // sound to play.
        e.AddSound(null);
    }

    public static void CreateAmbient(this AudioContext context, SoundData sound, int priority = 0)
    {
        AudioEntity e = context.CreateEntity();
        e.isAmbient = true;
        e.AddPriority(priority);
        e.AddSound(sound);
    }

    public static void StopAmbient(this AudioContext context, float fadeDuration = 0.5f)
    {
        AudioEntity e = context.CreateEntity();
        e.isAmbient = true;
        e.isStopCommand = true;
        e.AddFadeDuration(fadeDuration);
        e.AddSound(null);
    }
}
