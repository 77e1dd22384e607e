/*
 * Stateless helpers shared across gameplay code: bit tests and set/unset for the flag enums,
 * per-element lookups of resistances, buffs and colours, damage-type classification, spell value
 * scaling, camera field-of-view fitting, and max health and defence derivation. Health and the
 * colour and camera helpers read the shared config and game state.
 */
using CatQuest;

[System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "RedundantTypeArgumentsOfMethod")]
public static class Utils {
  static string[] version;

  /// <summary>
  /// These formats use positive;negative;zero sections, so 5 formats as +5, -3 as -3 and 0 as 0.
  /// The percentage variant gives +5%.
  /// </summary>
  public static readonly string plusMinusStringFormat = "+#;-#;0";

  public static readonly string plusMinusPercentageStringFormat = "+#'%';-#'%';0'%'";

  /// <summary>
  /// The Has helpers require every bit of flags, e.g. mask A|B against A|C is false, and an empty
  /// flags value is true for any mask.
  /// </summary>
  public static bool HasUnitFlag(this UnitFlags mask, UnitFlags flags) => (mask & flags) == flags;
  public static UnitFlags SetUnitFlag(this UnitFlags mask, UnitFlags flags) => mask | flags;
  public static UnitFlags UnsetUnitFlag(this UnitFlags mask, UnitFlags flags) => mask & ~flags;

  public static bool HasSpellFlag(this SpellFlags mask, SpellFlags flags) => (mask & flags) == flags;

  public static bool HasGameStateFlag(this GameStateFlags mask, GameStateFlags flags) => (mask & flags) == flags;
  public static GameStateFlags SetGameStateFlag(this GameStateFlags mask, GameStateFlags flags) => mask | flags;
  public static GameStateFlags UnsetGameStateFlag(this GameStateFlags mask, GameStateFlags flags) => mask & ~flags;

  /// <summary>
  /// Element types not listed here fall through with a resistance of 0.
  /// </summary>
  public static int GetElementalResistance(this StatsComponent stats, ElementalType type) {
    int resistance = 0;

    switch (type) {
      case ElementalType.Arcane:
        resistance = stats.arcaneElementResistance.Value;
        break;

      case ElementalType.Physical:
        resistance = stats.physicalElementResistance.Value;
        break;

      case ElementalType.Fire:
        resistance = stats.fireElementResistance.Value;
        break;

      case ElementalType.Ice:
        resistance = stats.iceElementResistance.Value;
        break;

      case ElementalType.Lightning:
        resistance = stats.lightningElementResistance.Value;
        break;

      case ElementalType.Royal:
        resistance = stats.royalElementResistance.Value;
        break;
    }

    return resistance;
  }

  public static int GetElementalBuff(this StatsComponent stats, ElementalType type) {
    int buff = 0;

    switch (type) {
      case ElementalType.Arcane:
        buff = stats.arcaneElementBuff.Value;
        break;

      case ElementalType.Physical:
        buff = stats.physicalElementBuff.Value;
        break;

      case ElementalType.Fire:
        buff = stats.fireElementBuff.Value;
        break;

      case ElementalType.Ice:
        buff = stats.iceElementBuff.Value;
        break;

      case ElementalType.Lightning:
        buff = stats.lightningElementBuff.Value;
        break;

      case ElementalType.Royal:
        buff = stats.royalElementBuff.Value;
        break;
    }

    return buff;
  }

  /// <summary>
  /// This is a plain static method, not an extension, and it reads int fields directly; Physical
  /// maps to physicalBuff. Unlisted elements give 0.
  /// </summary>
  public static int GetElementalBuff(SpellCasterStatsComponent stats, ElementalType type) {
    int buff = 0;

    switch (type) {
      case ElementalType.Arcane:
        buff = stats.arcaneElementBuff;
        break;

      case ElementalType.Physical:
        buff = stats.physicalBuff;
        break;

      case ElementalType.Fire:
        buff = stats.fireElementBuff;
        break;

      case ElementalType.Ice:
        buff = stats.iceElementBuff;
        break;

      case ElementalType.Lightning:
        buff = stats.lightningElementBuff;
        break;

      case ElementalType.Royal:
        buff = stats.royalElementBuff;
        break;
    }

    return buff;
  }

  /// <summary>
  /// White is returned for any element without a case.
  /// </summary>
  public static UnityEngine.Color GetElementalDamageColor(ElementalType type) {
    var colors = Contexts.sharedInstance.config.gameConfig.value.colorConfigData.damageElementColors;
    var color = UnityEngine.Color.white;

    switch (type) {
      case ElementalType.Arcane:
        color = colors.arcane;
        break;

      case ElementalType.Physical:
        color = colors.physical;
        break;

      case ElementalType.Fire:
        color = colors.fire;
        break;

      case ElementalType.Ice:
        color = colors.ice;
        break;

      case ElementalType.Lightning:
        color = colors.lightning;
        break;

      case ElementalType.Royal:
        color = colors.royal;
        break;
    }

    return color;
  }

  /// <summary>
  /// Checked in order: the FurryShield flag wins even when stats exist, no stats gives None, zero
  /// resistance gives Neutral, positive gives Weak and negative gives Strong.
  /// </summary>
  public static DamageType GetDamageType(ElementalType elementalType, GameEntity target) {
    if (target.hasSpellFlags && target.spellFlags.value.HasSpellFlag(SpellFlags.FurryShield)) {
      return DamageType.Shielded;
    }

    if (!target.hasStats) {
      return DamageType.None;
    }

    int resistance = GetElementalResistance(target.stats, elementalType);

    if (resistance == 0) {
      return DamageType.Neutral;
    }

    if (resistance > 0) {
      return DamageType.Weak;
    }

    return DamageType.Strong;
  }

  public static bool HasPauseDisplayFlag(this PauseDisplayFlags mask, PauseDisplayFlags flags) =>
    (mask & flags) == flags;

  public static bool HasUnitTypeFilter(this UnitTypes mask, UnitTypes flags) => (mask & flags) == flags;

  public static bool HasPauseFlag(this PauseFlags mask, PauseFlags flags) => (mask & flags) == flags;

  /// <summary>
  /// Level 1 yields the base value, e.g. value 10, valuePerLevel 3 and level 4 give 10 + 3 * 3 =
  /// 19.
  /// </summary>
  public static int GetCurrentSpellStatValue(CatQuest.Data.InstantEffect effect, int level) {
    return effect.value + (effect.valuePerLevel * (level - 1));
  }

  public static bool HasRoyalArtsFlag(this RoyalArtsFlags mask, RoyalArtsFlags flags) => (mask & flags) == flags;

  public static RoyalArtsFlags SetRoyalArtsFlag(this RoyalArtsFlags mask, RoyalArtsFlags flags) => mask | flags;

  public static RoyalArtsFlags UnsetRoyalArtsFlag(this RoyalArtsFlags mask, RoyalArtsFlags flags) => mask & ~flags;

  public static bool HasUnitConstraint(this UnitConstraints mask, UnitConstraints flags) => (mask & flags) == flags;

  /// <summary>
  /// Keeps the horizontal view of a 16:9 screen at any aspect ratio. It reads the configured
  /// cameraPreset and sets the camera's vertical fieldOfView.
  /// </summary>
  public static void AutoFOV(CatQuest.Data.CameraPreset preset) {
    var sixteenByNineAspect = 16 / 9.0f;
    var presetFovInRad = Contexts.sharedInstance.config.cameraPreset.value.fieldOfView * UnityEngine.Mathf.Deg2Rad;

    // This holds the horizontal angle that the configured vertical FOV covers at 16:9, e.g. 60
    // degrees gives about 91.5.
    var vFov = 2 * UnityEngine.Mathf.Atan(UnityEngine.Mathf.Tan(presetFovInRad / 2) * sixteenByNineAspect);

    var currentAspect = Com.LuisPedroFonseca.ProCamera2D.ProCamera2D.Instance.GameCamera.aspect;

    // This converts the angle back to vertical for the current aspect. At 16:9 it returns the
    // configured value; at 4:3 the 91.5-degree example gives about 75.2 degrees.
    var targetFov = 2 * UnityEngine.Mathf.Atan(UnityEngine.Mathf.Tan(vFov / 2) * (1 / currentAspect));

    Com.LuisPedroFonseca.ProCamera2D.ProCamera2D.Instance.GameCamera.fieldOfView = targetFov * UnityEngine.Mathf.Rad2Deg;
  }

  public static int GetMaxHealth(this GameEntity entity) {
    var gameConfigData = Contexts.sharedInstance.config.gameConfig.value;

    var allocatedValue = entity.stats.health.Value;

    // healthBuff is a percentage, and the delta is rounded up, e.g. health 200 with buff -25 gives
    // -50.
    int healthDelta = UnityEngine.Mathf.CeilToInt(allocatedValue * entity.stats.healthBuff.Value / 100.0f);

    int maxHealth;

    // A negative delta can lower health no further than 1, e.g. buff -150 on 200 gives max(-100,
    // 1) = 1. A positive delta goes through AddEnsureMaxValue.
    if (healthDelta < 0) {
      maxHealth = UnityEngine.Mathf.Max(allocatedValue + healthDelta, 1);
    }
    else {
      maxHealth = allocatedValue.AddEnsureMaxValue(healthDelta);
    }

    // The ranged penalty and then the story-mode modifier each multiply the result and round up,
    // and the final Max keeps it at least 1.
    if (entity.hasRangedWeaponHPReduction) {
      maxHealth =
        UnityEngine.Mathf.CeilToInt(maxHealth * gameConfigData.weaponSettings.rangedWeaponHealthPenalty);
    }

    if (Contexts.sharedInstance.gameState.gameDifficulty.value == GameDifficulty.Story) {
      maxHealth = entity.isMonster
        ? UnityEngine.Mathf.CeilToInt(maxHealth * gameConfigData.storyModeSettings.monsterHealthModifier)
        : UnityEngine.Mathf.CeilToInt(maxHealth * gameConfigData.storyModeSettings.playerHealthModifier);
    }

    return UnityEngine.Mathf.Max(maxHealth, 1);
  }

  /// <summary>
  /// Unlike health, the result is not clamped, e.g. defence 40 with buff 50 gives 60, and a buff
  /// below -100 gives a negative value.
  /// </summary>
  public static int GetMaxDefence(this GameEntity entity) {
    var allocatedValue = entity.stats.defence.Value;
    int defenceDelta =
      UnityEngine.Mathf.CeilToInt(allocatedValue * (1.0f + (entity.stats.defenceBuff.Value / 100.0f)));

    return defenceDelta;
  }

  /// <summary>
  /// Both platform checks return false for every input.
  /// </summary>
  public static bool IsiOSVersionGreaterThanOrEqual(int number) {
    return false;
  }

  public static bool AreControllerSfSymbolsAvailable(Platform platform) {
    return false;
  }  
}
