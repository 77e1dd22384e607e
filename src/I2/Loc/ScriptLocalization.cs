/*
 * Exposes localized text as typed static properties, grouped by nested classes that match the
 * first segment of each term key (Asset, Mew, Script). Every getter passes a fixed "Category/Key"
 * literal to the I2 Localization LocalizationManager.GetTranslation on each read. The result
 * therefore follows whatever language the manager has active at that moment, and nothing is cached
 * here. The classes hold no state of their own, and this code needs no setup call; callers simply
 * read a property wherever a string is needed. Adding a term means adding one more getter, with
 * its exact key, to the nested class whose name matches the key's prefix.
 */
namespace I2.Loc
{
	/// <summary>
	/// Callers use names the compiler checks instead of typing raw key strings. A typo in a
	/// property name fails the build, while a typo in a quoted key only shows up at run time, when
	/// the lookup does not find the term.
	/// </summary>
	public static class ScriptLocalization
	{
		/// <summary>
		/// Terms under the Asset category. Their keys contain hyphens and spaces, which are not
		/// legal in identifiers, so the property names replace both with underscores.
		/// </summary>
		public static class Asset
		{
			/// <summary>
			/// Worked example of the naming rule: the key "Asset/ChelaOne-Regular SDF" drops its
			/// "Asset/" prefix and turns each "-" and " " into "_", giving ChelaOne_Regular_SDF.
			/// Renaming the property does not affect the lookup, but the quoted key must match the
			/// term exactly as it is stored in the localization source.
			/// </summary>
			public static string ChelaOne_Regular_SDF			{ get{return LocalizationManager.GetTranslation ("Asset/ChelaOne-Regular SDF");} }
			public static string Constantine_SDF			{ get{return LocalizationManager.GetTranslation ("Asset/Constantine SDF");} }
			/// <summary>
			/// Like its neighbours, this getter yields only text; no asset is loaded or referenced
			/// by this class.
			/// </summary>
			public static string GermaniaOne_Regular_SDF			{ get{return LocalizationManager.GetTranslation ("Asset/GermaniaOne-Regular SDF");} }
		}
		/// <summary>
		/// Terms under the Mew category, looked up with the "Mew/" prefix. The class name and the
		/// prefix are kept in step by hand, because nothing in the code ties one to the other.
		/// </summary>
		public static class Mew
		{
			/// <summary>
			/// The key is a literal, so no string is built at run time. The cost of a read is the
			/// lookup itself, and it is repeated on every access, so a caller in a tight loop may
			/// want to read once and reuse the value.
			/// </summary>
			public static string START_INSTRUCTION			{ get{return LocalizationManager.GetTranslation ("Mew/START_INSTRUCTION");} }
			public static string REWARDS_NOMODSELECTED			{ get{return LocalizationManager.GetTranslation ("Mew/REWARDS_NOMODSELECTED");} }
			public static string REWARDS_NAME			{ get{return LocalizationManager.GetTranslation ("Mew/REWARDS_NAME");} }
			public static string REWARDS_INSTRUCTION			{ get{return LocalizationManager.GetTranslation ("Mew/REWARDS_INSTRUCTION");} }
			/// <summary>
			/// Modifier entries come in NAME/DESC pairs that share one stem, for example
			/// MOD_NINELIVES_NAME and MOD_NINELIVES_DESC. Each half is its own term, so a
			/// successful lookup of one says nothing about whether the other exists.
			/// </summary>
			public static string MOD_RUFFERENEMIES_NAME			{ get{return LocalizationManager.GetTranslation ("Mew/MOD_RUFFERENEMIES_NAME");} }
			public static string MOD_RUFFERENEMIES_DESC			{ get{return LocalizationManager.GetTranslation ("Mew/MOD_RUFFERENEMIES_DESC");} }
			public static string MOD_PURREMAGIC_NAME			{ get{return LocalizationManager.GetTranslation ("Mew/MOD_PURREMAGIC_NAME");} }
			public static string MOD_PURREMAGIC_DESC			{ get{return LocalizationManager.GetTranslation ("Mew/MOD_PURREMAGIC_DESC");} }
			public static string MOD_NOUPGRADES_NAME			{ get{return LocalizationManager.GetTranslation ("Mew/MOD_NOUPGRADES_NAME");} }
			public static string MOD_NOUPGRADES_DESC			{ get{return LocalizationManager.GetTranslation ("Mew/MOD_NOUPGRADES_DESC");} }
			public static string MOD_NINELIVES_NAME			{ get{return LocalizationManager.GetTranslation ("Mew/MOD_NINELIVES_NAME");} }
			public static string MOD_NINELIVES_DESC			{ get{return LocalizationManager.GetTranslation ("Mew/MOD_NINELIVES_DESC");} }
			public static string MOD_NAKEDPAWS_NAME			{ get{return LocalizationManager.GetTranslation ("Mew/MOD_NAKEDPAWS_NAME");} }
			public static string MOD_NAKEDPAWS_DESC			{ get{return LocalizationManager.GetTranslation ("Mew/MOD_NAKEDPAWS_DESC");} }
			public static string MOD_FUREVERALONE_NAME			{ get{return LocalizationManager.GetTranslation ("Mew/MOD_FUREVERALONE_NAME");} }
			public static string MOD_FUREVERALONE_DESC			{ get{return LocalizationManager.GetTranslation ("Mew/MOD_FUREVERALONE_DESC");} }
			public static string MOD_FASTFURWARDS_NAME			{ get{return LocalizationManager.GetTranslation ("Mew/MOD_FASTFURWARDS_NAME");} }
			public static string MOD_FASTFURWARDS_DESC			{ get{return LocalizationManager.GetTranslation ("Mew/MOD_FASTFURWARDS_DESC");} }
			/// <summary>
			/// GAMEMODE_NAME and GAMEMODE_NAME_PLUS further down are two distinct terms. The suffix
			/// is part of the key, not a variant chosen at run time.
			/// </summary>
			public static string GAMEMODE_NAME			{ get{return LocalizationManager.GetTranslation ("Mew/GAMEMODE_NAME");} }
			public static string COMPLETION_INSTRUCTION			{ get{return LocalizationManager.GetTranslation ("Mew/COMPLETION_INSTRUCTION");} }
			public static string MOD_TITLE			{ get{return LocalizationManager.GetTranslation ("Mew/MOD_TITLE");} }
			/// <summary>
			/// This confirmation lives in the Mew category, while CONFIRMATION_AREYOUSURE sits
			/// under Script. The two resolve independently because the category prefix is part of
			/// each key.
			/// </summary>
			public static string CONFIRMATION_AREYOUSURE_DELETE			{ get{return LocalizationManager.GetTranslation ("Mew/CONFIRMATION_AREYOUSURE_DELETE");} }
			public static string REWARDS_DESCRIPTION			{ get{return LocalizationManager.GetTranslation ("Mew/REWARDS_DESCRIPTION");} }
			/// <summary>
			/// The GAMEPLAYMODE_ entries split a confirmation, two mode names with their
			/// descriptions, and a warning across separate keys. Showing them together is left to
			/// the caller.
			/// </summary>
			public static string GAMEPLAYMODE_CONFIRMATION			{ get{return LocalizationManager.GetTranslation ("Mew/GAMEPLAYMODE_CONFIRMATION");} }
			public static string GAMEPLAYMODE_NORMAL			{ get{return LocalizationManager.GetTranslation ("Mew/GAMEPLAYMODE_NORMAL");} }
			public static string GAMEPLAYMODE_NORMAL_DESC			{ get{return LocalizationManager.GetTranslation ("Mew/GAMEPLAYMODE_NORMAL_DESC");} }
			public static string GAMEPLAYMODE_STORY			{ get{return LocalizationManager.GetTranslation ("Mew/GAMEPLAYMODE_STORY");} }
			public static string GAMEPLAYMODE_STORY_DESC			{ get{return LocalizationManager.GetTranslation ("Mew/GAMEPLAYMODE_STORY_DESC");} }
			public static string GAMEMODE_NAME_PLUS			{ get{return LocalizationManager.GetTranslation ("Mew/GAMEMODE_NAME_PLUS");} }
			/// <summary>
			/// The LEVELONE pair lists DESC before NAME, unlike the pairs above; the order of
			/// declaration has no effect on lookup.
			/// </summary>
			public static string MOD_LEVELONE_DESC			{ get{return LocalizationManager.GetTranslation ("Mew/MOD_LEVELONE_DESC");} }
			public static string MOD_LEVELONE_NAME			{ get{return LocalizationManager.GetTranslation ("Mew/MOD_LEVELONE_NAME");} }
			/// <summary>
			/// IMPOSSIBLE has no MOD_ or GAMEPLAYMODE_ stem, so it belongs to no pair and stands as
			/// a single term.
			/// </summary>
			public static string IMPOSSIBLE			{ get{return LocalizationManager.GetTranslation ("Mew/IMPOSSIBLE");} }
			public static string GAMEPLAYMODE_WARNING			{ get{return LocalizationManager.GetTranslation ("Mew/GAMEPLAYMODE_WARNING");} }
		}
		/// <summary>
		/// Terms under the Script category, the largest group. Every key is "Script/" followed by
		/// the property name, except where the key uses hyphens.
		/// </summary>
		public static class Script
		{
			public static string ABANDON_QUEST_CONFIRMATION			{ get{return LocalizationManager.GetTranslation ("Script/ABANDON_QUEST_CONFIRMATION");} }
			public static string ACCEPT_QUEST_CONFIRMATION			{ get{return LocalizationManager.GetTranslation ("Script/ACCEPT_QUEST_CONFIRMATION");} }
			public static string ANCIENTTABLET_AWAKEINNERPOWER			{ get{return LocalizationManager.GetTranslation ("Script/ANCIENTTABLET_AWAKEINNERPOWER");} }
			/// <summary>
			/// The getter returns the stored text as is, and any placeholders in a _FORMAT term
			/// stay unfilled here. A caller that shows a value must insert it after the read.
			/// </summary>
			public static string ANCIENTTABLET_GIVESPELL_FORMAT			{ get{return LocalizationManager.GetTranslation ("Script/ANCIENTTABLET_GIVESPELL_FORMAT");} }
			public static string ANCIENTTABLET_MAXMANAINCREASED			{ get{return LocalizationManager.GetTranslation ("Script/ANCIENTTABLET_MAXMANAINCREASED");} }
			/// <summary>
			/// The two BookKeeper terms are the only Script keys written with hyphens. The suffixes
			/// 00 and 01 are part of the key, so a third line of text needs a third property rather
			/// than an index.
			/// </summary>
			public static string BookKeeper_Dialog_00			{ get{return LocalizationManager.GetTranslation ("Script/BookKeeper-Dialog-00");} }
			public static string BookKeeper_Dialog_01			{ get{return LocalizationManager.GetTranslation ("Script/BookKeeper-Dialog-01");} }
			/// <summary>
			/// Generic confirmation text; the Mew class holds a separate delete-specific variant
			/// under its own prefix.
			/// </summary>
			public static string CONFIRMATION_AREYOUSURE			{ get{return LocalizationManager.GetTranslation ("Script/CONFIRMATION_AREYOUSURE");} }
			public static string DUNGEON_COMPLETE			{ get{return LocalizationManager.GetTranslation ("Script/DUNGEON_COMPLETE");} }
			public static string GAMEMODE_COOP			{ get{return LocalizationManager.GetTranslation ("Script/GAMEMODE_COOP");} }
			public static string GAMEMODE_SOLO			{ get{return LocalizationManager.GetTranslation ("Script/GAMEMODE_SOLO");} }
			public static string GAME_OVER			{ get{return LocalizationManager.GetTranslation ("Script/GAME_OVER");} }
			public static string INVENTORY_ACTION_TO_SWAP			{ get{return LocalizationManager.GetTranslation ("Script/INVENTORY_ACTION_TO_SWAP");} }
			public static string ITEMPANEL_EQUIPIN			{ get{return LocalizationManager.GetTranslation ("Script/ITEMPANEL_EQUIPIN");} }
			/// <summary>
			/// Because each read asks the manager again, a caller that stores this string keeps the
			/// earlier language's text after a language switch until it reads the property again.
			/// </summary>
			public static string LANGUAGESELECT_TITLE			{ get{return LocalizationManager.GetTranslation ("Script/LANGUAGESELECT_TITLE");} }
			/// <summary>
			/// LEVEL, LEVEL_FORMAT, LEVEL_FORMAT_ALTERNATIVE and LEVEL_FORMAT_PASCALCASE are four
			/// separate terms. Choosing among them is up to the caller.
			/// </summary>
			public static string LEVEL			{ get{return LocalizationManager.GetTranslation ("Script/LEVEL");} }
			public static string LEVEL_FORMAT			{ get{return LocalizationManager.GetTranslation ("Script/LEVEL_FORMAT");} }
			public static string LEVEL_FORMAT_ALTERNATIVE			{ get{return LocalizationManager.GetTranslation ("Script/LEVEL_FORMAT_ALTERNATIVE");} }
			public static string LEVEL_FORMAT_PASCALCASE			{ get{return LocalizationManager.GetTranslation ("Script/LEVEL_FORMAT_PASCALCASE");} }
			public static string MAIN_QUEST			{ get{return LocalizationManager.GetTranslation ("Script/MAIN_QUEST");} }
			public static string MAX			{ get{return LocalizationManager.GetTranslation ("Script/MAX");} }
			public static string MONSTER_CHEST_INSTRUCTION			{ get{return LocalizationManager.GetTranslation ("Script/MONSTER_CHEST_INSTRUCTION");} }
			public static string NOT_ENOUGH_GOLD			{ get{return LocalizationManager.GetTranslation ("Script/NOT_ENOUGH_GOLD");} }
			public static string NO_MANA			{ get{return LocalizationManager.GetTranslation ("Script/NO_MANA");} }
			/// <summary>
			/// Most OPTIONS_ entries sit together here, but OPTIONS_INPUTTYPE,
			/// OPTIONS_BUTTONBINDINGS, OPTIONS_RUMBLE_LABEL, OPTIONS_ON, OPTIONS_OFF and
			/// OPTIONS_CONTROLLER_DEADZONE are declared further down.
			/// </summary>
			public static string OPTIONS_APPLYCHANGES			{ get{return LocalizationManager.GetTranslation ("Script/OPTIONS_APPLYCHANGES");} }
			public static string OPTIONS_BGMVOLUME			{ get{return LocalizationManager.GetTranslation ("Script/OPTIONS_BGMVOLUME");} }
			public static string OPTIONS_CHANGELANGUAGE			{ get{return LocalizationManager.GetTranslation ("Script/OPTIONS_CHANGELANGUAGE");} }
			public static string OPTIONS_CHANGEPROFILE			{ get{return LocalizationManager.GetTranslation ("Script/OPTIONS_CHANGEPROFILE");} }
			public static string OPTIONS_CONTROLLERAPPLET			{ get{return LocalizationManager.GetTranslation ("Script/OPTIONS_CONTROLLERAPPLET");} }
			public static string OPTIONS_MULTIPLAYER_LABEL			{ get{return LocalizationManager.GetTranslation ("Script/OPTIONS_MULTIPLAYER_LABEL");} }
			public static string OPTIONS_RESOLUTION			{ get{return LocalizationManager.GetTranslation ("Script/OPTIONS_RESOLUTION");} }
			public static string OPTIONS_SAVEANDCLOSE			{ get{return LocalizationManager.GetTranslation ("Script/OPTIONS_SAVEANDCLOSE");} }
			public static string OPTIONS_SFXVOLUME			{ get{return LocalizationManager.GetTranslation ("Script/OPTIONS_SFXVOLUME");} }
			public static string OPTIONS_TITLE			{ get{return LocalizationManager.GetTranslation ("Script/OPTIONS_TITLE");} }
			public static string OPTIONS_TITLESCREEN			{ get{return LocalizationManager.GetTranslation ("Script/OPTIONS_TITLESCREEN");} }
			/// <summary>
			/// The window-mode text is split into a label and two values, each under its own key,
			/// so a setting screen reads three properties.
			/// </summary>
			public static string OPTIONS_WINDOWMODE_FULLSCREEN			{ get{return LocalizationManager.GetTranslation ("Script/OPTIONS_WINDOWMODE_FULLSCREEN");} }
			public static string OPTIONS_WINDOWMODE_LABEL			{ get{return LocalizationManager.GetTranslation ("Script/OPTIONS_WINDOWMODE_LABEL");} }
			public static string OPTIONS_WINDOWMODE_WINDOWED			{ get{return LocalizationManager.GetTranslation ("Script/OPTIONS_WINDOWMODE_WINDOWED");} }
			public static string PAUSE_TITLE			{ get{return LocalizationManager.GetTranslation ("Script/PAUSE_TITLE");} }
			public static string QUEST_COMPLETE			{ get{return LocalizationManager.GetTranslation ("Script/QUEST_COMPLETE");} }
			public static string RESIST			{ get{return LocalizationManager.GetTranslation ("Script/RESIST");} }
			public static string SAVEDGAME_CHOOSEASLOT			{ get{return LocalizationManager.GetTranslation ("Script/SAVEDGAME_CHOOSEASLOT");} }
			public static string SAVEDGAME_NEWGAME			{ get{return LocalizationManager.GetTranslation ("Script/SAVEDGAME_NEWGAME");} }
			public static string SAVEDGAME_OVERWRITE_CONFIRMATION			{ get{return LocalizationManager.GetTranslation ("Script/SAVEDGAME_OVERWRITE_CONFIRMATION");} }
			/// <summary>
			/// SAVEDGAME_SAVESLOT_FORMAT here and SAVEDGAME_SLOT_FORMAT further down differ only by
			/// "SAVE". Picking the wrong property shows the other term's text without any error.
			/// </summary>
			public static string SAVEDGAME_SAVESLOT_FORMAT			{ get{return LocalizationManager.GetTranslation ("Script/SAVEDGAME_SAVESLOT_FORMAT");} }
			public static string SIDE_QUEST			{ get{return LocalizationManager.GetTranslation ("Script/SIDE_QUEST");} }
			public static string SORT			{ get{return LocalizationManager.GetTranslation ("Script/SORT");} }
			public static string TITLE_CONTINUE			{ get{return LocalizationManager.GetTranslation ("Script/TITLE_CONTINUE");} }
			public static string TITLE_COPYRIGHT			{ get{return LocalizationManager.GetTranslation ("Script/TITLE_COPYRIGHT");} }
			public static string TITLE_LOADGAME			{ get{return LocalizationManager.GetTranslation ("Script/TITLE_LOADGAME");} }
			public static string TITLE_NEWGAME			{ get{return LocalizationManager.GetTranslation ("Script/TITLE_NEWGAME");} }
			public static string TITLE_OPTIONS			{ get{return LocalizationManager.GetTranslation ("Script/TITLE_OPTIONS");} }
			/// <summary>
			/// Input-specific prompts are separate keys; TITLE_TOUCHTOSTART below is another term,
			/// and this class never selects between them.
			/// </summary>
			public static string TITLE_PRESSANYBUTTON			{ get{return LocalizationManager.GetTranslation ("Script/TITLE_PRESSANYBUTTON");} }
			public static string TITLE_UNASSIGNED			{ get{return LocalizationManager.GetTranslation ("Script/TITLE_UNASSIGNED");} }
			/// <summary>
			/// TITLE_UNASSIGNED comes before TITLE_QUIT, so even this stretch is not strictly
			/// alphabetical.
			/// </summary>
			public static string TITLE_QUIT			{ get{return LocalizationManager.GetTranslation ("Script/TITLE_QUIT");} }
			public static string TRIAL_COMPLETE			{ get{return LocalizationManager.GetTranslation ("Script/TRIAL_COMPLETE");} }
			public static string TRIAL_EXAMINE_THE_TABLET			{ get{return LocalizationManager.GetTranslation ("Script/TRIAL_EXAMINE_THE_TABLET");} }
			public static string TRIAL_FINALWAVE			{ get{return LocalizationManager.GetTranslation ("Script/TRIAL_FINALWAVE");} }
			public static string TRIAL_TEST_THY_METTLE			{ get{return LocalizationManager.GetTranslation ("Script/TRIAL_TEST_THY_METTLE");} }
			public static string TRIAL_TREASURE_IS_YOURS			{ get{return LocalizationManager.GetTranslation ("Script/TRIAL_TREASURE_IS_YOURS");} }
			/// <summary>
			/// The wave number for this term is not supplied here; it is filled in by whatever code
			/// formats the returned text.
			/// </summary>
			public static string TRIAL_WAVE_NUMBER_FORMAT			{ get{return LocalizationManager.GetTranslation ("Script/TRIAL_WAVE_NUMBER_FORMAT");} }
			public static string TWO_PLAYERS_REQUIRED_INSTRUCTION			{ get{return LocalizationManager.GetTranslation ("Script/TWO_PLAYERS_REQUIRED_INSTRUCTION");} }
			public static string UPGRADE_ARCANEUNIVERSITY			{ get{return LocalizationManager.GetTranslation ("Script/UPGRADE_ARCANEUNIVERSITY");} }
			public static string UPGRADE_HOTTODOGGO			{ get{return LocalizationManager.GetTranslation ("Script/UPGRADE_HOTTODOGGO");} }
			public static string UPGRADE_KITCAT			{ get{return LocalizationManager.GetTranslation ("Script/UPGRADE_KITCAT");} }
			/// <summary>
			/// Entries before this point are largely sorted by name, but from here on they are
			/// appended in no sorted order, so find a term by searching for its name rather than by
			/// its position.
			/// </summary>
			public static string LANGUAGESELECT_LANGUAGENAME			{ get{return LocalizationManager.GetTranslation ("Script/LANGUAGESELECT_LANGUAGENAME");} }
			public static string DIFFICULTY			{ get{return LocalizationManager.GetTranslation ("Script/DIFFICULTY");} }
			public static string GOLD_CHEST_INSTRUCTION			{ get{return LocalizationManager.GetTranslation ("Script/GOLD_CHEST_INSTRUCTION");} }
			public static string INVENTORY_TAPTOSWITCH			{ get{return LocalizationManager.GetTranslation ("Script/INVENTORY_TAPTOSWITCH");} }
			/// <summary>
			/// INTRO_SKIP_CONSOLE and INTRO_SKIP_TOUCH are separate terms for different input
			/// styles. This class does not choose between them.
			/// </summary>
			public static string INTRO_SKIP_CONSOLE			{ get{return LocalizationManager.GetTranslation ("Script/INTRO_SKIP_CONSOLE");} }
			public static string INTRO_SKIP_TOUCH			{ get{return LocalizationManager.GetTranslation ("Script/INTRO_SKIP_TOUCH");} }
			public static string BACK			{ get{return LocalizationManager.GetTranslation ("Script/BACK");} }
			public static string TITLE_TOUCHTOSTART			{ get{return LocalizationManager.GetTranslation ("Script/TITLE_TOUCHTOSTART");} }
			public static string CLOUD_WARNING			{ get{return LocalizationManager.GetTranslation ("Script/CLOUD_WARNING");} }
			/// <summary>
			/// Several of the following keys carry platform names. They are ordinary lookups like
			/// the rest, and nothing here checks the running platform before returning them.
			/// </summary>
			public static string CLOUD_GAMECENTER_LABEL			{ get{return LocalizationManager.GetTranslation ("Script/CLOUD_GAMECENTER_LABEL");} }
			public static string CONTROLLER_PREPARETWOCONTROLLERS			{ get{return LocalizationManager.GetTranslation ("Script/CONTROLLER_PREPARETWOCONTROLLERS");} }
			public static string APPLE_GAMECENTER			{ get{return LocalizationManager.GetTranslation ("Script/APPLE_GAMECENTER");} }
			/// <summary>
			/// The suffix makes this a key separate from CONTROLLER_PREPARETWOCONTROLLERS above;
			/// both terms exist side by side and are looked up independently.
			/// </summary>
			public static string CONTROLLER_PREPARETWOCONTROLLERS_APPLE			{ get{return LocalizationManager.GetTranslation ("Script/CONTROLLER_PREPARETWOCONTROLLERS_APPLE");} }
			public static string INPUTTYPE_CONTROLLER			{ get{return LocalizationManager.GetTranslation ("Script/INPUTTYPE_CONTROLLER");} }
			public static string INPUTTYPE_TOUCH			{ get{return LocalizationManager.GetTranslation ("Script/INPUTTYPE_TOUCH");} }
			public static string OPTIONS_INPUTTYPE			{ get{return LocalizationManager.GetTranslation ("Script/OPTIONS_INPUTTYPE");} }
			/// <summary>
			/// This key ends in _FORMAT while COOP_ASSIGNMENT_PC does not. Only the names differ;
			/// this class treats both the same way.
			/// </summary>
			public static string COOP_ASSIGNMENT_CONSOLE_FORMAT			{ get{return LocalizationManager.GetTranslation ("Script/COOP_ASSIGNMENT_CONSOLE_FORMAT");} }
			public static string COOP_ASSIGNMENT_PC			{ get{return LocalizationManager.GetTranslation ("Script/COOP_ASSIGNMENT_PC");} }
			public static string UNKNOWN			{ get{return LocalizationManager.GetTranslation ("Script/UNKNOWN");} }
			public static string CONTROLLER_PREPARECONTROLLER_APPLE			{ get{return LocalizationManager.GetTranslation ("Script/CONTROLLER_PREPARECONTROLLER_APPLE");} }
			public static string TITLE_SYNC			{ get{return LocalizationManager.GetTranslation ("Script/TITLE_SYNC");} }
			/// <summary>
			/// SAVEDGAME_EMPTY and SAVEDGAME_SLOT_FORMAT sit apart from the earlier SAVEDGAME_
			/// group, but they share the same "Script/" prefix and lookup path.
			/// </summary>
			public static string SAVEDGAME_EMPTY			{ get{return LocalizationManager.GetTranslation ("Script/SAVEDGAME_EMPTY");} }
			public static string SAVEDGAME_SLOT_FORMAT			{ get{return LocalizationManager.GetTranslation ("Script/SAVEDGAME_SLOT_FORMAT");} }
			public static string TITLE_SYNCING			{ get{return LocalizationManager.GetTranslation ("Script/TITLE_SYNCING");} }
			/// <summary>
			/// The five entries with this prefix are plain Script terms; the prefix is only part of
			/// the key text and gates nothing.
			/// </summary>
			public static string XBOX_PRESS_Y_TO_SIGN_IN			{ get{return LocalizationManager.GetTranslation ("Script/XBOX_PRESS_Y_TO_SIGN_IN");} }
			public static string XBOX_CHANGING_ACTIVE_USER_IN_GAME_PROCESS			{ get{return LocalizationManager.GetTranslation ("Script/XBOX_CHANGING_ACTIVE_USER_IN_GAME_PROCESS");} }
			public static string XBOX_ALL_UNSAVED_PROGRESS_WILL_BE_LOST			{ get{return LocalizationManager.GetTranslation ("Script/XBOX_ALL_UNSAVED_PROGRESS_WILL_BE_LOST");} }
			public static string XBOX_GAMEPAD_IS_DISCONNECTED			{ get{return LocalizationManager.GetTranslation ("Script/XBOX_GAMEPAD_IS_DISCONNECTED");} }
			public static string XBOX_NOT_SIGNED_IN			{ get{return LocalizationManager.GetTranslation ("Script/XBOX_NOT_SIGNED_IN");} }
			public static string OPTIONS_BUTTONBINDINGS			{ get{return LocalizationManager.GetTranslation ("Script/OPTIONS_BUTTONBINDINGS");} }
			public static string OPTIONS_RUMBLE_LABEL			{ get{return LocalizationManager.GetTranslation ("Script/OPTIONS_RUMBLE_LABEL");} }
			/// <summary>
			/// OPTIONS_ON and OPTIONS_OFF are generic toggle values, kept apart from
			/// OPTIONS_RUMBLE_LABEL's own key.
			/// </summary>
			public static string OPTIONS_ON			{ get{return LocalizationManager.GetTranslation ("Script/OPTIONS_ON");} }
			public static string OPTIONS_OFF			{ get{return LocalizationManager.GetTranslation ("Script/OPTIONS_OFF");} }
			/// <summary>
			/// FILE_ERROR_READ and FILE_ERROR_READ_NOTIFICATION, the last entry, are two keys. The
			/// longer one is not built from the shorter.
			/// </summary>
			public static string FILE_ERROR_READ			{ get{return LocalizationManager.GetTranslation ("Script/FILE_ERROR_READ");} }
			public static string FILE_ERROR_WRITE			{ get{return LocalizationManager.GetTranslation ("Script/FILE_ERROR_WRITE");} }
			/// <summary>
			/// LEVEL_PASCALCASE goes with LEVEL_FORMAT_PASCALCASE above; both are plain lookups
			/// with no casing applied in code.
			/// </summary>
			public static string LEVEL_PASCALCASE			{ get{return LocalizationManager.GetTranslation ("Script/LEVEL_PASCALCASE");} }
			public static string DEMO_UNLOCK			{ get{return LocalizationManager.GetTranslation ("Script/DEMO_UNLOCK");} }
			public static string DEMO_SAVEDATA_NOTICE			{ get{return LocalizationManager.GetTranslation ("Script/DEMO_SAVEDATA_NOTICE");} }
			public static string DEMO_BUYNOW			{ get{return LocalizationManager.GetTranslation ("Script/DEMO_BUYNOW");} }
			public static string TITLE_NEWGAMEPLUS			{ get{return LocalizationManager.GetTranslation ("Script/TITLE_NEWGAMEPLUS");} }
			public static string COMPLETE			{ get{return LocalizationManager.GetTranslation ("Script/COMPLETE");} }
			/// <summary>
			/// Another _FORMAT term; the level value it presents comes from the caller, not from
			/// this getter.
			/// </summary>
			public static string NEWGAMEPLUS_ADDLEVEL_FORMAT			{ get{return LocalizationManager.GetTranslation ("Script/NEWGAMEPLUS_ADDLEVEL_FORMAT");} }
			public static string IN_PROGRESS			{ get{return LocalizationManager.GetTranslation ("Script/IN_PROGRESS");} }
			public static string RESTART_GAME_CONFIRMATION			{ get{return LocalizationManager.GetTranslation ("Script/RESTART_GAME_CONFIRMATION");} }
			public static string COMINGSOON			{ get{return LocalizationManager.GetTranslation ("Script/COMINGSOON");} }
			public static string GAMECENTER_SIGNIN			{ get{return LocalizationManager.GetTranslation ("Script/GAMECENTER_SIGNIN");} }
			public static string NEWGAMEPLUS_SELECTCHARACTERS			{ get{return LocalizationManager.GetTranslation ("Script/NEWGAMEPLUS_SELECTCHARACTERS");} }
			/// <summary>
			/// MEWGAME is a Script term even though a Mew category exists. A property lives in the
			/// class named by its key's prefix, so this one is read as
			/// ScriptLocalization.Script.MEWGAME.
			/// </summary>
			public static string MEWGAME			{ get{return LocalizationManager.GetTranslation ("Script/MEWGAME");} }
			/// <summary>
			/// The SOCIALMEDIA_ entries are labels only; nothing in this class opens or links to
			/// any service.
			/// </summary>
			public static string SOCIALMEDIA_DISCORD			{ get{return LocalizationManager.GetTranslation ("Script/SOCIALMEDIA_DISCORD");} }
			public static string SOCIALMEDIA_FOLLOW			{ get{return LocalizationManager.GetTranslation ("Script/SOCIALMEDIA_FOLLOW");} }
			public static string SOCIALMEDIA_FACEBOOK			{ get{return LocalizationManager.GetTranslation ("Script/SOCIALMEDIA_FACEBOOK");} }
			public static string SOCIALMEDIA_TWITTER			{ get{return LocalizationManager.GetTranslation ("Script/SOCIALMEDIA_TWITTER");} }
			public static string SOCIALMEDIA_YOUTUBE			{ get{return LocalizationManager.GetTranslation ("Script/SOCIALMEDIA_YOUTUBE");} }
			/// <summary>
			/// Although it is declared apart from the other OPTIONS_ entries, its key is still
			/// "Script/" plus the property name.
			/// </summary>
			public static string OPTIONS_CONTROLLER_DEADZONE			{ get{return LocalizationManager.GetTranslation ("Script/OPTIONS_CONTROLLER_DEADZONE");} }
			public static string TVOS_SAVEDATANOTFOUND			{ get{return LocalizationManager.GetTranslation ("Script/TVOS_SAVEDATANOTFOUND");} }
			/// <summary>
			/// This is the last Script entry. A new term is added as another getter of the same
			/// shape inside the matching nested class, with the key copied exactly from the
			/// localization source.
			/// </summary>
			public static string FILE_ERROR_READ_NOTIFICATION			{ get{return LocalizationManager.GetTranslation ("Script/FILE_ERROR_READ_NOTIFICATION");} }
		}
	}
}
