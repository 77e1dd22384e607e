/// <summary>
/// Ids of the Rewired input map (actions, map categories, players). Every other action-id set
/// (GameActions, ActionId, UIInputActions, InputActions, MGInputAction) takes its numbers from
/// Action, so an id means the same action wherever it is read.
/// </summary>
public static class RewiredConsts {

    /// <summary>
    /// Ids run from 0 to 61 with no gaps or repeats. Each must equal the id the Rewired input data
    /// gives that action, since Rewired looks actions up by these numbers. Because the other action
    /// sets copy these values, renumbering one here renumbers it everywhere.
    /// </summary>
    public static class Action {
        public const int Move_Horizontal = 0;
        public const int Move_Vertical = 1;
        public const int Attack_Horizontal = 2;
        public const int Attack_Vertical = 3;
        public const int Attack = 4;
        public const int Dash = 5;
        public const int Swap = 6;
        /// <summary>
        /// Spell1 to Spell4 are consecutive (7 to 10), so Spell1 + i names slot i for i from 0 to
        /// 3. The UISpell1 group (from 26) and the ActivateSpell1 group (from 42) follow the same
        /// layout.
        /// </summary>
        public const int Spell1 = 7;
        public const int Spell2 = 8;
        public const int Spell3 = 9;
        public const int Spell4 = 10;
        public const int Wheel = 11;
        public const int ButtonInventory = 12;
        public const int ButtonMap = 13;
        public const int UISubmit = 14;
        public const int UIConfirm = 15;
        public const int UICancel = 16;
        public const int UIUp = 17;
        public const int UIDown = 18;
        public const int UILeft = 19;
        public const int UIRight = 20;
        public const int UISort = 21;
        public const int UITopLeft = 22;
        public const int UITopRight = 23;
        public const int UIBottomLeft = 24;
        public const int UIBottomRight = 25;
        public const int UISpell1 = 26;
        public const int UISpell2 = 27;
        public const int UISpell3 = 28;
        public const int UISpell4 = 29;
        public const int UISwap = 30;
        public const int UISwapCharacter = 31;
        public const int UIExit = 32;
        public const int ButtonBack = 33;
        public const int ButtonSwap = 34;
        public const int MenuBack = 35;
        public const int MenuSort = 36;
        public const int QuickMenu = 37;
        public const int SelectCat = 38;
        public const int SelectDog = 39;
        public const int SelectPlayer = 40;
        public const int ActivateA = 41;
        public const int ActivateSpell1 = 42;
        public const int ActivateSpell2 = 43;
        public const int ActivateSpell3 = 44;
        public const int ActivateSpell4 = 45;
        public const int Consignment = 46;
        public const int GlobalDirectionUp = 47;
        public const int GlobalDirectionDown = 48;
        public const int GlobalDirectionLeft = 49;
        public const int GlobalDirectionRight = 50;
        public const int GlobalDirection6 = 51;
        public const int GlobalDirection7 = 52;
        public const int GlobalDirection8 = 53;
        public const int GlobalDirection9 = 54;
        public const int ClickUIUpgrade = 55;
        public const int ClickUIExit = 56;
        public const int CenterUIInventoryCamera = 57;
        public const int Interact = 58;
        public const int Defaults = 59;
        public const int UIHorizontal = 60;
        public const int UIVertical = 61;
    }

    public static class Category {
        /// <summary>
        /// Only the UI map category is named here. Its id is 2, so ids 0 and 1 have no constant in
        /// this class.
        /// </summary>
        public const int UI = 2;
    }

    public static class Player {
        /// <summary>
        /// Rewired player ids, passed where the input library asks for a player by number.
        /// </summary>
        public const int Player1 = 0;
        public const int TheCurator = 1;
    }
}
