/*
 * Declares no members, so adding it to an object adds no behaviour.
 */
using CatQuest.Data;
using CatQuest.Helpers;
using Pathfinding;
using UnityEngine;

public class KingsmarkerController : MonoBehaviour {
    
}
