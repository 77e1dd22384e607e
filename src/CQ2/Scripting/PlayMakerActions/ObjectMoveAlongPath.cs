/*
 * Tweens a quest object with DOTween along a path built from a GameObject and its children,
 * updating the object's sorting order from its y position on every tween update. With nowait the
 * action finishes at once; otherwise it waits for the tween to complete and can remove player
 * control in the meantime. controlRemoved lets the matching pop and unpause happen once across
 * OnComplete, OnEnd and OnCancel. OnLoad and OnCancel snap the object to the last path point, and
 * OnEnd puts it back where it started.
 */
using System;
using DG.Tweening;
using HutongGames.PlayMaker;
using UnityEngine;

namespace CQ2.Scripting.PlayMakerActions
{
    [ActionCategory( "CatQuest" )]
    public class ObjectMoveAlongPath : CQFsmStateAction
    {
        [HutongGames.PlayMaker.RequiredField]
        public QuestObject questObject;
        [HutongGames.PlayMaker.RequiredField]
        public FsmGameObject pathObject;
        public FsmFloat duration;
        public DG.Tweening.PathType pathType;
        public Ease ease;
        public FsmBool nowait;
        [HideIf("IsNoWait")]
        public FsmBool removePlayerControl;

        Vector3[] _pathPoints = null;
        /// <summary>
        /// Built on first use and then cached, so later moves of the path object are not picked up.
        /// GetComponentsInChildren also returns the path object's own Transform, so with two
        /// children the array holds four entries: the root position at index 0, followed by the
        /// three transforms found.
        /// </summary>
        Vector3[] pathPoints {
            get {
                if (this._pathPoints == null)
                {
                    Transform[] t = this.pathObject.Value.GetComponentsInChildren<Transform>();
                    this._pathPoints = new Vector3[t.Length + 1];
                    this._pathPoints[0] = this.pathObject.Value.transform.position;
                    for (int i = 0; i < t.Length; ++i)
                        this._pathPoints[i + 1] = t[i].position;
                }
                return this._pathPoints;
            }
        }
        Vector3 startingPosition;
        bool controlRemoved;

        public override void Reset ( )
        {
            // Editor defaults are half a second, a linear path and an InOutSine ease.
            this.duration = (FsmFloat)0.5f;
            this.pathType = DG.Tweening.PathType.Linear;
            this.ease = Ease.InOutSine;
        }

        public override void OnEnter ( )
        {
            // The start position is recorded before the tween so OnEnd can put the object back,
            // and SetObjectToPosition also kills any earlier tween on the transform.
            this.startingPosition = this.questObject.transform.position;
            this.SetObjectToPosition(startingPosition);

            questObject.transform.DOPath( this.pathPoints, this.duration.Value, this.pathType, PathMode.TopDown2D )
                       .SetEase( this.ease )
                       .OnUpdate( () => questObject.UpdateSortingOrder(questObject.transform.position.y) )
                       .OnComplete( OnComplete );

            // With nowait set, the tween keeps running after the state finishes.
            if (nowait.Value)
            {
                Finish();
            }
            else
            {
                // The input push and the pause are undone in OnComplete, or in OnEnd/OnCancel if the tween is stopped first.
                if (removePlayerControl.Value)
                {
                    this.controlRemoved = true;
                    Contexts.sharedInstance.input.CreateInputStateCommand( InputStateCommand.Push, InputState.None );
                    Contexts.sharedInstance.gameState.CreatePauseCommand( PauseFlags.Half );
                }
            }
        }

        /// <summary>
        /// On load the move counts as done, so the object is placed at the last path point with no
        /// tween.
        /// </summary>
        public override void OnLoad ( )
        {
            this.SetObjectToPosition(this.pathPoints[this.pathPoints.Length-1]);
        }

        /// <summary>
        /// Kills the tween, returns the object to startingPosition, and restores control if it was
        /// removed.
        /// </summary>
        public override void OnEnd ( )
        {
            this.SetObjectToPosition(this.startingPosition);
            this.RestorePlayerControl();
        }

        public override void OnCancel ( )
        {
            // Cancelling jumps straight to the end of the path rather than the start.
            this.SetObjectToPosition(this.pathPoints[this.pathPoints.Length-1]);
            this.RestorePlayerControl();
        }

        void OnComplete ( )
        {
            this.RestorePlayerControl();

            Finish();
        }

        /// <summary>
        /// The flag lets only the first of OnComplete, OnEnd or OnCancel pop the single input push
        /// and unpause.
        /// </summary>
        void RestorePlayerControl ( )
        {
            if (!this.controlRemoved)
                return;
            this.controlRemoved = false;
            Contexts.sharedInstance.input.CreateInputStateCommand( InputStateCommand.Pop, InputState.None );
            Contexts.sharedInstance.gameState.CreateUnpauseCommand();
        }

        /// <summary>
        /// DOKill stops the tweens on the transform before the position is set, so a running path
        /// tween cannot move the object afterwards.
        /// </summary>
        void SetObjectToPosition ( Vector3 position )
        {
            this.questObject.transform.DOKill();
            this.questObject.transform.position = position;
            this.questObject.UpdateSortingOrder(this.questObject.transform.position.y);
        }
        /// <summary>
        /// Used by the HideIf attribute on removePlayerControl to hide that field when nowait is
        /// on.
        /// </summary>
        public bool IsNoWait()
        {
            return this.nowait.Value;
        }
    }
}
