/// <summary>
/// Supplies cached Entitas matchers for the combat context, one per component, each matching
/// entities that hold that single component. Every property builds its matcher on first read with
/// AllOf over one CombatComponentsLookup index. It attaches the lookup's component names so printed
/// matchers show names rather than numbers, stores the matcher in its static field and returns that
/// same instance afterwards. The AllOf and AnyOf helpers forward to the Entitas generic Matcher so
/// systems can combine these single-component matchers, as DestroyDestroyedCombatSystem uses
/// Destroyed when requesting its group.
/// </summary>
public sealed class CombatMatcher {

    /// <summary>
    /// Static caches behind the properties below; each stays null until its property is first read
    /// and is then never reassigned, so all callers share one matcher per component.
    /// </summary>
    static Entitas.IMatcher<CombatEntity> _matcherAttack;
    static Entitas.IMatcher<CombatEntity> _matcherAttackHit;
    static Entitas.IMatcher<CombatEntity> _matcherAttackRange;
    static Entitas.IMatcher<CombatEntity> _matcherAttackTell;
    static Entitas.IMatcher<CombatEntity> _matcherCamShakeIntensity;
    static Entitas.IMatcher<CombatEntity> _matcherCleanup;
    static Entitas.IMatcher<CombatEntity> _matcherCollider;
    static Entitas.IMatcher<CombatEntity> _matcherCombatDestroyedListener;
    static Entitas.IMatcher<CombatEntity> _matcherCriticalHit;
    static Entitas.IMatcher<CombatEntity> _matcherDamage;
    static Entitas.IMatcher<CombatEntity> _matcherDamageText;
    static Entitas.IMatcher<CombatEntity> _matcherDamageType;
    static Entitas.IMatcher<CombatEntity> _matcherDashAttack;
    static Entitas.IMatcher<CombatEntity> _matcherDashAttackHit;
    static Entitas.IMatcher<CombatEntity> _matcherDestroyed;
    static Entitas.IMatcher<CombatEntity> _matcherElementalType;
    static Entitas.IMatcher<CombatEntity> _matcherHeal;
    static Entitas.IMatcher<CombatEntity> _matcherManaRegen;
    static Entitas.IMatcher<CombatEntity> _matcherPosition;
    static Entitas.IMatcher<CombatEntity> _matcherProjectileHit;
    static Entitas.IMatcher<CombatEntity> _matcherProjectileStats;
    static Entitas.IMatcher<CombatEntity> _matcherSensedBy;
    static Entitas.IMatcher<CombatEntity> _matcherSensor;
    static Entitas.IMatcher<CombatEntity> _matcherSource;
    static Entitas.IMatcher<CombatEntity> _matcherSpellAreaCommand;
    static Entitas.IMatcher<CombatEntity> _matcherSpellAreaEffect;
    static Entitas.IMatcher<CombatEntity> _matcherSpellCasterStats;
    static Entitas.IMatcher<CombatEntity> _matcherSpellCommand;
    static Entitas.IMatcher<CombatEntity> _matcherSpell;
    static Entitas.IMatcher<CombatEntity> _matcherSpellData;
    static Entitas.IMatcher<CombatEntity> _matcherSpellEffectProcessed;
    static Entitas.IMatcher<CombatEntity> _matcherSpellHit;
    static Entitas.IMatcher<CombatEntity> _matcherSpellInstantEffect;
    static Entitas.IMatcher<CombatEntity> _matcherSpellLevel;
    static Entitas.IMatcher<CombatEntity> _matcherSpellOverTimeEffect;
    static Entitas.IMatcher<CombatEntity> _matcherSpellPosition;
    static Entitas.IMatcher<CombatEntity> _matcherSpellRemoveEffect;
    static Entitas.IMatcher<CombatEntity> _matcherSpellSlot;
    static Entitas.IMatcher<CombatEntity> _matcherSpellStatModifier;
    static Entitas.IMatcher<CombatEntity> _matcherSpellStatusStack;
    static Entitas.IMatcher<CombatEntity> _matcherSpellTicks;
    static Entitas.IMatcher<CombatEntity> _matcherSpellViewController;
    static Entitas.IMatcher<CombatEntity> _matcherTarget;
    static Entitas.IMatcher<CombatEntity> _matcherTimerComplete;
    static Entitas.IMatcher<CombatEntity> _matcherTimer;
    static Entitas.IMatcher<CombatEntity> _matcherTrapTerminate;
    static Entitas.IMatcher<CombatEntity> _matcherWeaponSwingNumber;

    /// <summary>
    /// Builds an all-of matcher from raw component indices; unlike the properties, the result gets
    /// no component names here, so its printed form lists numbers.
    /// </summary>
    public static Entitas.IAllOfMatcher<CombatEntity> AllOf(params int[] indices) {
        return Entitas.Matcher<CombatEntity>.AllOf(indices);
    }

    /// <summary>
    /// Combines existing matchers, e.g. AllOf(Spell, Target) matches only entities holding both
    /// components; an entity with Spell alone is left out.
    /// </summary>
    public static Entitas.IAllOfMatcher<CombatEntity> AllOf(params Entitas.IMatcher<CombatEntity>[] matchers) {
        return Entitas.Matcher<CombatEntity>.AllOf(matchers);
    }

    /// <summary>
    /// Any-of over raw indices: an entity matches when it holds at least one listed component; no
    /// component names are attached here.
    /// </summary>
    public static Entitas.IAnyOfMatcher<CombatEntity> AnyOf(params int[] indices) {
        return Entitas.Matcher<CombatEntity>.AnyOf(indices);
    }

    /// <summary>
    /// Any-of over matchers, e.g. AnyOf(Damage, Heal) matches an entity holding Damage, Heal or
    /// both; the result can be narrowed further through its NoneOf chain.
    /// </summary>
    public static Entitas.IAnyOfMatcher<CombatEntity> AnyOf(params Entitas.IMatcher<CombatEntity>[] matchers) {
        return Entitas.Matcher<CombatEntity>.AnyOf(matchers);
    }

    /// <summary>
    /// Lazily built: the null check means the AllOf call and the name assignment run once, and
    /// later reads just return the cached field.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> Attack {
        get {
            if (_matcherAttack == null) {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.Attack);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherAttack = matcher;
            }

            return _matcherAttack;
        }
    }

    /// <summary>
    /// Matches on the AttackHit index alone, so an entity also carrying Attack or Damage still
    /// matches; extra components never exclude it.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> AttackHit {
        get {
            if (_matcherAttackHit == null) {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.AttackHit);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherAttackHit = matcher;
            }

            return _matcherAttackHit;
        }
    }

    /// <summary>
    /// The cast to the concrete Matcher type is needed because componentNames is a field of that
    /// class, not of the returned interface.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> AttackRange {
        get {
            if (_matcherAttackRange == null) {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.AttackRange);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherAttackRange = matcher;
            }

            return _matcherAttackRange;
        }
    }

    /// <summary>
    /// Assigning componentNames only affects how the matcher prints, for example in debugging
    /// output; matching itself relies on the AttackTell index.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> AttackTell {
        get {
            if (_matcherAttackTell == null) {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.AttackTell);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherAttackTell = matcher;
            }

            return _matcherAttackTell;
        }
    }

    /// <summary>
    /// Built from CombatComponentsLookup.CamShakeIntensity rather than a literal number, so the
    /// matcher always uses whatever index the lookup defines.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> CamShakeIntensity {
        get {
            if (_matcherCamShakeIntensity == null) {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.CamShakeIntensity);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherCamShakeIntensity = matcher;
            }

            return _matcherCamShakeIntensity;
        }
    }

    /// <summary>
    /// The local matcher is fully set up before being stored, so the cached field is never assigned
    /// a matcher that lacks its names.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> Cleanup {
        get {
            if (_matcherCleanup == null) {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.Cleanup);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherCleanup = matcher;
            }

            return _matcherCleanup;
        }
    }

    /// <summary>
    /// Returns one shared instance for every caller, so two systems asking for Collider groups pass
    /// the very same matcher object to the context.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> Collider {
        get {
            if (_matcherCollider == null) {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.Collider);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherCollider = matcher;
            }

            return _matcherCollider;
        }
    }

    /// <summary>
    /// Selects entities carrying the CombatDestroyedListener component; the matcher checks presence
    /// only and ignores what that component holds.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> CombatDestroyedListener {
        get {
            if (_matcherCombatDestroyedListener == null) {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.CombatDestroyedListener);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherCombatDestroyedListener = matcher;
            }

            return _matcherCombatDestroyedListener;
        }
    }

    /// <summary>
    /// An entity without CriticalHit fails this matcher even if it has Damage; use AllOf(Damage,
    /// CriticalHit) to require both.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> CriticalHit {
        get {
            if (_matcherCriticalHit == null) {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.CriticalHit);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherCriticalHit = matcher;
            }

            return _matcherCriticalHit;
        }
    }

    /// <summary>
    /// Single-index all-of matcher on Damage; passing it to AnyOf alongside Heal widens selection
    /// to entities holding either component.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> Damage {
        get {
            if (_matcherDamage == null) {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.Damage);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherDamage = matcher;
            }

            return _matcherDamage;
        }
    }

    /// <summary>
    /// Presence-only test for DamageText; after the first call, reading this property costs only a
    /// null check.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> DamageText {
        get {
            if (_matcherDamageText == null) {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.DamageText);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherDamageText = matcher;
            }

            return _matcherDamageText;
        }
    }

    /// <summary>
    /// Matches entities holding the DamageType component regardless of which value that component
    /// stores.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> DamageType {
        get {
            if (_matcherDamageType == null) {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.DamageType);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherDamageType = matcher;
            }

            return _matcherDamageType;
        }
    }

    /// <summary>
    /// DashAttack and DashAttackHit get separate matchers and caches, so an entity holding only
    /// DashAttack does not match DashAttackHit.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> DashAttack {
        get {
            if (_matcherDashAttack == null) {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.DashAttack);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherDashAttack = matcher;
            }

            return _matcherDashAttack;
        }
    }

    /// <summary>
    /// Cached in _matcherDashAttackHit; only the first read pays for building the matcher and
    /// attaching the lookup's names.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> DashAttackHit {
        get {
            if (_matcherDashAttackHit == null) {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.DashAttackHit);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherDashAttackHit = matcher;
            }

            return _matcherDashAttackHit;
        }
    }

    /// <summary>
    /// Requested by DestroyDestroyedCombatSystem for its group, so every combat entity given
    /// Destroyed is destroyed during that system's cleanup pass.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> Destroyed {
        get {
            if (_matcherDestroyed == null) {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.Destroyed);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherDestroyed = matcher;
            }

            return _matcherDestroyed;
        }
    }

    /// <summary>
    /// Presence of ElementalType is what counts; two entities with different ElementalType values
    /// both match this same matcher.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> ElementalType {
        get {
            if (_matcherElementalType == null) {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.ElementalType);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherElementalType = matcher;
            }

            return _matcherElementalType;
        }
    }

    /// <summary>
    /// Built like the rest from one lookup index; a narrower selection such as Heal without Damage
    /// needs the chained NoneOf on an AllOf result.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> Heal {
        get {
            if (_matcherHeal == null) {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.Heal);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherHeal = matcher;
            }

            return _matcherHeal;
        }
    }

    /// <summary>
    /// First read creates and stores the matcher; after that the static field is non-null, so the
    /// creation branch is skipped on every later read.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> ManaRegen {
        get {
            if (_matcherManaRegen == null) {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.ManaRegen);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherManaRegen = matcher;
            }

            return _matcherManaRegen;
        }
    }

    /// <summary>
    /// Matches every combat entity that has Position, whatever else it holds, which makes it broad;
    /// combine with other matchers to narrow it.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> Position {
        get {
            if (_matcherPosition == null) {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.Position);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherPosition = matcher;
            }

            return _matcherPosition;
        }
    }

    /// <summary>
    /// Tests only the ProjectileHit index; entities with ProjectileStats but no ProjectileHit are
    /// not matched.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> ProjectileHit {
        get {
            if (_matcherProjectileHit == null) {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.ProjectileHit);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherProjectileHit = matcher;
            }

            return _matcherProjectileHit;
        }
    }

    /// <summary>
    /// Built on demand from the ProjectileStats index; AllOf(ProjectileStats, ProjectileHit) would
    /// select only entities carrying both.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> ProjectileStats {
        get {
            if (_matcherProjectileStats == null) {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.ProjectileStats);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherProjectileStats = matcher;
            }

            return _matcherProjectileStats;
        }
    }

    /// <summary>
    /// Matches holders of SensedBy; this index differs from Sensor, so an entity with only Sensor
    /// does not match here.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> SensedBy {
        get {
            if (_matcherSensedBy == null) {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.SensedBy);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherSensedBy = matcher;
            }

            return _matcherSensedBy;
        }
    }

    /// <summary>
    /// Single-component matcher on Sensor, cached after its first construction like every other
    /// property in this class.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> Sensor {
        get {
            if (_matcherSensor == null) {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.Sensor);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherSensor = matcher;
            }

            return _matcherSensor;
        }
    }

    /// <summary>
    /// Presence-only check for Source; the matcher does not look at the data the component carries.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> Source {
        get {
            if (_matcherSource == null) {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.Source);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherSource = matcher;
            }

            return _matcherSource;
        }
    }

    /// <summary>
    /// Stored in its own static field, so reading SpellAreaEffect neither builds nor reuses this
    /// matcher.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> SpellAreaCommand {
        get {
            if (_matcherSpellAreaCommand == null) {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.SpellAreaCommand);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherSpellAreaCommand = matcher;
            }

            return _matcherSpellAreaCommand;
        }
    }

    /// <summary>
    /// Matches entities holding SpellAreaEffect; pairing it with SpellAreaCommand via AnyOf selects
    /// entities that hold either one.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> SpellAreaEffect {
        get {
            if (_matcherSpellAreaEffect == null) {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.SpellAreaEffect);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherSpellAreaEffect = matcher;
            }

            return _matcherSpellAreaEffect;
        }
    }

    /// <summary>
    /// Uses AllOf with one index, which selects the same entities AnyOf with that single index
    /// would; every property here uses AllOf.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> SpellCasterStats {
        get {
            if (_matcherSpellCasterStats == null) {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.SpellCasterStats);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherSpellCasterStats = matcher;
            }

            return _matcherSpellCasterStats;
        }
    }

    /// <summary>
    /// Matches holders of SpellCommand; printing this matcher shows the component name because
    /// componentNames is set before it is cached.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> SpellCommand {
        get {
            if (_matcherSpellCommand == null) {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.SpellCommand);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherSpellCommand = matcher;
            }

            return _matcherSpellCommand;
        }
    }

    /// <summary>
    /// Covers only the Spell index; entities with SpellData, SpellLevel or other spell components
    /// but no Spell are not matched.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> Spell {
        get {
            if (_matcherSpell == null) {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.Spell);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherSpell = matcher;
            }

            return _matcherSpell;
        }
    }

    /// <summary>
    /// Lazy getter over _matcherSpellData; the null test is the only guard, so the first caller
    /// triggers creation and later callers reuse it.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> SpellData {
        get {
            if (_matcherSpellData == null) {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.SpellData);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherSpellData = matcher;
            }

            return _matcherSpellData;
        }
    }

    /// <summary>
    /// Matches entities already holding SpellEffectProcessed; excluding them instead requires
    /// NoneOf on a combined matcher.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> SpellEffectProcessed {
        get {
            if (_matcherSpellEffectProcessed == null) {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.SpellEffectProcessed);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherSpellEffectProcessed = matcher;
            }

            return _matcherSpellEffectProcessed;
        }
    }

    /// <summary>
    /// Selects only the SpellHit index; an entity with AttackHit or ProjectileHit but not SpellHit
    /// does not match.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> SpellHit {
        get {
            if (_matcherSpellHit == null) {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.SpellHit);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherSpellHit = matcher;
            }

            return _matcherSpellHit;
        }
    }

    /// <summary>
    /// Presence test for SpellInstantEffect, independent of SpellOverTimeEffect and
    /// SpellRemoveEffect, which each have their own matcher.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> SpellInstantEffect {
        get {
            if (_matcherSpellInstantEffect == null) {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.SpellInstantEffect);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherSpellInstantEffect = matcher;
            }

            return _matcherSpellInstantEffect;
        }
    }

    /// <summary>
    /// Matches any entity with SpellLevel whatever value it stores; filtering by value is left to
    /// the caller after selection.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> SpellLevel {
        get {
            if (_matcherSpellLevel == null) {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.SpellLevel);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherSpellLevel = matcher;
            }

            return _matcherSpellLevel;
        }
    }

    /// <summary>
    /// Built once from its lookup index; AllOf(SpellOverTimeEffect, SpellTicks) narrows this to
    /// entities holding both.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> SpellOverTimeEffect {
        get {
            if (_matcherSpellOverTimeEffect == null) {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.SpellOverTimeEffect);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherSpellOverTimeEffect = matcher;
            }

            return _matcherSpellOverTimeEffect;
        }
    }

    /// <summary>
    /// Distinct from Position: an entity holding only Position fails this matcher, and one holding
    /// only SpellPosition fails Position.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> SpellPosition {
        get {
            if (_matcherSpellPosition == null) {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.SpellPosition);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherSpellPosition = matcher;
            }

            return _matcherSpellPosition;
        }
    }

    /// <summary>
    /// After first access the getter returns the stored object without reading
    /// CombatComponentsLookup again.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> SpellRemoveEffect {
        get {
            if (_matcherSpellRemoveEffect == null) {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.SpellRemoveEffect);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherSpellRemoveEffect = matcher;
            }

            return _matcherSpellRemoveEffect;
        }
    }

    /// <summary>
    /// Matches holders of SpellSlot; its printed form names the component because the lookup's
    /// names are attached during creation.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> SpellSlot {
        get {
            if (_matcherSpellSlot == null) {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.SpellSlot);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherSpellSlot = matcher;
            }

            return _matcherSpellSlot;
        }
    }

    /// <summary>
    /// Requires SpellStatModifier only; other spell components on the entity neither help nor
    /// hinder the match.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> SpellStatModifier {
        get {
            if (_matcherSpellStatModifier == null) {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.SpellStatModifier);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherSpellStatModifier = matcher;
            }

            return _matcherSpellStatModifier;
        }
    }

    /// <summary>
    /// Presence of SpellStatusStack is enough to match; the component's contents are not inspected
    /// by the matcher.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> SpellStatusStack {
        get {
            if (_matcherSpellStatusStack == null) {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.SpellStatusStack);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherSpellStatusStack = matcher;
            }

            return _matcherSpellStatusStack;
        }
    }

    /// <summary>
    /// One static matcher instance for SpellTicks, created lazily when code first reads this
    /// property.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> SpellTicks {
        get {
            if (_matcherSpellTicks == null) {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.SpellTicks);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherSpellTicks = matcher;
            }

            return _matcherSpellTicks;
        }
    }

    /// <summary>
    /// Matches entities carrying SpellViewController; built and named like the other properties,
    /// then cached in its static field.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> SpellViewController {
        get {
            if (_matcherSpellViewController == null) {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.SpellViewController);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherSpellViewController = matcher;
            }

            return _matcherSpellViewController;
        }
    }

    /// <summary>
    /// Selects holders of Target; AllOf(Source, Target) would restrict the selection to entities
    /// holding both.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> Target {
        get {
            if (_matcherTarget == null) {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.Target);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherTarget = matcher;
            }

            return _matcherTarget;
        }
    }

    /// <summary>
    /// Independent of Timer: an entity with Timer but without TimerComplete does not match here,
    /// and the reverse holds for Timer.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> TimerComplete {
        get {
            if (_matcherTimerComplete == null) {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.TimerComplete);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherTimerComplete = matcher;
            }

            return _matcherTimerComplete;
        }
    }

    /// <summary>
    /// Single-index matcher on Timer, returned from the cache on every read after the first.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> Timer {
        get {
            if (_matcherTimer == null) {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.Timer);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherTimer = matcher;
            }

            return _matcherTimer;
        }
    }

    /// <summary>
    /// Matches entities holding TrapTerminate; like every property here, the result is an all-of
    /// matcher over exactly one index.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> TrapTerminate {
        get {
            if (_matcherTrapTerminate == null) {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.TrapTerminate);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherTrapTerminate = matcher;
            }

            return _matcherTrapTerminate;
        }
    }

    /// <summary>
    /// Checks only that WeaponSwingNumber is present, not the number it stores; lazily built and
    /// cached like the rest.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> WeaponSwingNumber {
        get {
            if (_matcherWeaponSwingNumber == null) {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.WeaponSwingNumber);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherWeaponSwingNumber = matcher;
            }

            return _matcherWeaponSwingNumber;
        }
    }
}
