/*
 * Copies Unity's Time values once per Execute, so every reader within a frame sees the same
 * numbers, while timeScale reads and writes Time.timeScale directly.
 */
using CatQuest;
using UnityEngine;

public class UnityTimeService : ITimeService
{
    public float time { get; private set; }
    public float deltaTime { get; private set; }
    public int frameCount { get; private set; }

    public float timeScale { get => Time.timeScale; set => Time.timeScale = value; }

    public float fixedDeltaTime { get; private set; }
    public float unscaledDeltaTime { get; private set; }

    public void Initialize()
    {
    }
    public void Execute()
    {
        // Until the first Execute, all cached values stay at 0.
        time = Time.time;
        deltaTime = Time.deltaTime;
        frameCount = Time.frameCount;
        unscaledDeltaTime = Time.unscaledDeltaTime;
        fixedDeltaTime = Time.fixedDeltaTime;
    }
}
