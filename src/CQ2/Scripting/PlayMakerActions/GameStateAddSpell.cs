/*
 * Gives a spell at a level and can equip it for a chosen owner right away. Each of the two changes
 * is recorded for undo when isQuest is set, and each is applied. The add is applied before the
 * equip is created.
 */
using HutongGames.PlayMaker;
using CQ2.Scripting;
using CatQuest.Data;
using CatQuest;

namespace CQ2.Scripting.PlayMakerActions
{
    [ActionCategory ("CatQuest")]
    public class GameStateAddSpell : CQFsmStateAction
    {
        [RequiredField]
        [ObjectType(typeof(SpellData))]
        public FsmObject spellDataObject;
        SpellData spellData { get { return spellDataObject.RawValue as SpellData; } }

        public FsmInt level = 1;

        public FsmBool autoEquip;

        /// <summary>
        /// Only shown in the inspector when autoEquip is set, via IsNotAutoEquip.
        /// </summary>
        [HideIf("IsNotAutoEquip")]
        public Owner character;

        public override void OnEnter()
        {
            Add();

            Finish();
        }

        void Add()
        {
            GameStateAddSpellChange change = new GameStateAddSpellChange(spellData, level.Value);

            if (isQuest)
            {
                GameStateUndo.Record(change);
            }
            
            change.Apply();

            if (autoEquip.Value)
            {
                // Equips to slot argument 0. The equip change is recorded separately from the add,
                // so undo holds two entries.
                GameStateEquipSpellChange equipChange = new GameStateEquipSpellChange(spellData, character, 0);
                if (isQuest)
                {
                    GameStateUndo.Record(equipChange);
                }
                equipChange.Apply();
            }
        }
        public bool IsNotAutoEquip() { return !autoEquip.Value; }
    }
}
