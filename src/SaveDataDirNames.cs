/*
 * Process-wide static state: a string list, an index and string-keyed byte arrays.
 */
using System.Collections.Generic;

public static class SaveDataDirNames
{
    static List<string> dirNames = new List<string>();
    static int currentIndex = -1;
    static Dictionary<string, byte[]> saveDataBytes = new Dictionary<string, byte[]>();
}
