/*
 * Declares a UnityEvent type whose listeners receive an AchievementID argument when invoked.
 */
using UnityEngine;
using UnityEngine.Events;
using GameStates.Data;
using QuestSystem.Data;
using GameStates;
using QuestSystem;
using CatQuest;
using RalraRo;
using RalraRo.Core;
using UnityEngine.Assertions;

public class AchievementEvent : UnityEvent<AchievementID> { }
