// Core gameplay, with monster and gold skins: heroes and monsters spawned as a gameplay
// scene does, driven by the commands that input and the behaviour trees give, through the game's
// systems and animator states.
using System.Collections.Generic;
using CatQuest;
using Entitas;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class CombatTests
    {
        static GameEntity Hero => Contexts.sharedInstance.game.GetEntityWithPlayerId(0);

        /// <summary>The move stick in world input gives the hero a direction and speed; physics moves it.</summary>
        [Fact]
        public void HeroWalksWithTheMoveStick()
        {
            CombatWorld.SpawnHeroes();
            GameEntity hero = Hero;
            float x = hero.position.value.x;
            var input = Contexts.sharedInstance.input;
            Rewired.Player player = Rewired.ReInput.players.GetPlayer(0);
            input.CreateInputStateCommand(InputStateCommand.Push, InputState.World);
            try {
                player.SetAxis((int)GameActions.GlobalMoveHorizontal, 1f);
                Harness.Frames(30);
                Assert.True(hero.isMoving);
                Assert.True(hero.position.value.x > x + 0.5f, $"{x} -> {hero.position.value.x}");
            } finally {
                player.SetAxis((int)GameActions.GlobalMoveHorizontal, 0f);
                input.CreateInputStateCommand(InputStateCommand.Pop, InputState.None);
                Harness.Frames(2);
            }
        }

        /// <summary>A roll command plays the Roll state: the hero rolls its distance, cannot be hit meanwhile, then can move again.</summary>
        [Fact]
        public void RollCarriesTheHeroAndEnds()
        {
            CombatWorld.SpawnHeroes();
            GameEntity hero = Hero;
            float y = hero.position.value.y;
            hero.ReplaceRollCommand(Vector2.up, 2f, Time.time + 0.25f);
            Assert.True(Harness.RunUntil(() => hero.isRolling, 10));
            Assert.True(Utils.HasUnitFlag(hero.unitFlags.value, UnitFlags.CannotGetHit));
            Assert.True(Harness.RunUntil(() => !hero.isRolling, 120));
            Assert.True(hero.isMovable);
            Assert.True(hero.position.value.y > y + 1f, $"{y} -> {hero.position.value.y}");
        }

        /// <summary>A swap command plays both heroes' Swap state, then their player ids and places change.</summary>
        [Fact]
        public void SwapHandsControlToTheOtherHero()
        {
            CombatWorld.SpawnHeroes();
            GameEntity first = Hero;
            bool cat = Contexts.sharedInstance.gameState.isPlayer1Cat;
            first.ReplaceSwapPlayerCommand(Time.time + 0.25f);
            Assert.True(Harness.RunUntil(() => Hero != first, 120));
            Assert.Equal(1, first.playerId.value);
            Assert.NotEqual(cat, Contexts.sharedInstance.gameState.isPlayer1Cat);
            Harness.Frames(30);
            Hero.ReplaceSwapPlayerCommand(Time.time + 0.25f);
            Assert.True(Harness.RunUntil(() => Hero == first, 120));
        }

        /// <summary>When the controlled hero dies, control passes to its partner, and the fallen hero is revived over time.</summary>
        [Fact]
        public void FallenHeroHandsControlToPartnerAndRevives()
        {
            CombatWorld.SpawnHeroes();
            GameEntity fallen = Hero;
            Contexts.sharedInstance.combat.CreateDamage(fallen, Utils.GetMaxHealth(fallen), DamageType.Neutral, ElementalType.Physical);
            Assert.True(Harness.RunUntil(() => fallen.isKilled && Hero != fallen, 60));
            Assert.False(Hero.isKilled);
            Assert.True(Harness.RunUntil(() => Utils.HasUnitFlag(fallen.unitFlags.value, UnitFlags.DieAnimEnded), 300));
            float fell = Time.time;
            Assert.True(Harness.RunUntil(() => !fallen.isKilled, 1800), "not revived");
            // Revive counts start once the death has played, one count a revive interval.
            Assert.True(Time.time - fell >= Contexts.sharedInstance.config.gameConfig.value.reviveCountInterval, $"revived after {Time.time - fell}s");
            Harness.Frames(30);
        }

        /// <summary>An attack command plays the Attack state, whose swing event makes an attack that lowers the monster's health.</summary>
        [Fact]
        public void HeroAttackLowersMonsterHealth()
        {
            CombatWorld.SpawnHeroes();
            GameEntity hero = Hero;
            GameEntity monster = CombatWorld.SpawnMonster(hero.position.value + new Vector3(0.8f, 0f));
            int before = monster.health.value;

            hero.ReplaceAttackCommand(Vector2.right, Time.time);
            try {
                Assert.True(Harness.RunUntil(() => monster.health.value < before, 60));
            } finally {
                // A monster left beside the hero would turn the next test's interact press into an attack.
                monster.ReplaceDespawnCommand(0f);
                Harness.Frames(2);
            }
        }

        /// <summary>A hero wearing the sword, and after taking it off, still swings at a monster and hurts it.</summary>
        [Fact]
        public void AHeroSwingsWithTheSwordOnAndAfterTakingItOff()
        {
            CombatWorld.SpawnHeroes();
            GameEntity hero = Hero;
            var gameState = Contexts.sharedInstance.gameState;
            Owner owner = hero.playerCharacter.value == PlayerCharacter.Cat ? Owner.Cat : Owner.Dog;
            CatQuest.Data.EquipmentItemData sword = CatQuest.Data.EquipmentDatabase.Instance.entries[0];
            bool owned = gameState.GetObtainedEquipment(sword) != null;
            if (!owned) gameState.CreateAddEquipmentCommand(sword, 1);
            Harness.Frames(2);
            try {
                foreach (bool worn in new[] { true, false }) {
                    if (worn) gameState.CreateEquipItemCommand(sword, owner, sword.partType);
                    else gameState.CreateUnequipItemCommand(owner, sword.partType);
                    Harness.Frames(40);
                    GameEntity monster = CombatWorld.SpawnMonster(hero.position.value + new Vector3(0.8f, 0f));
                    int before = monster.health.value;
                    hero.ReplaceAttackCommand(Vector2.right, Time.time);
                    bool hurt = Harness.RunUntil(() => monster.health.value < before, 60);
                    if (monster.isEnabled) monster.ReplaceDespawnCommand(0f);
                    Harness.Frames(2);
                    Assert.True(hurt, worn ? "no swing with the sword on" : "no swing after taking it off");
                }
            } finally {
                gameState.CreateUnequipItemCommand(owner, sword.partType);
                if (!owned) gameState.CreateRemoveEquipmentCommand(sword, 1);
                Harness.Frames(2);
            }
        }

        /// <summary>Armour whose passive always triggers, added to the inventory and worn by the hero.</summary>
        static CatQuest.Data.EquipmentItemData WearArmour(Owner owner, PassiveType passive, int defence = 0)
        {
            var gameState = Contexts.sharedInstance.gameState;
            var armour = ScriptableObject.CreateInstance<CatQuest.Data.EquipmentItemData>();
            armour.partType = CatQuest.Data.EquipmentPartType.Body;
            armour.defence = defence;
            armour.passiveAbility.type = passive;
            armour.passiveAbility.intValue = 100;
            gameState.CreateAddEquipmentCommand(armour, 1);
            Harness.Frames(2);
            gameState.CreateEquipItemCommand(armour, owner, armour.partType);
            return armour;
        }

        /// <summary>A critical hit (a sure one, by the passive of the hero's armour) deals the hero's attack times the config's critical multiplier.</summary>
        [Fact]
        public void ACriticalHitDealsTheMultipliersDamage()
        {
            CombatWorld.SpawnHeroes();
            GameEntity hero = Hero;
            var gameState = Contexts.sharedInstance.gameState;
            Owner owner = hero.playerCharacter.value == PlayerCharacter.Cat ? Owner.Cat : Owner.Dog;
            var armour = WearArmour(owner, PassiveType.CritChanceBuff);
            // Of a level whose health outlasts the hit.
            GameEntity monster = Contexts.sharedInstance.game.CreateMonster(CombatWorld.Slime, 20, hero.position.value + new Vector3(0.8f, 0f), Vector2.left, 0f);
            Harness.Frames(2);
            int before = monster.health.value;
            try {
                hero.ReplaceAttackCommand(Vector2.right, Time.time);
                Assert.True(Harness.RunUntil(() => monster.health.value < before, 60));
                float multiplier = Contexts.sharedInstance.config.gameConfig.value.criticalDamageMultiplier;
                Assert.Equal(Mathf.FloorToInt(hero.stats.attack.Value * multiplier), before - monster.health.value);
            } finally {
                gameState.CreateUnequipItemCommand(owner, armour.partType);
                monster.ReplaceDespawnCommand(0f);
                Harness.Frames(2);
            }
        }

        /// <summary>A smash strike (a sure one, by the passive of the hero's armour) casts the config's dark smash, which hurts the monster it lands on.</summary>
        [Fact]
        public void ASmashStrikeCastsTheDarkSmashThatHurtsTheMonsterStruck()
        {
            CombatWorld.SpawnHeroes();
            GameEntity hero = Hero;
            var gameState = Contexts.sharedInstance.gameState;
            Owner owner = hero.playerCharacter.value == PlayerCharacter.Cat ? Owner.Cat : Owner.Dog;
            var armour = WearArmour(owner, PassiveType.SmashOnStrikeChance);
            GameEntity monster = Contexts.sharedInstance.game.CreateMonster(CombatWorld.Slime, 20, hero.position.value + new Vector3(0.8f, 0f), Vector2.left, 0f);
            Harness.Frames(2);
            // The monster's health when the smash's damage (of the smash's element) comes to it.
            ElementalType smash = Contexts.sharedInstance.config.gameConfig.value.spellDataReferences.darkSmash.elementalType;
            int atSmash = -1;
            Entitas.IGroup<CombatEntity> damages = Contexts.sharedInstance.combat.GetGroup(CombatMatcher.AllOf(CombatMatcher.Damage, CombatMatcher.ElementalType));
            Entitas.GroupChanged<CombatEntity> onDamage = (g, e, i, c) => { if (e.target.value == monster && e.elementalType.value == smash) atSmash = monster.health.value; };
            damages.OnEntityAdded += onDamage;
            try {
                hero.ReplaceAttackCommand(Vector2.right, Time.time);
                Assert.True(Harness.RunUntil(() => atSmash >= 0, 90), "no dark smash landed");
                Harness.Frames(2);
                Assert.True(monster.health.value < atSmash);
            } finally {
                damages.OnEntityAdded -= onDamage;
                gameState.CreateUnequipItemCommand(owner, armour.partType);
                gameState.CreateRemoveEquipmentCommand(armour, 1);
                monster.ReplaceDespawnCommand(0f);
                Harness.Frames(2);
            }
        }

        /// <summary>Armour whose passive is a magic buff is worn all the same, and its defence counts.</summary>
        [Fact]
        public void ArmourWithAMagicBuffPassiveIsWornAndItsDefenceCounts()
        {
            CombatWorld.SpawnHeroes();
            GameEntity hero = Hero;
            var gameState = Contexts.sharedInstance.gameState;
            Owner owner = hero.playerCharacter.value == PlayerCharacter.Cat ? Owner.Cat : Owner.Dog;
            int defence = Utils.GetMaxDefence(hero);
            var armour = WearArmour(owner, PassiveType.IncreaseMagicBuff, defence: 5);
            try {
                Harness.Frames(2);
                Assert.True(Utils.GetMaxDefence(hero) > defence, $"defence {defence} -> {Utils.GetMaxDefence(hero)}");
            } finally {
                gameState.CreateUnequipItemCommand(owner, armour.partType);
                gameState.CreateRemoveEquipmentCommand(armour, 1);
                Harness.Frames(2);
            }
        }

        /// <summary>An area's over-time effect on a monster that dies in it ends with the monster.</summary>
        [Fact]
        public void AnAreasOverTimeEffectEndsWhenItsMonsterDies()
        {
            CombatWorld.SpawnHeroes();
            GameEntity hero = Hero;
            // Freezepaw, whose area leaves a damage over time on the monsters in it.
            CatQuest.Data.SpellData spell = SpellDatabase.Instance.entries.Find(s => s.overtimeEffects.Count > 0);
            GameEntity monster = Contexts.sharedInstance.game.CreateMonster(CombatWorld.Slime, 20, hero.position.value + new Vector3(0.8f, 0f), Vector2.left, 0f);
            Harness.Frames(2);
            var combat = Contexts.sharedInstance.combat;
            IGroup<CombatEntity> overTime = combat.GetGroup(CombatMatcher.SpellOverTimeEffect);
            bool OnMonster() => System.Array.Exists(overTime.GetEntities(), e => e.target.value == monster);
            try {
                // The monster walks into the hero's spell area, as the area's trigger tells it.
                combat.CreateSpellAreaCommand(hero, monster, spell, 1, true, new SpellCasterStatsComponent { magicStat = hero.stats.magic.Value }, monster.position.value);
                Assert.True(Harness.RunUntil(OnMonster, 10), "no over-time effect");
                combat.CreateDamage(monster, monster.health.value, DamageType.Neutral, ElementalType.Physical);
                Assert.True(Harness.RunUntil(() => monster.isKilled, 60), "not killed");
                Assert.True(Harness.RunUntil(() => !OnMonster(), 30), "the effect outlived its monster");
            } finally {
                if (monster.isEnabled && !monster.isKilled) monster.ReplaceDespawnCommand(0f);
                // Its dropped orbs land beside the hero and are taken now, not in a later test.
                Harness.RunUntil(() => !monster.isEnabled || monster.isDespawned, 300);
                Harness.Frames(60);
            }
        }

        /// <summary>The Attack button held on the pad plays the combo's states in turn, swings 1, 2, 3, and with no passive crit only third swings crit.</summary>
        [Fact]
        public void HeldAttackSwingsTheComboAndOnlyTheThirdSwingCrits()
        {
            CombatWorld.SpawnHeroes();
            GameEntity hero = Hero;
            GameEntity monster = CombatWorld.SpawnMonster(hero.position.value + new Vector3(0.8f, 0f));
            var swings = new List<int>();
            var crits = new List<int>();
            GroupChanged<CombatEntity> swung = (g, e, i, c) => { if (e.source.value == hero) swings.Add(e.weaponSwingNumber.value); };
            GroupChanged<CombatEntity> crit = (g, e, i, c) => { if (e.isAttackHit && e.source.value == hero) crits.Add(swings[^1]); };
            IGroup<CombatEntity> attacks = Contexts.sharedInstance.combat.GetGroup(CombatMatcher.WeaponSwingNumber);
            IGroup<CombatEntity> criticalHits = Contexts.sharedInstance.combat.GetGroup(CombatMatcher.CriticalHit);
            attacks.OnEntityAdded += swung;
            criticalHits.OnEntityAdded += crit;
            // Neither is hurt: no hit breaks the combo, and the monster stays to be struck.
            foreach (GameEntity unit in new[] { hero, monster }) unit.ReplaceUnitFlags(Utils.SetUnitFlag(unit.unitFlags.value, UnitFlags.CannotTakeDamage));
            var input = Contexts.sharedInstance.input;
            Rewired.Player player = Rewired.ReInput.players.GetPlayer(0);
            input.CreateInputStateCommand(InputStateCommand.Push, InputState.World);
            try {
                player.SetButton((int)GameActions.Attack, true);
                bool done = Harness.RunUntil(() => swings.Count >= 9 && crits.Count > 0, 6000);
                Assert.True(done, $"swings {string.Join(",", swings)}, crits {crits.Count}");
                for (int i = 0; i < swings.Count; i++) Assert.Equal(i % 3 + 1, swings[i]);
                Assert.All(crits, swing => Assert.Equal(3, swing));
            } finally {
                player.SetButton((int)GameActions.Attack, false);
                input.CreateInputStateCommand(InputStateCommand.Pop, InputState.None);
                attacks.OnEntityAdded -= swung;
                criticalHits.OnEntityAdded -= crit;
                Harness.Frames(60);
                hero.ReplaceUnitFlags(Utils.UnsetUnitFlag(hero.unitFlags.value, UnitFlags.CannotTakeDamage));
                monster.ReplaceDespawnCommand(0f);
                Harness.Frames(2);
            }
        }

        /// <summary>A monster near the companion is its sensor's target once, and a despawned one leaves the sensor at once.</summary>
        [Fact]
        public void ADespawnedMonsterLeavesTheCompanionsSensorAtOnce()
        {
            CombatWorld.SpawnHeroes();
            GameEntity companion = Contexts.sharedInstance.game.GetEntityWithPlayerId(1);
            CombatSensor sensor = companion.unitViewController.value.combatSensor;
            GameEntity monster = CombatWorld.SpawnMonster(companion.position.value + new Vector3(0f, 1f));
            Harness.Frames(3);
            Assert.Single(sensor.targets, monster);
            monster.ReplaceDespawnCommand(0f);
            Harness.Frames(2);
            Assert.DoesNotContain(monster, sensor.targets);
        }

        /// <summary>A shooter's attack fires its weapon's projectile, which flies through the sensors to the hero's hitbox and hurts it;
        /// in the grassland it wears its skin's own sprite and shadow.</summary>
        [Fact]
        public void ShooterProjectileHitsTheHero()
        {
            CombatWorld.SpawnHeroes();
            GameEntity hero = Hero;
            var gameState = Contexts.sharedInstance.gameState;
            CQ2.Environment environment = gameState.environment.value;
            gameState.ReplaceEnvironment(CQ2.Environment.Grassland);
            CatQuest.Data.ProjectileSkinData_Basic skin = Contexts.sharedInstance.config.gameConfig.value.weaponSettings.logicalRangedWeapon.projectileLaunchParams.projectileSkinData;
            Sprite Blank() => Sprite.Create(new Texture2D(8, 8), new Rect(0, 0, 8, 8), Vector2.zero);
            var sprites = (skin.projectile, skin.shadow, skin.dungeonProjectile, skin.dungeonShadow);
            (skin.projectile, skin.shadow, skin.dungeonProjectile, skin.dungeonShadow) = (Blank(), Blank(), Blank(), Blank());
            // On the side away from the companion, which would take the shot.
            GameEntity shooter = CombatWorld.SpawnMonster(hero.position.value - new Vector3(2f, 0f), CombatWorld.Shooter);
            int before = hero.health.value;

            shooter.aIState.target = hero;
            shooter.ReplaceAttackCommand(Vector2.right, Time.time);
            try {
                Assert.True(Harness.RunUntil(() => Contexts.sharedInstance.game.GetEntities(GameMatcher.Projectile).Length > 0, 60), "no projectile");
                GameEntity projectile = Contexts.sharedInstance.game.GetEntities(GameMatcher.Projectile)[0];
                SkinnedProjectile_Basic skinned = Harness.Field<ProjectileView>(projectile.projectileViewController.value, "view").skin;
                Assert.Equal((skin.projectile, skin.shadow), (skinned.spriteRenderer.sprite, skinned.shadowRenderer.sprite));
                Assert.True(Harness.RunUntil(() => hero.health.value < before, 60));
                // It hits at the hitbox, not where it first enters the hero's collector.
                Assert.True(Vector2.Distance(projectile.projectileState.currentPosition, hero.position.value) < 1f);
            } finally {
                // Nothing ends the attack command it was given, so the shooter would keep firing: it leaves the world.
                shooter.ReplaceDespawnCommand(0f);
                Harness.Frames(30);
                (skin.projectile, skin.shadow, skin.dungeonProjectile, skin.dungeonShadow) = sprites;
                gameState.ReplaceEnvironment(environment);
            }
        }

        /// <summary>A shooter firing a cone of three shots over 60 degrees fires them at -30, 0 and 30 degrees from its aim.</summary>
        [Fact]
        public void AShootersConeSpreadsItsShotsEvenlyAroundTheAim()
        {
            CombatWorld.SpawnHeroes();
            GameEntity hero = Hero;
            ProjectileFiringPattern pattern = CombatWorld.Shooter.projectileFiringPattern;
            CombatWorld.Shooter.projectileFiringPattern = new ProjectileFiringPattern { type = ProjectileFiringPattern.PatternType.Cone, numberOfProjectiles = 3, coneAngle = 60f };
            GameEntity shooter = CombatWorld.SpawnMonster(hero.position.value - new Vector3(2f, 0f), CombatWorld.Shooter);
            // Each shot's angle from the shooter's aim as it leaves.
            var angles = new List<float>();
            IGroup<GameEntity> shots = Contexts.sharedInstance.game.GetGroup(GameMatcher.AllOf(GameMatcher.Projectile, GameMatcher.MoveDirection));
            GroupChanged<GameEntity> fired = (g, e, i, c) => { if (e.owner.value == shooter && angles.Count < 3) angles.Add(SignedAngle(shooter.facing.value, e.moveDirection.value)); };
            shots.OnEntityAdded += fired;
            shooter.aIState.target = hero;
            shooter.ReplaceAttackCommand(Vector2.right, Time.time);
            try {
                Assert.True(Harness.RunUntil(() => angles.Count == 3, 60), $"{angles.Count} shots");
                angles.Sort();
                Assert.Equal(new[] { -30f, 0f, 30f }, angles.ConvertAll(a => Mathf.Round(a)));
            } finally {
                shots.OnEntityAdded -= fired;
                CombatWorld.Shooter.projectileFiringPattern = pattern;
                shooter.ReplaceDespawnCommand(0f);
                Harness.Frames(30);
                hero.ReplaceHealth(Utils.GetMaxHealth(hero));
            }
        }

        static float SignedAngle(Vector2 from, Vector2 to) => Vector2.Angle(from, to) * Mathf.Sign(from.x * to.y - from.y * to.x);

        /// <summary>A scene's turret, Ruins or any other type (the tomb's), fires its type's shot from the config, which takes the config's share of a hero's health.</summary>
        [Theory]
        [InlineData(TurretTrapType.Ruins)]
        [InlineData((TurretTrapType)1)]
        public void ATurretsShotTakesItsShareOfAHerosHealth(TurretTrapType type)
        {
            CombatWorld.SpawnHeroes();
            GameEntity hero = Hero;
            int defence = hero.defence.value, before = hero.health.value;
            hero.ReplaceDefence(0);
            // On the side away from the companion, aiming right through the hero.
            var go = new GameObject("TurretTrapSpawner");
            go.SetActive(false);
            go.transform.position = hero.position.value - new Vector3(2f, 0f);
            var turret = go.AddComponent<TurretTrapSpawner>();
            (turret.turretTrapType, turret.distance, turret.speed, turret.interval) = (type, 4f, 8f, 10f);
            try {
                go.SetActive(true);
                Assert.True(Harness.RunUntil(() => hero.health.value < before, 120), "no hit");
                float share = Contexts.sharedInstance.config.gameConfig.value.globalTurretSettings.percentageDamageToPlayer;
                Assert.Equal(Mathf.CeilToInt((Utils.GetMaxHealth(hero) + Utils.GetMaxDefence(hero)) * share), before - hero.health.value);
            } finally {
                Object.Destroy(go);
                Harness.Frames(2);
                hero.ReplaceHealth(Utils.GetMaxHealth(hero));
                hero.ReplaceDefence(defence);
            }
        }

        /// <summary>A killed monster plays its death, drops gold, and the hero picking it up raises the game's gold.</summary>
        [Fact]
        public void KilledMonsterDropsGoldThatTheHeroCollects()
        {
            CombatWorld.SpawnHeroes();
            GameEntity hero = Hero;
            GameEntity monster = CombatWorld.SpawnMonster(hero.position.value + new Vector3(0.5f, 0f));
            int gold = Contexts.sharedInstance.gameState.gold.value;

            Contexts.sharedInstance.combat.CreateDamage(monster, monster.health.value, DamageType.Neutral, ElementalType.Physical);
            Assert.True(Harness.RunUntil(() => !monster.isEnabled || monster.isDespawned, 300), "monster not destroyed");
            Assert.True(Harness.RunUntil(() => Contexts.sharedInstance.gameState.gold.value > gold, 600));
        }

        /// <summary>Gold that both heroes' collectors reach at once, in a two-player game, is counted once, with the gold passive applied once.</summary>
        [Fact]
        public void GoldReachedByBothCollectorsCountsOnce()
        {
            var (p1, p2) = CombatWorld.SpawnHeroes();
            var gameState = Contexts.sharedInstance.gameState;
            GameMode mode = gameState.gameMode.value;
            // Armour that doubles the gold collected.
            var armour = WearArmour(Owner.Cat, PassiveType.IncreaseGoldCollected);
            gameState.ReplaceGameMode(GameMode.TwoPlayer);
            // Both collectors on; any orb already in their reach is taken before the count.
            Harness.Frames(30);
            int gold = gameState.gold.value;
            try {
                // Between the heroes, in reach of both collectors.
                Contexts.sharedInstance.game.CreateCollectibleDrop(Collectible.CollectibleType.GOLD, (p1.position.value + p2.position.value) / 2f, 10, false);
                Assert.True(Harness.RunUntil(() => gameState.gold.value > gold, 60), "not collected");
                Harness.Frames(30);
                Assert.Equal(gold + 20, gameState.gold.value);
            } finally {
                gameState.ReplaceGold(gold);
                gameState.ReplaceGameMode(mode);
                gameState.CreateUnequipItemCommand(Owner.Cat, armour.partType);
                gameState.CreateRemoveEquipmentCommand(armour, 1);
                Harness.Frames(2);
            }
        }

        /// <summary>A monster wears its data's skin; in the overworld a gold orb wears its area's skin, grassland below y 0, desert above.</summary>
        [Fact]
        public void AMonsterWearsItsSkinAndGoldWearsItsAreasSkin()
        {
            GameEntity monster = CombatWorld.SpawnMonster(CombatWorld.SpawnHeroes().p1.position.value + new Vector3(3f, 0f));
            var skin = (UnitSkin_Basic)monster.unitViewController.value.model.skin;
            Assert.Same(((CatQuest.Data.UnitSkinData_Basic)CombatWorld.Slime.skin).bodyFront, skin.bodyFront.sprite);

            var framework = Contexts.sharedInstance.framework;
            SceneType sceneType = framework.sceneType.value;
            framework.ReplaceSceneType(SceneType.Overworld);
            var skins = Contexts.sharedInstance.config.gameConfig.value.skins;
            try {
                foreach ((float y, CatQuest.Data.SkinData areaSkin) in new[] { (-5f, skins.grasslandGold), (5f, skins.desertGold) }) {
                    var at = new Vector3(40f, y);
                    Contexts.sharedInstance.game.CreateCollectibleDrop(Collectible.CollectibleType.GOLD, at, 1, false);
                    Harness.Frames(2);
                    Collectible orb = System.Array.Find(Object.FindObjectsOfType<Collectible>(), c => c.transform.position == at);
                    Assert.Same(((CatQuest.Data.SkinData_CollectibleGold)areaSkin).gold, orb.GetComponentInChildren<SkinnedCollectibleGold>(true).gold.sprite);
                }
            } finally {
                framework.ReplaceSceneType(sceneType);
                monster.ReplaceDespawnCommand(0f);
                Harness.Frames(2);
            }
        }

        /// <summary>Experience past the next level's need raises the level and the heroes' stats; exactly the need does not.</summary>
        [Theory]
        [InlineData(1, 1)]
        [InlineData(0, 0)]
        public void ExperiencePastTheNeedLevelsUp(int pastTheNeed, int levelsGained)
        {
            CombatWorld.SpawnHeroes();
            var gameState = Contexts.sharedInstance.gameState;
            int level = gameState.level.value;
            int maxHealth = Utils.GetMaxHealth(Hero);

            gameState.ReplaceExperience(Formula.GetExpToNextLevel(level) + pastTheNeed);
            Harness.Frames(2);
            Assert.Equal(level + levelsGained, gameState.level.value);
            Assert.Equal(levelsGained > 0, Utils.GetMaxHealth(Hero) > maxHealth);
            if (levelsGained > 0) {
                float growth = Contexts.sharedInstance.config.gameConfig.value.playerHealthGrowthMultiplier;
                Assert.Equal(Formula.GetStatValue(Hero.unit.data.health, growth, level + 1), Hero.stats.health.baseValue);
            }
            gameState.ReplaceExperience(0);
        }

        /// <summary>A hero's defence absorbs damage before health; a unit that cannot take damage loses nothing.</summary>
        [Theory]
        [InlineData(4, 10, UnitFlags.None, 0, 6)]
        [InlineData(20, 10, UnitFlags.None, 10, 0)]
        [InlineData(4, 10, UnitFlags.CannotTakeDamage, 4, 0)]
        public void DefenceAbsorbsDamageBeforeHealth(int defence, int damage, UnitFlags flags, int defenceLeft, int healthLost)
        {
            CombatWorld.SpawnHeroes();
            GameEntity hero = Hero;
            hero.ReplaceHealth(Utils.GetMaxHealth(hero));
            hero.ReplaceDefence(defence);
            hero.unitFlags.value |= flags;
            try {
                Contexts.sharedInstance.combat.CreateDamage(hero, damage, DamageType.Neutral, ElementalType.Physical);
                Harness.Frames(1);
                Assert.Equal(defenceLeft, hero.defence.value);
                Assert.Equal(Utils.GetMaxHealth(hero) - healthLost, hero.health.value);
            } finally {
                hero.unitFlags.value &= ~flags;
                hero.ReplaceHealth(Utils.GetMaxHealth(hero));
            }
        }

        /// <summary>On Story difficulty a hero's full health and the damage it takes are scaled by the story modifiers.</summary>
        [Fact]
        public void StoryDifficultyScalesHeroHealthAndDamageTaken()
        {
            CombatWorld.SpawnHeroes();
            GameEntity hero = Hero;
            var gameState = Contexts.sharedInstance.gameState;
            var story = Contexts.sharedInstance.config.gameConfig.value.storyModeSettings;
            GameDifficulty difficulty = gameState.gameDifficulty.value;
            int normal = Utils.GetMaxHealth(hero);
            gameState.ReplaceGameDifficulty(GameDifficulty.Story);
            try {
                Assert.Equal(Mathf.CeilToInt(normal * story.playerHealthModifier), Utils.GetMaxHealth(hero));
                hero.ReplaceHealth(Utils.GetMaxHealth(hero));
                hero.ReplaceDefence(0);
                Contexts.sharedInstance.combat.CreateDamage(hero, 10, DamageType.Neutral, ElementalType.Physical);
                Harness.Frames(1);
                Assert.Equal(Utils.GetMaxHealth(hero) - Mathf.CeilToInt(10 * story.playerDamageReceivedModifier), hero.health.value);
            } finally {
                gameState.ReplaceGameDifficulty(difficulty);
                hero.ReplaceHealth(Utils.GetMaxHealth(hero));
            }
        }

        /// <summary>Both heroes killed (as the F5 cheat does) end the game; the game-over sequence resets and revives them at the checkpoint.</summary>
        [Fact]
        public void BothHeroesKilledIsGameOverThenRevivedAtCheckpoint()
        {
            var (p1, p2) = CombatWorld.SpawnHeroes();
            var gameState = Contexts.sharedInstance.gameState;
            var input = Contexts.sharedInstance.input;
            InputState inputState = input.inputState.value;
            try {
                foreach (GameEntity hero in new[] { p1, p2 })
                    Contexts.sharedInstance.combat.CreateDamage(hero, Utils.GetMaxHealth(hero), DamageType.Neutral, ElementalType.Physical);
                Assert.True(Harness.RunUntil(() => gameState.gameOver.value, 300), "no game over");
                Assert.True(Harness.RunUntil(() => !p1.isKilled && !p2.isKilled && !gameState.gameOver.value, 1200), "not revived");
                Assert.Equal(gameState.checkpoint.p1position, p1.position.value);
                Assert.Equal(Utils.GetMaxHealth(p1), p1.health.value);
            } finally {
                // A game over that did not come back leaves the heroes standing again for the next tests.
                foreach (GameEntity hero in new[] { p1, p2 }) {
                    hero.isKilled = false;
                    hero.ReplaceHealth(Utils.GetMaxHealth(hero));
                }
                gameState.ReplaceGameOver(false);
                input.CreateInputStateCommand(InputStateCommand.Set, inputState);
                Harness.Frames(2);
            }
        }

        /// <summary>A game over in a Nine Lives Mew Game with no life left, as the last death leaves it, changes to the config's restart scene, which is handed the saved game.</summary>
        [Fact]
        public void AGameOverWithNoNineLivesLeftChangesToTheRestartScene()
        {
            var (p1, p2) = CombatWorld.SpawnHeroes();
            var gameState = Contexts.sharedInstance.gameState;
            var config = Contexts.sharedInstance.config;
            InputState inputState = Contexts.sharedInstance.input.inputState.value;
            string home = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
            (Vector3 at1, Vector3 at2) = (p1.position.value, p2.position.value);
            (bool mew, MewGameFlags flags, MewGameInfo info) = (gameState.isMewGame, gameState.mewGameFlags.value, gameState.mewGameInfo.info);
            gameState.isMewGame = true;
            gameState.ReplaceMewGameFlags(MewGameFlags.NineLives);
            gameState.ReplaceMewGameInfo(new MewGameInfo { remainingLives = 0 });
            try {
                gameState.ReplaceGameOver(true);
                Assert.True(FrontEndScenes.RunUntilIn("RestartMewGame"));
                Assert.Same(gameState.savedGame.value, config.restartMewGame.savedGame);
            } finally {
                if (config.hasRestartMewGame) config.RemoveRestartMewGame();
                gameState.isMewGame = mew;
                gameState.ReplaceMewGameFlags(flags);
                gameState.ReplaceMewGameInfo(info);
                // The saved game and its file, which the game over saved as a Mew Game, take the game's mode back.
                gameState.SavePlayerProgress();
                gameState.ReplaceGameOver(false);
                gameState.CreateUnpauseCommand();
                Contexts.sharedInstance.combat.SetSpellAnimationEventsActive(true);
                // The game over took the heroes out of sight.
                ScriptingUtils.Teleport(p1, at1, Vector2.right);
                ScriptingUtils.Teleport(p2, at2, Vector2.left);
                FrontEndScenes.GoTo(home);
                Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Set, inputState);
                Harness.Frames(1);
            }
        }

        /// <summary>A Nine Lives death's game-over panel shows the lives before the death, then the deduct clip's event shows those left.</summary>
        [Fact]
        public void NineLivesGameOverPanelCountsDownTheLifeLost()
        {
            var (p1, p2) = CombatWorld.SpawnHeroes();
            var gameState = Contexts.sharedInstance.gameState;
            var input = Contexts.sharedInstance.input;
            InputState inputState = input.inputState.value;
            (bool mew, MewGameFlags flags, MewGameInfo info) = (gameState.isMewGame, gameState.mewGameFlags.value, gameState.mewGameInfo.info);
            GameOverPanelViewController panel = Contexts.sharedInstance.gUI.gUIBase.value.panelCollection.gameOver;
            var lives = (TMPro.TextMeshProUGUI)typeof(GameOverPanelViewController).GetField("txtLivesLeftValue", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(panel);
            gameState.isMewGame = true;
            gameState.ReplaceMewGameFlags(MewGameFlags.NineLives);
            gameState.ReplaceMewGameInfo(new MewGameInfo { remainingLives = 3 });
            try {
                foreach (GameEntity hero in new[] { p1, p2 })
                    Contexts.sharedInstance.combat.CreateDamage(hero, Utils.GetMaxHealth(hero), DamageType.Neutral, ElementalType.Physical);
                Assert.True(Harness.RunUntil(() => gameState.gameOver.value, 300), "no game over");
                Assert.True(Harness.RunUntil(() => lives.text == "3", 10), lives.text);
                Assert.True(Harness.RunUntil(() => lives.text == "2", 180), lives.text);
                Assert.Equal(2, gameState.mewGameInfo.info.remainingLives);
            } finally {
                // The sequence with lives left resets the game and revives the heroes, as a plain game over does.
                Harness.RunUntil(() => !p1.isKilled && !p2.isKilled && !gameState.gameOver.value, 1200);
                foreach (GameEntity hero in new[] { p1, p2 }) {
                    hero.isKilled = false;
                    hero.ReplaceHealth(Utils.GetMaxHealth(hero));
                }
                gameState.ReplaceGameOver(false);
                gameState.isMewGame = mew;
                gameState.ReplaceMewGameFlags(flags);
                gameState.ReplaceMewGameInfo(info);
                input.CreateInputStateCommand(InputStateCommand.Set, inputState);
                Harness.Frames(2);
            }
        }

        /// <summary>Interacting at a checkpoint stores it, saves, and the cat nap heals both heroes.</summary>
        [Fact]
        public void CheckpointInteractionSavesAndCatNapHeals()
        {
            var (p1, p2) = CombatWorld.SpawnHeroes();
            var gameState = Contexts.sharedInstance.gameState;
            CheckpointTrigger checkpoint = CombatWorld.Checkpoint(p1.position.value);
            try {
                Contexts.sharedInstance.combat.CreateDamage(p1, 10, DamageType.Neutral, ElementalType.Physical);
                Harness.Frames(3);
                Assert.True(p1.health.value < Utils.GetMaxHealth(p1));
                p1.ReplaceInteractCommand(Time.time + 0.25f);
                Assert.True(Harness.RunUntil(() => p1.health.value == Utils.GetMaxHealth(p1), 600), "not healed");
                Assert.Equal(checkpoint.p1SpawnPoint.position, gameState.checkpoint.p1position);
            } finally {
                Object.Destroy(checkpoint.gameObject);
                Harness.Frames(2);
            }
        }

        /// <summary>
        /// The start's monster tree brings a monster that senses the hero into attack range, and it
        /// attacks each time its can-attack check passes, so the hero is hurt once per attack interval. In a two-player game, so that no companion fights the monster.
        /// </summary>
        [Fact]
        public void MonsterTreeHurtsAHeroInRangeOncePerAttackInterval()
        {
            CombatWorld.SpawnHeroes();
            GameEntity hero = Hero;
            GameEntity monster = null;
            var gameState = Contexts.sharedInstance.gameState;
            GameMode mode = gameState.gameMode.value;
            try {
                gameState.ReplaceGameMode(GameMode.TwoPlayer);
                hero.ReplaceHealth(Utils.GetMaxHealth(hero));
                monster = CombatWorld.SpawnMonster(hero.position.value + new Vector3(0f, 2f), CombatWorld.Biter);
                // It is not hurt, so nothing that fights it ends it before its hits are counted.
                monster.ReplaceUnitFlags(Utils.SetUnitFlag(monster.unitFlags.value, UnitFlags.CannotTakeDamage));
                Assert.True(Harness.RunUntil(() => hero.health.value < Utils.GetMaxHealth(hero), 120), "no hit");
                int hits = 1, health = hero.health.value;
                for (float end = Time.time + 2.5f * CombatWorld.Biter.attackInterval; Time.time < end; health = hero.health.value) {
                    Harness.Frames(1);
                    if (hero.health.value < health) hits++;
                }
                Assert.Equal(3, hits);
            } finally {
                if (monster != null) monster.ReplaceDespawnCommand(0f);
                gameState.ReplaceGameMode(mode);
                hero.ReplaceHealth(Utils.GetMaxHealth(hero));
                Harness.Frames(2);
            }
        }

        /// <summary>
        /// In combat, the companion tree picks the nearest of the monsters in its sensor (a task
        /// reading another task of its own copy of the tree) and attacks it, in bursts of the config's
        /// size, once the human has hit it.
        /// </summary>
        [Fact]
        public void CompanionTreeAttacksTheNearestMonsterInItsSensor()
        {
            var (p1, p2) = CombatWorld.SpawnHeroes();
            GameEntity companion = p1.isAIPlayer ? p1 : p2, human = p1.isAIPlayer ? p2 : p1;
            GameConfigData config = Contexts.sharedInstance.config.gameConfig.value;
            GameEntity near = null, far = null;
            try {
                Assert.True(Harness.RunUntil(() => !companion.isInCombatMode, 600), "the companion stayed in combat");
                // A shooter keeps to its range of the human, in the companion's sensor.
                far = CombatWorld.SpawnMonster(companion.position.value + new Vector3(0f, 2.8f), CombatWorld.Shooter);
                // Beside both heroes, and of a level whose health outlasts the bursts.
                Vector3 at = (companion.position.value + human.position.value) / 2f + new Vector3(0f, 0.8f);
                near = Contexts.sharedInstance.game.CreateMonster(CombatWorld.Slime, 40, at, Vector2.left, 0f);
                Harness.Frames(2);
                int health = near.health.value;
                // Out of combat the companion leaves the monsters in its sensor alone.
                Harness.Frames(30);
                Assert.Equal(health, near.health.value);

                human.ReplaceAttackCommand((near.position.value - human.position.value).normalized, Time.time);
                Assert.True(Harness.RunUntil(() => near.health.value < health, 60), "the human's attack missed");
                health = near.health.value;
                // Each attack spends one of the burst; a spent burst is refilled after a delay. The
                // first burst is the one attack that a companion out of combat holds.
                var bursts = new System.Collections.Generic.List<int>();
                int left = companion.companionAIState.attacksLeft, attacks = 0;
                for (int frame = 0; frame < 600 && companion.isInCombatMode && bursts.Count < 3; frame++) {
                    Harness.Frames(1);
                    int now = companion.companionAIState.attacksLeft;
                    if (now < left) attacks += left - now;
                    else if (now > left && companion.isInCombatMode) {
                        bursts.Add(attacks);
                        attacks = 0;
                    }
                    left = now;
                }
                Assert.True(near.health.value < health, "the companion did not attack");
                Assert.True(bursts.Count > 1, $"bursts {string.Join(",", bursts)}");
                Assert.All(bursts.GetRange(1, bursts.Count - 1), n => Assert.InRange(n, config.companionAttacksMin, config.companionAttacksMax));
                Assert.Contains(far, companion.unitViewController.value.combatSensor.targets);
                Assert.Equal(near, companion.companionAIState.target);
            } finally {
                companion.companionAIState.target = null;
                foreach (GameEntity m in new[] { near, far }) if (m != null && m.isEnabled) m.ReplaceDespawnCommand(0f);
                Harness.Frames(2);
            }
        }
    }
}
