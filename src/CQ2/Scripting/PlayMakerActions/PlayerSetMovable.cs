/*
 * Sets whether each of the two players can move, from two FSM bools, then finishes at once.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace CQ2.Scripting.PlayMakerActions
{
    [ActionCategory("CatQuest")]
    public class PlayerSetMovable : FsmStateAction
    {
        public FsmBool isPlayer1Movable;
        public FsmBool isPlayer2Movable;

        public override void OnEnter()
        {
            this.SetMovable(0, this.isPlayer1Movable);
            this.SetMovable(1, this.isPlayer2Movable);
            this.Finish();
        }

        /// <summary>
        /// Player ids 0 and 1 are looked up by id, and an id with no entity is skipped without any
        /// change.
        /// </summary>
        void SetMovable(int playerId, FsmBool movable)
        {
            var entity = Contexts.sharedInstance.game.GetEntityWithPlayerId(playerId);
            if (entity != null)
            {
                entity.isMovable = movable.Value;
            }
        }

    }
}
