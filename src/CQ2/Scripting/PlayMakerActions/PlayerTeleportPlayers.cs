/*
 * Moves both player characters to the two spots of a TeleportPoint, each with its own facing,
 * optionally flags both so they cannot trigger portals, and then finishes.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace CQ2.Scripting.PlayMakerActions
{
    [ActionCategory("CatQuest")]
    public class PlayerTeleportPlayers : FsmStateAction
    {
        [RequiredField]
        [ObjectType(typeof(TeleportPoint))]
        public FsmObject teleportPoint;
        public FsmBool setCannotTriggerPortalFlag;
        TeleportPoint point
        {
            get {
                return this.teleportPoint.RawValue as TeleportPoint;
            }
        }

        public override void OnEnter ( )
        {
            // Cat is placed at p1 with p1facing, and Dog at p2 with p2facing.
            var player1Entity = ScriptingUtils.GetPlayerEntity(PlayerCharacter.Cat);
            var player2Entity = ScriptingUtils.GetPlayerEntity(PlayerCharacter.Dog);

            ScriptingUtils.TeleporterTeleport( player1Entity, this.point.p1.position, this.point.p1facing );
            ScriptingUtils.TeleporterTeleport( player2Entity, this.point.p2.position, this.point.p2facing );

            if (setCannotTriggerPortalFlag.Value)
            {
                // The flag is OR-ed in, which keeps the other unit flags, and nothing in this
                // action clears it again.
                player1Entity.unitFlags.value |= UnitFlags.CannotTriggerPortal;
                player2Entity.unitFlags.value |= UnitFlags.CannotTriggerPortal;
            }

            Finish();
        }
    }
}
