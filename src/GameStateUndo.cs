/*
 * Keeps one global, ordered log of game-state changes. Record appends and logs a change, ApplyAll
 * replays the log oldest first, and RevertAll undoes it newest first. ResetGameStateSystem reverts
 * the log and then clears it during a reload.
 */
using System.Collections.Generic;
using CatQuest;

public static class GameStateUndo
{
  public static List<GameStateChange> Changes = new List<GameStateChange> ();

  public static void Record (GameStateChange change)
  {
    Changes.Add (change);
    UnityEngine.Debug.LogFormat ("GameStateUndo::Record\n{0}", change.ToString ());
  }

  public static void ApplyAll ()
  {
    string s = "GameStateUndo::ApplyAll\n";

    for (int i = 0; i < Changes.Count; i++)
    {
      Changes[i].Apply ();

      s += string.Format ("{0} {1}\n", i, Changes[i].ToString ());
    }

    UnityEngine.Debug.Log (s);
  }

  public static void RevertAll ()
  {
    string s = "GameStateUndo::RevertAll\n";

    // Going backwards matters when changes touch the same key. For example, after add key then
    // remove key, reverting the removal first re-adds the key, and reverting the add then clears
    // it.
    for (int i = Changes.Count - 1; i >= 0; i--)
    {
      Changes[i].Revert ();
      s += string.Format ("{0} {1}\n", i, Changes[i].ToString ());
    }
    UnityEngine.Debug.Log (s);
  }

  public static void Clear ()
  {
    Changes.Clear ();
    UnityEngine.Debug.Log ("GameStateUndo::Clear");
  }
}
