/*
 * Branches the FSM on whether a Transform variable holds a reference. It sends yesEvent when the
 * value is non-null and noEvent otherwise, and finishes in the same frame.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace CQ2.Scripting.PlayMakerActions
{
	[ActionCategory("CatQuest")]
	public class HasTransformVariable : FsmStateAction
	{
		[RequiredField]
		[UIHint(UIHint.Variable)]
		[ObjectType(typeof(Transform))]
		public FsmObject transformObject;

		[RequiredField]
		public FsmEvent yesEvent;

		[RequiredField]
		public FsmEvent noEvent;

		//-----------------------------------------------------------------------------------------
		public override void OnEnter()
		{
			if(transformObject.Value != null)
			{
				Fsm.Event(yesEvent);
			}
			else
			{
				Fsm.Event(noEvent);
			}

			Finish();
		}
	}
}
