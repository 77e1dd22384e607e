/*
 * Execute system holding the audio context; each call returns at once while Razer Chroma is
 * disabled.
 */
using Entitas;

public class PlayChromaIdleAnimation : IExecuteSystem
{
    private AudioContext audio;

    public PlayChromaIdleAnimation(Contexts contexts)
    {
        this.audio = contexts.audio;
    }

    public void Execute()
    {
        if (!RazerChromaManager.enableRazerChroma)
        {
            return;
        }
    }
}
