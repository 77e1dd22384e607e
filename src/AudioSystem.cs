/*
 * Plays all game audio from one persistent GameObject that holds the listener, a music source, an
 * ambient source and a pool of 32 effect sources. Audio entities that carry a sound plus a BGM,
 * SFX or Ambient tag act as one-shot commands: the group's add event handles each one at once and
 * then destroys it. Music and ambient requests stop, start or crossfade their single source
 * according to priority, while effects take the first idle pooled source. Updates to the BGM and
 * SFX volume entities rescale the music and ambient sources.
 */
using CatQuest;
using CatQuest.Data;
using DG.Tweening;
using Entitas;
using UnityEngine;
using UnityEngine.Audio;

public sealed class AudioSystem : IInitializeSystem {
    private const int NumberOfAudioSources = 32;

    /// <summary>
    /// Tracks what a long-running source is playing. volume keeps the clip's own level before the
    /// group volume is applied, so later volume changes can rescale from it.
    /// </summary>
    public class AudioHandle
    {
        public float volume;
        public AudioSource source;
        public SoundData data;
        public int priority;
    }

    private readonly GameObject container;
    private readonly AudioContext context;
    private readonly IGroup<AudioEntity> audioEvents;
    private readonly AudioSource[] sfxSources = new AudioSource[NumberOfAudioSources];
    private AudioHandle bgmHandle;
    private IGroup<AudioEntity> bgmVolume;
    private ConfigContext configContext;
    private GameStateContext gameStateContext;
    private AudioHandle ambientHandle;
    private IGroup<AudioEntity> sfxVolume;
    private ICollector<AudioEntity> audioEventCollector;

    public AudioSystem(Contexts contexts) {
        configContext = contexts.config;
        gameStateContext = contexts.gameState;
        
        context = contexts.audio;

        container = new GameObject("AudioSystem");
        // Kept across scene loads, so the sources on it keep playing through scene changes.
        Object.DontDestroyOnLoad(container);

        container.AddComponent<AudioListener>();
        
        bgmHandle = new AudioHandle
        {
            volume = 1f,
            source = container.AddComponent<AudioSource>()
        };
        
        ambientHandle = new AudioHandle
        {
            volume = 1f,
            source = container.AddComponent<AudioSource>()
        };

        for (var i = 0; i < NumberOfAudioSources; i++)
        {
            var source = container.AddComponent<AudioSource>();

            sfxSources[i] = source;
            source.clip = null;
            source.playOnAwake = false;
            source.Stop();
        }

        audioEvents = context
            .GetGroup(AudioMatcher
                .AllOf(AudioMatcher.Sound)
                .AnyOf(AudioMatcher.BGM, AudioMatcher.SFX, AudioMatcher.Ambient));
        audioEvents.OnEntityAdded += AudioEvents_OnEntityAdded;

        bgmVolume = context.GetGroup(AudioMatcher.BGMVolume);
        bgmVolume.OnEntityUpdated += BgmVolume_OnEntityUpdated;
        
        sfxVolume = context.GetGroup(AudioMatcher.SFXVolume);
        sfxVolume.OnEntityUpdated += SfxVolume_OnEntityUpdated;
    }

    public void Initialize()
    {
    }

    private void AudioEvents_OnEntityAdded(IGroup<AudioEntity> group, AudioEntity entity, int index, IComponent component) {
        // Music and ambient each own one source, so they go through the handle logic instead of
        // the effect pool.
        if (entity.isBGM || entity.isAmbient)
        {
            AudioHandle handle;
            float groupVolume;
            float fadeDuration;
            
            if (entity.isBGM)
            {
                handle = bgmHandle;
                groupVolume = context.bGMVolume.value;
                fadeDuration = 0.5f;
            }
            else
            {
                handle = ambientHandle;
                // Ambient sound follows the SFX volume setting, not the BGM one.
                groupVolume = context.sFXVolume.value;
                fadeDuration = 0f;
            }
            
            if (entity.isStopCommand)
            {
                // Kills any running fade first. DOTween does not run OnComplete on killed tweens,
                // so a start queued by an earlier crossfade cannot fire after this stop.
                handle.source.DOKill();
                handle.source
                    .DOFade(0, entity.fadeDuration.value)
                    .OnComplete(() => 
                    {
                        handle.source.Stop();
                        handle.data = null;
                    });

                // Priority drops to 0, so any later request with priority 0 or higher is accepted.
                handle.priority = 0;
                handle.data = null;
            }
            else
            {
                if (context.isSuppressBGM)
                {
                    entity.Destroy();
                    return;
                }  
                
                var data = entity.sound.data;

                // When the request is the config's environmentSpecificOverworld entry, it is
                // swapped for the Root or Desert overworld track in those environments. Other
                // environments keep it unchanged.
                if ((data == configContext.gameConfig.value.sounds.environmentSpecificOverworld))
                {
                    if (gameStateContext.environment.value == CQ2.Environment.Root)
                        data = configContext.gameConfig.value.sounds.mainOverworld;
                    
                    if (gameStateContext.environment.value == CQ2.Environment.Desert)
                        data = configContext.gameConfig.value.sounds.mainOverworldDesert;
                }

                // A request for the track already recorded in the handle is dropped, so the same
                // music does not restart.
                if (data == handle.data)
                {
                    entity.Destroy();
                    return;
                }
                    
                int priority = entity.priority.value;
                
                if (handle.source.isPlaying)
                {
                    // A request with lower priority than the playing track is ignored. Equal or
                    // higher priority replaces the track.
                    if (priority < handle.priority)
                    {
                        entity.Destroy();
                        return;
                    }

                    handle.source.DOKill();
                    // Crossfade: the old track fades to silence and the new one starts in the
                    // completion callback. BGM fades over 0.5 seconds, while ambient switches at
                    // once.
                    handle.source
                        .DOFade(0, fadeDuration)
                        .OnComplete(() =>
                        {
                            data.Play(handle.source);
                            handle.volume = handle.source.volume;
                            handle.source.volume *= groupVolume;
                            handle.source.loop = true;
                            handle.data = data;
                            handle.priority = priority;
                        });
                }
                else
                {
                    handle.source.DOKill();
                    data.Play(handle.source);
                    // After data.Play, the source volume is read back as the clip's own level and
                    // stored before scaling. For example, a level of 0.8 with a group volume of
                    // 0.5 gives a source volume of 0.4, while handle.volume stays 0.8.
                    handle.volume = handle.source.volume;
                    handle.source.volume *= groupVolume;
                    handle.source.loop = true;
                    handle.data = data;
                    handle.priority = priority;
                }
            }

            entity.Destroy();
            return;
        }

        // If all 32 pooled sources are busy, the effect is dropped, though the entity is still
        // destroyed below.
        var source = GetNextAvailableSFXAudioSource();

        if (source != null)
        {
            var soundData = entity.sound.data;
            soundData.Play(source);

            float attenuationFactor = soundData.isPositional ? GetAttenuationFactor(entity.position.value) : 1f;
            
            source.volume *= context.sFXVolume.value * attenuationFactor;

            // Looping effects play until entity.duration elapses, then fade out over fadeDuration
            // and stop.
            if (entity.isLoop)
            {
                source.loop = true;
                source.DOFade(0f, entity.fadeDuration.value)
                    .SetDelay(entity.duration.value)
                    .OnComplete(() => 
                    {
                        source.loop = false;
                        source.Stop();
                    });
            }
        }

        entity.Destroy(); 
    }

    private AudioSource GetNextAvailableSFXAudioSource()
    {
        for (var i = 0; i < NumberOfAudioSources; i++)
        {
            var source = sfxSources[i];

            if (!source.isPlaying)
            {
                source.loop = false;
                return source;
            }
        }

        return null;
    }

    private void SetMasterVolume(float volume)
    {
       AudioListener.volume = volume;
    }
    
    private void BgmVolume_OnEntityUpdated(IGroup<AudioEntity> group, AudioEntity entity, int index, IComponent previousComponent, IComponent newComponent)
    {
        // Rescales from the stored clip level. For example, handle.volume 0.8 with a new BGM
        // volume of 0.25 gives 0.2.
        bgmHandle.source.volume = bgmHandle.volume * (newComponent as BGMVolumeComponent).value;
    }

    private void SfxVolume_OnEntityUpdated(IGroup<AudioEntity> group, AudioEntity entity, int index, IComponent previousComponent, IComponent newComponent)
    {
        ambientHandle.source.volume = ambientHandle.volume * (newComponent as SFXVolumeComponent).value;
    }

    private float GetAttenuationFactor(Vector3 position)
    {
        float distance = (Contexts.sharedInstance.game.GetEntityWithPlayerId(0).position.value - position).magnitude;
        // Distance is measured from player id 0, with a linear falloff over 6 units. Distance 0
        // gives 1, distance 3 gives 0.5, and 6 or more gives 0 because InverseLerp clamps.
        return 1f - Mathf.InverseLerp(0f, 6f, distance);
    }
}
