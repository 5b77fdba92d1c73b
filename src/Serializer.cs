using System;

/// <summary>
/// Turns parallel arrays of names and values into one string and back: name, separator, value,
/// separator, name, ... Names and values must not contain the separator. A null or empty string
/// reads back as empty arrays.
/// </summary>
public static class Serializer {
     /// <summary>
     /// The separator for name and score lists; different from the "}{" that WorldScoringData puts
     /// between whole lists, so a list can be a value there.
     /// </summary>
     private const string DefaultSeparator = "][";

     public static string Serialize(string[] astrNames, int[] anValues) {
          string[] astrValues = new string[anValues.Length];
          for (int nIndex = 0; nIndex < anValues.Length; nIndex++) {
               astrValues[nIndex] = anValues[nIndex].ToString();
          }
          return Serialize(DefaultSeparator, astrNames, astrValues);
     }

     public static string Serialize(string strSeparator, string[] astrNames, string[] astrValues) {
          string[] astrParts = new string[2 * Math.Min(astrNames.Length, astrValues.Length)];
          for (int nIndex = 0; nIndex < astrParts.Length / 2; nIndex++) {
               astrParts[2 * nIndex] = astrNames[nIndex];
               astrParts[2 * nIndex + 1] = astrValues[nIndex];
          }
          return string.Join(strSeparator, astrParts);
     }

     public static void Deserialize<T>(string strData, Converter<string, T> parse, out string[] astrNames, out T[] aValues) {
          string[] astrValues;
          Deserialize(strData, DefaultSeparator, out astrNames, out astrValues);
          aValues = new T[astrValues.Length];
          for (int nIndex = 0; nIndex < astrValues.Length; nIndex++) {
               aValues[nIndex] = parse(astrValues[nIndex]);
          }
     }

     /// <summary>
     /// A trailing name without a value is dropped.
     /// </summary>
     public static void Deserialize(string strData, string strSeparator, out string[] astrNames, out string[] astrValues) {
          string[] astrParts = string.IsNullOrEmpty(strData) ? new string[0] : strData.Split(new string[] { strSeparator }, StringSplitOptions.None);
          int nCount = astrParts.Length / 2;
          astrNames = new string[nCount];
          astrValues = new string[nCount];
          for (int nIndex = 0; nIndex < nCount; nIndex++) {
               astrNames[nIndex] = astrParts[2 * nIndex];
               astrValues[nIndex] = astrParts[2 * nIndex + 1];
          }
     }

     /// <summary>The obfuscated code's name for Deserialize (TM.C).</summary>
     public static void C<T>(string strData, Converter<string, T> parse, out string[] astrNames, out T[] aValues) {
          Deserialize(strData, parse, out astrNames, out aValues);
     }
}
