/*
 * Holds localization term keys as compile-time string constants, so code names a term through an
 * identifier the compiler checks. Each nested class matches one category, and each value in it is
 * the category name, a slash, then the term name. Identifiers follow the term name, with hyphens
 * and spaces turned into underscores. Because these are const fields, the compiler copies each
 * value into the code that uses it: assemblies built against an older value keep it until rebuilt,
 * and the values can serve as switch cases or attribute arguments.
 */
namespace I2.Loc
{
    /// <summary>
    /// Static with only constants, so it is never instantiated; access goes through the nested
    /// classes, e.g. ScriptTerms.Script.BACK yields "Script/BACK".
    /// </summary>
    public static class ScriptTerms
    {
        /// <summary>
        /// Keys in the Asset category; the term names here keep hyphens and spaces that the
        /// identifiers replace.
        /// </summary>
        public static class Asset
        {
            /// <summary>
            /// ChelaOne_Regular_SDF holds "Asset/ChelaOne-Regular SDF": the first underscore stands
            /// for a hyphen and the second for a space, so the identifier alone does not show which
            /// character the value holds.
            /// </summary>
            public const string ChelaOne_Regular_SDF = "Asset/ChelaOne-Regular SDF";
            public const string Constantine_SDF = "Asset/Constantine SDF";
            public const string GermaniaOne_Regular_SDF = "Asset/GermaniaOne-Regular SDF";
        }
        /// <summary>
        /// Keys in the Mew category; each value starts with "Mew/", and the members follow no
        /// sorted order.
        /// </summary>
        public static class Mew
        {
            /// <summary>
            /// The category prefix is part of the value, so a Mew key and a Script key with the
            /// same term name are different strings.
            /// </summary>
            public const string START_INSTRUCTION = "Mew/START_INSTRUCTION";
            public const string REWARDS_NOMODSELECTED = "Mew/REWARDS_NOMODSELECTED";
            public const string REWARDS_NAME = "Mew/REWARDS_NAME";
            public const string REWARDS_INSTRUCTION = "Mew/REWARDS_INSTRUCTION";
            /// <summary>
            /// MOD_ entries come in NAME and DESC pairs sharing a middle part, such as
            /// MOD_RUFFERENEMIES_NAME and MOD_RUFFERENEMIES_DESC.
            /// </summary>
            public const string MOD_RUFFERENEMIES_NAME = "Mew/MOD_RUFFERENEMIES_NAME";
            public const string MOD_RUFFERENEMIES_DESC = "Mew/MOD_RUFFERENEMIES_DESC";
            public const string MOD_PURREMAGIC_NAME = "Mew/MOD_PURREMAGIC_NAME";
            public const string MOD_PURREMAGIC_DESC = "Mew/MOD_PURREMAGIC_DESC";
            public const string MOD_NOUPGRADES_NAME = "Mew/MOD_NOUPGRADES_NAME";
            public const string MOD_NOUPGRADES_DESC = "Mew/MOD_NOUPGRADES_DESC";
            public const string MOD_NINELIVES_NAME = "Mew/MOD_NINELIVES_NAME";
            public const string MOD_NINELIVES_DESC = "Mew/MOD_NINELIVES_DESC";
            public const string MOD_NAKEDPAWS_NAME = "Mew/MOD_NAKEDPAWS_NAME";
            public const string MOD_NAKEDPAWS_DESC = "Mew/MOD_NAKEDPAWS_DESC";
            public const string MOD_FUREVERALONE_NAME = "Mew/MOD_FUREVERALONE_NAME";
            public const string MOD_FUREVERALONE_DESC = "Mew/MOD_FUREVERALONE_DESC";
            public const string MOD_FASTFURWARDS_NAME = "Mew/MOD_FASTFURWARDS_NAME";
            public const string MOD_FASTFURWARDS_DESC = "Mew/MOD_FASTFURWARDS_DESC";
            public const string GAMEMODE_NAME = "Mew/GAMEMODE_NAME";
            public const string COMPLETION_INSTRUCTION = "Mew/COMPLETION_INSTRUCTION";
            public const string MOD_TITLE = "Mew/MOD_TITLE";
            /// <summary>
            /// A different key from Script.CONFIRMATION_AREYOUSURE: both the category and the
            /// _DELETE suffix differ.
            /// </summary>
            public const string CONFIRMATION_AREYOUSURE_DELETE = "Mew/CONFIRMATION_AREYOUSURE_DELETE";
            public const string REWARDS_DESCRIPTION = "Mew/REWARDS_DESCRIPTION";
            public const string GAMEPLAYMODE_CONFIRMATION = "Mew/GAMEPLAYMODE_CONFIRMATION";
            public const string GAMEPLAYMODE_NORMAL = "Mew/GAMEPLAYMODE_NORMAL";
            public const string GAMEPLAYMODE_NORMAL_DESC = "Mew/GAMEPLAYMODE_NORMAL_DESC";
            public const string GAMEPLAYMODE_STORY = "Mew/GAMEPLAYMODE_STORY";
            public const string GAMEPLAYMODE_STORY_DESC = "Mew/GAMEPLAYMODE_STORY_DESC";
            /// <summary>
            /// Differs from GAMEMODE_NAME only by the _PLUS suffix, and the values differ the same
            /// way: "Mew/GAMEMODE_NAME" versus "Mew/GAMEMODE_NAME_PLUS".
            /// </summary>
            public const string GAMEMODE_NAME_PLUS = "Mew/GAMEMODE_NAME_PLUS";
            /// <summary>
            /// DESC comes before NAME here, unlike the pairs above; order inside the class has no
            /// effect on any value.
            /// </summary>
            public const string MOD_LEVELONE_DESC = "Mew/MOD_LEVELONE_DESC";
            public const string MOD_LEVELONE_NAME = "Mew/MOD_LEVELONE_NAME";
            public const string IMPOSSIBLE = "Mew/IMPOSSIBLE";
            /// <summary>
            /// Last Mew key; a new one added here must still carry the "Mew/" prefix in its
            /// literal.
            /// </summary>
            public const string GAMEPLAYMODE_WARNING = "Mew/GAMEPLAYMODE_WARNING";


        }

        /// <summary>
        /// Keys in the Script category, the largest group; each value begins with "Script/" and the
        /// rest repeats the identifier, apart from the BookKeeper entries.
        /// </summary>
        public static class Script
        {
            /// <summary>
            /// From here through UPGRADE_KITCAT the identifiers run in ordinal alphabetical order,
            /// except TITLE_UNASSIGNED placed ahead of TITLE_QUIT; later additions follow no order.
            /// </summary>
            public const string ABANDON_QUEST_CONFIRMATION = "Script/ABANDON_QUEST_CONFIRMATION";
            public const string ACCEPT_QUEST_CONFIRMATION = "Script/ACCEPT_QUEST_CONFIRMATION";
            public const string ANCIENTTABLET_AWAKEINNERPOWER = "Script/ANCIENTTABLET_AWAKEINNERPOWER";
            public const string ANCIENTTABLET_GIVESPELL_FORMAT = "Script/ANCIENTTABLET_GIVESPELL_FORMAT";
            public const string ANCIENTTABLET_MAXMANAINCREASED = "Script/ANCIENTTABLET_MAXMANAINCREASED";
            /// <summary>
            /// Hyphens in the term name become underscores: BookKeeper_Dialog_00 holds
            /// "Script/BookKeeper-Dialog-00", keeping the mixed case of the term name.
            /// </summary>
            public const string BookKeeper_Dialog_00 = "Script/BookKeeper-Dialog-00";
            public const string BookKeeper_Dialog_01 = "Script/BookKeeper-Dialog-01";
            public const string CONFIRMATION_AREYOUSURE = "Script/CONFIRMATION_AREYOUSURE";
            public const string DUNGEON_COMPLETE = "Script/DUNGEON_COMPLETE";
            public const string GAMEMODE_COOP = "Script/GAMEMODE_COOP";
            public const string GAMEMODE_SOLO = "Script/GAMEMODE_SOLO";
            public const string GAME_OVER = "Script/GAME_OVER";
            public const string INVENTORY_ACTION_TO_SWAP = "Script/INVENTORY_ACTION_TO_SWAP";
            public const string ITEMPANEL_EQUIPIN = "Script/ITEMPANEL_EQUIPIN";
            public const string LANGUAGESELECT_TITLE = "Script/LANGUAGESELECT_TITLE";
            /// <summary>
            /// LEVEL, LEVEL_FORMAT, LEVEL_FORMAT_ALTERNATIVE and LEVEL_FORMAT_PASCALCASE are four
            /// separate keys, so using the wrong one still compiles.
            /// </summary>
            public const string LEVEL = "Script/LEVEL";
            public const string LEVEL_FORMAT = "Script/LEVEL_FORMAT";
            public const string LEVEL_FORMAT_ALTERNATIVE = "Script/LEVEL_FORMAT_ALTERNATIVE";
            public const string LEVEL_FORMAT_PASCALCASE = "Script/LEVEL_FORMAT_PASCALCASE";
            public const string MAIN_QUEST = "Script/MAIN_QUEST";
            public const string MAX = "Script/MAX";
            public const string MONSTER_CHEST_INSTRUCTION = "Script/MONSTER_CHEST_INSTRUCTION";
            public const string NOT_ENOUGH_GOLD = "Script/NOT_ENOUGH_GOLD";
            public const string NO_MANA = "Script/NO_MANA";
            public const string OPTIONS_APPLYCHANGES = "Script/OPTIONS_APPLYCHANGES";
            public const string OPTIONS_BGMVOLUME = "Script/OPTIONS_BGMVOLUME";
            public const string OPTIONS_CHANGELANGUAGE = "Script/OPTIONS_CHANGELANGUAGE";
            public const string OPTIONS_CHANGEPROFILE = "Script/OPTIONS_CHANGEPROFILE";
            public const string OPTIONS_CONTROLLERAPPLET = "Script/OPTIONS_CONTROLLERAPPLET";
            public const string OPTIONS_MULTIPLAYER_LABEL = "Script/OPTIONS_MULTIPLAYER_LABEL";
            public const string OPTIONS_RESOLUTION = "Script/OPTIONS_RESOLUTION";
            public const string OPTIONS_SAVEANDCLOSE = "Script/OPTIONS_SAVEANDCLOSE";
            public const string OPTIONS_SFXVOLUME = "Script/OPTIONS_SFXVOLUME";
            public const string OPTIONS_TITLE = "Script/OPTIONS_TITLE";
            public const string OPTIONS_TITLESCREEN = "Script/OPTIONS_TITLESCREEN";
            public const string OPTIONS_WINDOWMODE_FULLSCREEN = "Script/OPTIONS_WINDOWMODE_FULLSCREEN";
            public const string OPTIONS_WINDOWMODE_LABEL = "Script/OPTIONS_WINDOWMODE_LABEL";
            public const string OPTIONS_WINDOWMODE_WINDOWED = "Script/OPTIONS_WINDOWMODE_WINDOWED";
            public const string PAUSE_TITLE = "Script/PAUSE_TITLE";
            public const string QUEST_COMPLETE = "Script/QUEST_COMPLETE";
            public const string RESIST = "Script/RESIST";
            public const string SAVEDGAME_CHOOSEASLOT = "Script/SAVEDGAME_CHOOSEASLOT";
            public const string SAVEDGAME_NEWGAME = "Script/SAVEDGAME_NEWGAME";
            public const string SAVEDGAME_OVERWRITE_CONFIRMATION = "Script/SAVEDGAME_OVERWRITE_CONFIRMATION";
            /// <summary>
            /// SAVEDGAME_SAVESLOT_FORMAT and the later SAVEDGAME_SLOT_FORMAT are different keys
            /// whose names differ by one word.
            /// </summary>
            public const string SAVEDGAME_SAVESLOT_FORMAT = "Script/SAVEDGAME_SAVESLOT_FORMAT";
            public const string SIDE_QUEST = "Script/SIDE_QUEST";
            public const string SORT = "Script/SORT";
            public const string TITLE_CONTINUE = "Script/TITLE_CONTINUE";
            public const string TITLE_COPYRIGHT = "Script/TITLE_COPYRIGHT";
            public const string TITLE_LOADGAME = "Script/TITLE_LOADGAME";
            public const string TITLE_NEWGAME = "Script/TITLE_NEWGAME";
            public const string TITLE_OPTIONS = "Script/TITLE_OPTIONS";
            public const string TITLE_PRESSANYBUTTON = "Script/TITLE_PRESSANYBUTTON";
            public const string TITLE_UNASSIGNED = "Script/TITLE_UNASSIGNED";
            public const string TITLE_QUIT = "Script/TITLE_QUIT";
            public const string TRIAL_COMPLETE = "Script/TRIAL_COMPLETE";
            public const string TRIAL_EXAMINE_THE_TABLET = "Script/TRIAL_EXAMINE_THE_TABLET";
            public const string TRIAL_FINALWAVE = "Script/TRIAL_FINALWAVE";
            public const string TRIAL_TEST_THY_METTLE = "Script/TRIAL_TEST_THY_METTLE";
            public const string TRIAL_TREASURE_IS_YOURS = "Script/TRIAL_TREASURE_IS_YOURS";
            public const string TRIAL_WAVE_NUMBER_FORMAT = "Script/TRIAL_WAVE_NUMBER_FORMAT";
            public const string TWO_PLAYERS_REQUIRED_INSTRUCTION = "Script/TWO_PLAYERS_REQUIRED_INSTRUCTION";
            public const string UPGRADE_ARCANEUNIVERSITY = "Script/UPGRADE_ARCANEUNIVERSITY";
            public const string UPGRADE_HOTTODOGGO = "Script/UPGRADE_HOTTODOGGO";
            public const string UPGRADE_KITCAT = "Script/UPGRADE_KITCAT";
            /// <summary>
            /// This and the following lines sit outside the alphabetical run above; placement
            /// changes no value.
            /// </summary>
            public const string LANGUAGESELECT_LANGUAGENAME = "Script/LANGUAGESELECT_LANGUAGENAME";
            public const string DIFFICULTY = "Script/DIFFICULTY";

            public const string GOLD_CHEST_INSTRUCTION = "Script/GOLD_CHEST_INSTRUCTION";
            public const string INVENTORY_TAPTOSWITCH = "Script/INVENTORY_TAPTOSWITCH";
            public const string INTRO_SKIP_CONSOLE = "Script/INTRO_SKIP_CONSOLE";
            public const string INTRO_SKIP_TOUCH = "Script/INTRO_SKIP_TOUCH";

            public const string BACK = "Script/BACK";
            public const string TITLE_TOUCHTOSTART = "Script/TITLE_TOUCHTOSTART";
            public const string CLOUD_WARNING = "Script/CLOUD_WARNING";
            public const string CLOUD_GAMECENTER_LABEL = "Script/CLOUD_GAMECENTER_LABEL";
            public const string CONTROLLER_PREPARETWOCONTROLLERS = "Script/CONTROLLER_PREPARETWOCONTROLLERS";
            
            /// <summary>
            /// APPLE_GAMECENTER, CLOUD_GAMECENTER_LABEL and the later GAMECENTER_SIGNIN are three
            /// distinct keys despite the shared word.
            /// </summary>
            public const string APPLE_GAMECENTER = "Script/APPLE_GAMECENTER";
            public const string CONTROLLER_PREPARETWOCONTROLLERS_APPLE = "Script/CONTROLLER_PREPARETWOCONTROLLERS_APPLE";
            public const string INPUTTYPE_CONTROLLER = "Script/INPUTTYPE_CONTROLLER";
            public const string INPUTTYPE_TOUCH = "Script/INPUTTYPE_TOUCH";
            public const string OPTIONS_INPUTTYPE = "Script/OPTIONS_INPUTTYPE";
            /// <summary>
            /// COOP_ASSIGNMENT_CONSOLE_FORMAT and COOP_ASSIGNMENT_PC are distinct keys; only the
            /// first has the _FORMAT suffix.
            /// </summary>
            public const string COOP_ASSIGNMENT_CONSOLE_FORMAT = "Script/COOP_ASSIGNMENT_CONSOLE_FORMAT";
            public const string COOP_ASSIGNMENT_PC = "Script/COOP_ASSIGNMENT_PC";
            public const string UNKNOWN = "Script/UNKNOWN";
            public const string CONTROLLER_PREPARECONTROLLER_APPLE = "Script/CONTROLLER_PREPARECONTROLLER_APPLE";

            /// <summary>
            /// TITLE_SYNC and TITLE_SYNCING are separate keys; the shared stem does not link them.
            /// </summary>
            public const string TITLE_SYNC = "Script/TITLE_SYNC";
            public const string SAVEDGAME_EMPTY = "Script/SAVEDGAME_EMPTY";
            public const string SAVEDGAME_SLOT_FORMAT = "Script/SAVEDGAME_SLOT_FORMAT";
            public const string TITLE_SYNCING = "Script/TITLE_SYNCING";
            /// <summary>
            /// XBOX_ keys share the Script/ prefix with the rest; the platform word is only part of
            /// the term name.
            /// </summary>
            public const string XBOX_PRESS_Y_TO_SIGN_IN = "Script/XBOX_PRESS_Y_TO_SIGN_IN";
            public const string XBOX_CHANGING_ACTIVE_USER_IN_GAME_PROCESS = "Script/XBOX_CHANGING_ACTIVE_USER_IN_GAME_PROCESS";
            public const string XBOX_ALL_UNSAVED_PROGRESS_WILL_BE_LOST = "Script/XBOX_ALL_UNSAVED_PROGRESS_WILL_BE_LOST";
            public const string XBOX_GAMEPAD_IS_DISCONNECTED = "Script/XBOX_GAMEPAD_IS_DISCONNECTED";
            public const string XBOX_NOT_SIGNED_IN = "Script/XBOX_NOT_SIGNED_IN";
            public const string OPTIONS_BUTTONBINDINGS = "Script/OPTIONS_BUTTONBINDINGS";
            public const string OPTIONS_RUMBLE_LABEL = "Script/OPTIONS_RUMBLE_LABEL";
            /// <summary>
            /// OPTIONS_ON and OPTIONS_OFF form a pair whose values differ only in the final word.
            /// </summary>
            public const string OPTIONS_ON = "Script/OPTIONS_ON";
            public const string OPTIONS_OFF = "Script/OPTIONS_OFF";
            public const string FILE_ERROR_READ = "Script/FILE_ERROR_READ";
            public const string FILE_ERROR_WRITE = "Script/FILE_ERROR_WRITE";
            /// <summary>
            /// LEVEL_PASCALCASE lacks the FORMAT word that LEVEL_FORMAT_PASCALCASE has; both exist,
            /// so check which one a caller needs.
            /// </summary>
            public const string LEVEL_PASCALCASE = "Script/LEVEL_PASCALCASE";
            public const string DEMO_UNLOCK = "Script/DEMO_UNLOCK";
            public const string DEMO_SAVEDATA_NOTICE = "Script/DEMO_SAVEDATA_NOTICE";
            public const string DEMO_BUYNOW = "Script/DEMO_BUYNOW";
            public const string TITLE_NEWGAMEPLUS = "Script/TITLE_NEWGAMEPLUS";
            public const string COMPLETE = "Script/COMPLETE";
            public const string NEWGAMEPLUS_ADDLEVEL_FORMAT = "Script/NEWGAMEPLUS_ADDLEVEL_FORMAT";
            public const string IN_PROGRESS = "Script/IN_PROGRESS";
            public const string RESTART_GAME_CONFIRMATION = "Script/RESTART_GAME_CONFIRMATION";
            public const string COMINGSOON = "Script/COMINGSOON";
            public const string GAMECENTER_SIGNIN = "Script/GAMECENTER_SIGNIN";
            public const string NEWGAMEPLUS_SELECTCHARACTERS = "Script/NEWGAMEPLUS_SELECTCHARACTERS";
            /// <summary>
            /// MEWGAME sits in Script, so its value is "Script/MEWGAME"; the enclosing class does
            /// not set a value, only the literal does, and nothing makes the prefix match the
            /// class.
            /// </summary>
            public const string MEWGAME = "Script/MEWGAME";
            public const string SOCIALMEDIA_DISCORD = "Script/SOCIALMEDIA_DISCORD";
            public const string SOCIALMEDIA_FOLLOW = "Script/SOCIALMEDIA_FOLLOW";
            public const string SOCIALMEDIA_FACEBOOK = "Script/SOCIALMEDIA_FACEBOOK";
            public const string SOCIALMEDIA_TWITTER = "Script/SOCIALMEDIA_TWITTER";
            public const string SOCIALMEDIA_YOUTUBE = "Script/SOCIALMEDIA_YOUTUBE";
            public const string OPTIONS_CONTROLLER_DEADZONE = "Script/OPTIONS_CONTROLLER_DEADZONE";
            public const string TVOS_SAVEDATANOTFOUND = "Script/TVOS_SAVEDATANOTFOUND";
            /// <summary>
            /// Separate from FILE_ERROR_READ above; as the last Script key, anything added after it
            /// still needs the "Script/" prefix in its literal.
            /// </summary>
            public const string FILE_ERROR_READ_NOTIFICATION = "Script/FILE_ERROR_READ_NOTIFICATION";


        }
    }
}
