/// <summary>
/// Player id of the first player.
/// </summary>
public enum PlayerID {
    Player1 = RewiredConsts.Player.Player1,
}

// PlayerId shares this file: a file name differing only in case would be dropped by the build.

/// <summary>
/// Rewired player id of the second player.
/// </summary>
public enum PlayerId {
    TheCurator = RewiredConsts.Player.TheCurator,
}
