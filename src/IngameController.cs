/*
 * Declares a MonoBehaviour whose only member is a private Rewired Player field, m_player, with no
 * logic acting on it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Rewired;
using UnityEngine.Video;
using GameStates;
using Entitas;
using DG.Tweening;
using GameStates.Data;
using CatQuest;
using DG.Tweening.Core;
using RalraRo;
using CatQuest.Audio;
using Manager;
using Gardaro.NativePlugins;
using CatQuest.Gameplay;
using CatQuest.Data;

public class InGameController : MonoBehaviour
{
    private Player m_player;
}
