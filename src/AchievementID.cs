/// <summary>
/// Names nine achievements; implicit values run 0 (Kinghood) to 8 (RoyalFur), so inserting a member
/// shifts every later value.
/// </summary>
public enum AchievementID {
  Kinghood,
  DungeonMaster,
  FurriendOfThePeople,
  PawsTogether,
  ArcanePaws,
  FashionistaTails,
  TheLupusEmpire,
  CatventureBegins,
  RoyalFur
}
