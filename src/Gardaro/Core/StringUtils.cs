/*
 * Ordinal, character-by-character prefix and suffix tests. When b is longer than a the test fails
 * at once, and an empty b always matches.
 */
namespace Gardaro.Core {
  public static class StringUtils {
    public static bool StartsWith(string a, string b) {
      if(a.Length < b.Length) return false;

      for(int i = 0; i < b.Length; ++i) {
        if(a[i] != b[i])
          return false;
      }

      return true;
    }

    public static bool EndsWith(string a, string b) {
      if(a.Length < b.Length) return false;

      for(int i = 0; i < b.Length; ++i) {
        // Aligns b with the tail of a: for a="abcd" and b="cd", it compares a[2] and a[3].
        if(a[a.Length - b.Length + i] != b[i])
          return false;
      }

      return true;
    }
  }
}
