/*
 * Parses CSV text into one dictionary per row, keyed by the header row's field names. Lines are
 * split on any common line ending and fields on commas outside double quotes. Each field has its
 * outer quotes stripped, doubled quotes collapsed and literal \n sequences turned into newlines.
 * The field becomes an int or float when the raw text parses as one; otherwise it stays a string.
 * Read loads a TextAsset, directly or from Resources by path, and ReadText fills the caller's list
 * and returns the header.
 */
using System;
using System.Globalization;
using UnityEngine;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Gardaro.Core {
  public class CSVReader {
    /// <summary>
    /// A comma splits only when an even number of quote characters follows it, so commas inside a
    /// quoted field stay in the field.
    /// </summary>
    private static string  SPLIT_RE           = @",(?=(?:[^\""]*\""[^\""]*\"")*(?![^\""]*\""))";
    private static string  LINE_SPLIT_RE      = @"\r\n|\n\r|\n|\r";

    /// <summary>
    /// One builder is reused by every call and cleared before each field.
    /// </summary>
    private static System.Text.StringBuilder sb = new System.Text.StringBuilder(1024);

    public static List<Dictionary<string,object>> Read(string file) {
      return Read(Resources.Load(file) as TextAsset);
    }

    public static List<Dictionary<string,object>> Read(TextAsset data) {
      var list = new List<Dictionary<string,object>>();
      ReadText(data.text, ref list);

      return list;
    }

    public static string[] ReadText(string text, ref List<Dictionary<string,object>> list) {
      string[] lines = Regex.Split (text, LINE_SPLIT_RE);
      // Text with only a header line, or none, yields null and adds no rows.
      if (lines.Length <= 1) return null;

      string[] header = Regex.Split(lines[0], SPLIT_RE);
      for (var i=1; i < lines.Length; i++) {
        string[] values = Regex.Split(lines[i], SPLIT_RE);
        // Rows whose first field is empty, such as blank lines, are skipped.
        if (values.Length == 0 ||values[0] == "") continue;

        var entry = new Dictionary<string,object>();
        // Fields past the header's width are dropped, and short rows get fewer keys.
        for (var j=0; j < header.Length && j < values.Length; j++ ) {
          sb.Length = 0;
          string value = values[j];
          sb.Append(value);

          if(value.IndexOf('\"') == 0 && value.LastIndexOf('\"') == value.Length - 1) {
            sb.Remove(0, 1);
            sb.Remove(sb.Length-1, 1);
          }

          sb.Replace("\"\"", "\"");
          sb.Replace("\\n", "\n");


          object finalvalue = sb.ToString();
          int n;
          float f;
          // Parsing uses the raw field, not the unquoted text, so a quoted "5" stays a string
          // while an unquoted 5 becomes the int 5.
          if(int.TryParse(value, out n)) {
            finalvalue = n;
          } else if (float.TryParse(value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out f)) {
            finalvalue = f;
          }

          entry[header[j]] = finalvalue;
        }

        list.Add (entry);
      }

      return header;
    }
  }
}
