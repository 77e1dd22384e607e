/*
 * In Awake, copies the key and the linked teleporter's transform into the FSM's KeyID and
 * TargetTransform variables. The transform is null when no teleporter is linked.
 */
using CatQuest.Data;
using UnityEngine;
using HutongGames.PlayMaker;

public class TeleporterKeyController : MonoBehaviour {
    [SerializeField] private KeyID keyID;
    [SerializeField] private TeleporterController linkedTeleporter;
    PlayMakerFSM fsm;    
    void Awake()
    {
        fsm = GetComponent<PlayMakerFSM>();
        fsm.FsmVariables.FindFsmObject("KeyID").Value = keyID;
        fsm.FsmVariables.FindFsmObject("TargetTransform").Value = linkedTeleporter != null ? linkedTeleporter.transform : null;
    }

}
