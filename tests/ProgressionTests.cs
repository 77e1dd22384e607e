// Tests of character progression and items (inventory, equipment, spells, upgrades, royal arts,
// New Game Plus and Mew Game) and of saving and loading, through the game's own commands and actions.
using System;
using CatQuest.Data;
using CQ2.Scripting.PlayMakerActions;
using HutongGames.PlayMaker;
using UnityEngine;
using Xunit;
using static Tests.Harness;

namespace Tests
{
    /// <summary>
    /// Exercises progression through the same commands, PlayMaker actions and upgrade UI the game's
    /// scripts use, then reads the results back from GameStateContext. Most tests use a fresh item
    /// asset from NewItem, so its level starts at zero and no earlier test's inventory affects it,
    /// and LevelOf reports 0 for anything never obtained. Each PlayMaker action runs in a throwaway
    /// FSM object that RunAction hosts for three frames before destroying it. Equipment, spells,
    /// flags, gold and volumes that a test changes are undone in finally, because the Contexts
    /// persist across tests, while the save tests write real files and read them back.
    /// </summary>
    public class ProgressionTests
    {
        static GameStateContext GameState => Contexts.sharedInstance.gameState;
        /// <summary>
        /// These are simply the first entries of their databases.
        /// </summary>
        static EquipmentItemData Sword => EquipmentDatabase.Instance.entries[0];
        static SpellData Flamepurr => SpellDatabase.Instance.entries[0];

        /// <summary>Runs one PlayMaker action as a scene FSM holds it, on an object of its own.</summary>
        static void RunAction(FsmStateAction action)
        {
            var go = new GameObject("ScriptFsm");
            // The action is the only action in the FSM's one state, and three frames pass before
            // the object is destroyed so the action gets to run.
            go.AddComponent<PlayMakerFSM>().Fsm.AddState("Run", action);
            Harness.Frames(3);
            UnityEngine.Object.Destroy(go);
        }

        /// <summary>An item asset of its own, as a chest or quest holds one.</summary>
        static EquipmentItemData NewItem()
        {
            var item = ScriptableObject.CreateInstance<EquipmentItemData>();
            item.partType = EquipmentPartType.Body;
            return item;
        }

        static void Hold(GameActions action) => Harness.Hold((int)action, 30);

        /// <summary>
        /// Yields 0 when the item was never obtained, because the lookup then gives null.
        /// </summary>
        static int LevelOf(EquipmentItemData data) => GameState.GetObtainedEquipment(data)?.level ?? 0;

        [Fact]
        public void AddItemActionPutsTheItemInTheInventory()
        {
            CombatWorld.SpawnHeroes();
            EquipmentItemData item = NewItem();

            // The level is passed as an FsmInt, as a scene FSM would pass it.
            RunAction(new GameStateAddItem { itemDataObject = new FsmObject { Value = item }, level = new FsmInt { Value = 2 } });

            Assert.Equal(2, LevelOf(item));
        }

        /// <summary>
        /// The rows show half the lower level rounded up and added to the higher, in either order:
        /// 10 and 5 give 10 + 2.5, which becomes 13, and 3 and 3 give 4.5, which becomes 5; 998 and
        /// 998 would give 1497 but stop at 999.
        /// </summary>
        [Theory]
        [InlineData(10, 5, 13)]
        [InlineData(5, 10, 13)]
        [InlineData(3, 3, 5)]
        [InlineData(998, 998, 999)]
        public void ASecondCopyAddsHalfTheLowerLevelToTheHigher(int first, int second, int merged)
        {
            CombatWorld.SpawnHeroes();
            EquipmentItemData item = NewItem();

            GameState.CreateAddEquipmentCommand(item, first);
            Harness.Frames(2);
            GameState.CreateAddEquipmentCommand(item, second);
            Harness.Frames(2);

            Assert.Equal(merged, LevelOf(item));
            // Only one inventory entry may hold the item, so the second copy merged rather than
            // being added.
            Assert.Single(GameState.equipmentList.value, e => e.itemData == item);
        }

        [Fact]
        public void EquipCommandPutsTheItemOnTheHeroAndItsStatsFollow()
        {
            CombatWorld.SpawnHeroes();
            GameEntity cat = Contexts.sharedInstance.game.GetEntityWithPlayerCharacter(PlayerCharacter.Cat);
            EquipmentItemData armour = NewItem();
            armour.attack = 5;
            GameState.CreateAddEquipmentCommand(armour, 1);
            Harness.Frames(2);
            // The attack is read after the item is obtained but before it is equipped, so the
            // difference comes from equipping alone.
            int attack = cat.stats.attack.Value;
            try {
                GameState.CreateEquipItemCommand(armour, Owner.Cat, EquipmentPartType.Body);
                Harness.Frames(2);

                Assert.Same(armour, GameState.equippedItems.cat[(int)EquipmentPartType.Body].equipment.itemData);
                // The expected gain is the obtained equipment's attack, not the raw 5 set on the
                // asset.
                Assert.Equal(attack + GameState.GetObtainedEquipment(armour).attack, cat.stats.attack.Value);
            } finally {
                GameState.CreateUnequipItemCommand(Owner.Cat, EquipmentPartType.Body);
                Harness.Frames(2);
            }
            // After the unequip in finally, the attack must return to the value read before
            // equipping.
            Assert.Equal(attack, cat.stats.attack.Value);
        }

        [Fact]
        public void AddSpellActionAttainsTheSpellAndAutoEquipsIt()
        {
            CombatWorld.SpawnHeroes();
            // The starting level is read first, since the hero may already know the spell.
            int level = GameState.GetObtainedSpell(Flamepurr)?.level ?? 0;

            RunAction(new GameStateAddSpell {
                spellDataObject = new FsmObject { Value = Flamepurr }, level = new FsmInt { Value = 1 },
                autoEquip = new FsmBool { Value = true }, character = Owner.Dog });

            try {
                Assert.Equal(level + 1, GameState.GetObtainedSpell(Flamepurr).level);
                Assert.Same(Flamepurr, GameState.equippedSpells.dogSpells[0].data);
            } finally {
                // A spell left on the companion would be cast in a later test's fight.
                GameState.CreateUnequipSpellCommand(Owner.Dog, 0);
                // The spell level that was added is taken away again, so later tests see the hero
                // as before.
                GameState.CreateRemoveSpellCommand(Flamepurr, 1);
                Harness.Frames(2);
            }
        }

        // At Kit Kat's, Submit on the worn armour, Right twice and Submit on the confirmation buy three
        // levels for their cost in gold, and the wearer's attack grows by the equipment growth; the
        // Submit that closes the item reveal opens no new confirmation, though the gold would buy a level.
        [Fact]
        public void AShopUpgradeTakesItsCostInGold()
        {
            CombatWorld.SpawnHeroes();
            GameEntity cat = Contexts.sharedInstance.game.GetEntityWithPlayerCharacter(PlayerCharacter.Cat);
            EquipmentItemData armour = NewItem();
            (armour.attack, armour.baseUpgradeCost) = (5, 10);
            GameState.CreateAddEquipmentCommand(armour, 2);
            Harness.Frames(2);
            GameState.CreateEquipItemCommand(armour, Owner.Cat, armour.partType);
            Harness.Frames(2);
            int attack = cat.stats.attack.Value;
            // The cost is for three levels starting from level 2, and the gold also covers one
            // more level from 5, so only the panel's own logic can stop a second confirmation.
            int cost = CatQuest.Formula.GetEquipmentUpgradeCost(2, armour.baseUpgradeCost, 3);
            GameState.ReplaceGold(GameState.gold.value + cost + CatQuest.Formula.GetEquipmentUpgradeCost(5, armour.baseUpgradeCost, 1));
            int gold = GameState.gold.value;
            GUIBase gui = Contexts.sharedInstance.gUI.gUIBase.value;
            var confirmation = Field<UpgradeConfirmationPanelViewController>(Field<UpgradePanelViewControllerV2>(gui, "upgradePanelViewController"), "confirmationPanel");

            gui.ShowUpgradePanel(UpgradePanelType.KitKat);
            Harness.Frames(30);
            try {
                Hold(GameActions.UISubmit);
                Hold(GameActions.GlobalDirectionRight);
                Hold(GameActions.GlobalDirectionRight);
                Hold(GameActions.UISubmit);
                Assert.Equal(gold - cost, GameState.gold.value);
                Assert.Equal(5, LevelOf(armour));
                float growth = Contexts.sharedInstance.config.gameConfig.value.equipmentAttackGrowthMultiplier;
                Assert.True(cat.stats.attack.Value > attack, "no growth");
                // Each of the three levels adds the asset's 5 attack times the growth multiplier,
                // rounded up; with a multiplier of 1.5 that would be 8 per level, 24 in all.
                Assert.Equal(attack + 3 * Mathf.CeilToInt(armour.attack * growth), cat.stats.attack.Value);

                // The first Submit skips the reveal's level-up, the second closes it.
                Hold(GameActions.UISubmit);
                Assert.True(gui.panelCollection.item.baseCanvas.enabled);
                Hold(GameActions.UISubmit);
                Assert.False(gui.panelCollection.item.baseCanvas.enabled);
                Assert.False(confirmation.baseCanvas.enabled);
            } finally {
                // The panel is hidden and the armour unequipped even on failure, and 30 frames let
                // the UI close.
                gui.HideUpradePanel();
                GameState.CreateUnequipItemCommand(Owner.Cat, armour.partType);
                Harness.Frames(30);
            }
        }

        [Fact]
        public void UpgradeCommandRaisesTheItemLevel()
        {
            CombatWorld.SpawnHeroes();
            EquipmentItemData item = NewItem();
            GameState.CreateAddEquipmentCommand(item, 4);
            Harness.Frames(2);

            // Three levels on top of 4 give 7, and prevLevel must keep the level from before the
            // upgrade.
            GameState.CreateUpgradeEquipmentCommand(item, 3);
            Harness.Frames(2);

            Assert.Equal(7, LevelOf(item));
            Assert.Equal(4, GameState.GetObtainedEquipment(item).prevLevel);
        }

        [Fact]
        public void RoyalArtActionSetsItsFlagAndKeepsTheOthers()
        {
            CombatWorld.SpawnHeroes();
            // Starting with RollAttack alone shows that the action adds WaterWalk to the existing
            // flags rather than replacing them.
            GameState.ReplaceRoyalArtsFlags(RoyalArtsFlags.RollAttack);
            try {
                RunAction(new GameStateAddRoyalArt { flag = RoyalArtsFlags.WaterWalk });
                Assert.Equal(RoyalArtsFlags.RollAttack | RoyalArtsFlags.WaterWalk, GameState.royalArtsFlags.value);
            } finally {
                GameState.ReplaceRoyalArtsFlags(RoyalArtsFlags.None);
            }
        }

        [Fact]
        public void SaveGameActionWritesASaveThatTheTitleReadsAndTheGameLoads()
        {
            CombatWorld.SpawnHeroes();
            // The sword is added only when it is not already owned, so its level can be compared
            // after loading.
            if (LevelOf(Sword) == 0) GameState.CreateAddEquipmentCommand(Sword, 1);
            Harness.Frames(2);
            int level = LevelOf(Sword);
            GameState.ReplaceGold(4321);

            RunAction(new GameStateSaveGame { saveQuestProgress = new FsmBool { Value = true } });
            SavedGameHelper.FetchLocalSavedGames();
            // The slot is found by matching the current saved game's path among the freshly
            // fetched local saves.
            int slot = Array.IndexOf(SavedGameHelper.savedGamePaths, GameState.savedGame.value.path);
            SavedGame saved = SavedGameHelper.localSavedGames[slot];
            // Gold is zeroed before loading, so the 4321 seen afterwards must come from the file.
            GameState.ReplaceGold(0);
            GameState.ReplaceSavedGame(saved);
            GameState.LoadGame();

            Assert.Equal(4321, saved.gold);
            Assert.Equal(4321, GameState.gold.value);
            Assert.Equal(level, LevelOf(Sword));
        }

        [Fact]
        public void ACorruptSaveIsReadFromItsBackup()
        {
            CombatWorld.SpawnHeroes();
            var save = new SavedGame(Constants.Paths.SavedGame6) { gold = 11 };
            // Two saves with different gold values; the main file is then overwritten with three
            // bytes, and the expected 11 shows that reading fell back to the contents from before
            // the last save.
            save.Save();
            save.gold = 22;
            save.Save();
            var fileSystem = Contexts.sharedInstance.framework.fileSystemService.value;
            System.IO.File.WriteAllBytes(fileSystem.GetFilePath(Constants.Paths.SavedGame6), new byte[] { 1, 2, 3 });

            Assert.Equal(11, SavedGame.Load(Constants.Paths.SavedGame6).gold);
        }

        [Fact]
        public void SettingsAreSavedWithTheLiveVolumesAndReadBack()
        {
            CombatWorld.SpawnHeroes();
            var audio = Contexts.sharedInstance.audio;
            float volume = audio.bGMVolume.value;
            try {
                audio.ReplaceBGMVolume(0.25f);
                // The settings are saved with no setter called on them, so the 0.25 read back must
                // come from the live audio volume.
                Contexts.sharedInstance.framework.savedSettings.value.Save();
                Assert.Equal(0.25f, SavedSettings.Load().bgmVolume);
            } finally {
                audio.ReplaceBGMVolume(volume);
            }
        }

        [Fact]
        public void NewGamePlusRaisesTheLevelOfQuestItems()
        {
            CombatWorld.SpawnHeroes();
            EquipmentItemData item = NewItem();
            GameState.isNewGamePlus = true;
            GameState.ReplaceNewGamePlusLevel(1);
            try {
                RunAction(new GameStateAddItem { itemDataObject = new FsmObject { Value = item }, level = new FsmInt { Value = 1 } });
            } finally {
                GameState.isNewGamePlus = false;
                GameState.ReplaceNewGamePlusLevel(0);
            }

            // One level and a fifth of the 50 levels a playthrough adds.
            Assert.Equal(11, LevelOf(item));
        }
    }
}
