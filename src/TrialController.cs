/*
 * Bridges a trial's wave setup to the PlayMaker FSM on the same object: StartTrial writes the wave
 * count, a starting wave of 1 and the reward chest key into the FSM's named variables, and
 * GetWaveObject maps the FSM's 1-based wave numbers onto the 0-based waveObjects array.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using CatQuest.Data;

[RequireComponent(typeof(PlayMakerFSM))]
public class TrialController : MonoBehaviour
{
    [SerializeField] GameObject[] waveObjects;
    [SerializeField] CatQuest.Data.KeyID rewardChestKeyID;
    [Header("Debug Information")] int numberOfWaves;

    FsmInt currentWaveVariable;
    FsmInt numberOfWavesVariable;
    FsmObject rewardChestKeyIDVariable;

    public void StartTrial()
    {
        PlayMakerFSM myFSM = GetComponent<PlayMakerFSM>();
        currentWaveVariable = myFSM.FsmVariables.FindFsmInt("CurrentWave");
        numberOfWavesVariable = myFSM.FsmVariables.FindFsmInt("NumberOfWaves");
        
        numberOfWavesVariable.Value = numberOfWaves = waveObjects.Length;
        currentWaveVariable.Value = 1;
        rewardChestKeyIDVariable = myFSM.FsmVariables.FindFsmObject("RewardChestKeyID");
        rewardChestKeyIDVariable.Value = rewardChestKeyID;
    }

    public GameObject GetWaveObject(int waveNumber)
    {
        // Wave 1 returns waveObjects[0]; numbers outside 1 to the array length throw.
        return waveObjects[waveNumber - 1];        
    }

    public void EndTrial()
    {

    }


}
