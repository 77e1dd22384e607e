/*
 * PlayMaker action that applies a UnitSkinData to a quest unit's view, looking the unit up by its
 * FSM variable name. OnEnter applies it and finishes. OnLoad applies it again without calling
 * Finish.
 */
using CatQuest.Data;
using HutongGames.PlayMaker;

namespace CQ2.Scripting.PlayMakerActions
{
    [ActionCategory("CatQuest")]
    public class UnitSetSkin : CQFsmStateAction
    {
        [RequiredField]
        [UIHint(UIHint.Variable)]
        public FsmObject unit;
        [RequiredField]
        [ObjectType(typeof(UnitSkinData))]
        public FsmObject skinData;

        public override void Reset()
        {
            unit = null;
            skinData = null;
        }
        
        public override void OnEnter()
        {
            SetSkin();
            Finish();
        }
        
        public override void OnLoad()
        {
            SetSkin();
        }
        
        private void SetSkin()
        {
            var questUnitEntity = Contexts.sharedInstance.quest.GetEntityWithQuestUnitFsmVariableName(unit.Name);
            var unitSkinData = skinData.RawValue as UnitSkinData;
            questUnitEntity.questUnit.entity.unitViewController.value.SetSkin(unitSkinData);
        }
    }
}
