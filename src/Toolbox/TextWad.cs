/*
 * Packs named texts into one string and unpacks them again, each text guarded by a checksum. The
 * wad is a header of version and count, then key, text and checksum for each entry, with every
 * field ended by the separator. ParseWad must be given the same separator and checksum function
 * that CreateWad used.
 */
using System;
using System.Collections.Generic;
using System.Text;

using UnityEngine;

namespace Toolbox
{
  /// <summary>
  /// Text wad provides a means to unpack a batch of associated assets formatted with 
  /// unique markers.
  /// </summary>
  public static class TextWad
  {
    #region Members
    private static readonly string DefaultSeparator = "\n####\n";
    #endregion
    #region Embedded classes
    public class CreateWadOutput
    {
      public string version;
      public string wad;
    }
    #endregion
    public delegate uint ChecksumFunc(string text);
    #region Methods
    public static CreateWadOutput CreateWad(TextAsset[] textAssets, string separator = null, ChecksumFunc checksumFunc = null)
    {
      var dic = new Dictionary<string, string> (textAssets.Length);
      foreach (var ta in textAssets)
      {
        // Texts are keyed by asset name, so two assets with the same name make Add throw.
        dic.Add(ta.name, ta.text);
      }      
      return CreateWad(dic, separator, checksumFunc);
    }
    /// <summary>
    /// Creates a wad by appending together a container filled with text.
    /// </summary>
    public static CreateWadOutput CreateWad(Dictionary<string, string> dic, string separator = null, ChecksumFunc checksumFunc = null)
    {
      if (separator == null) {
        separator = DefaultSeparator;
      }
      if (checksumFunc == null) {
        checksumFunc = DefaultChecksumFunc;
      }
      int count = dic.Count;
      DateTime dt = DateTime.Now;
      // The version is ten digits from local time: year minus 2000, month, day, hour and minute,
      // two digits each.
      string version = String.Format("{0:00}{1:00}{2:00}{3:00}{4:00}", dt.Year-2000, dt.Month, dt.Day, dt.Hour, dt.Minute);

      StringBuilder sb = new StringBuilder();
      sb.Append(version);
      sb.Append(separator);
      sb.Append(count);
      sb.Append(separator);
      foreach (var pair in dic)
      {
        string key = pair.Key;
        string txt = pair.Value;
        // A text holding the separator would split into extra fields on parse, so the whole wad is
        // refused with null.
        if (txt.IndexOf(separator) >= 0)
        {
          return null;
        }
        uint checksum = checksumFunc(txt);
        sb.Append(key);
        sb.Append(separator);
        sb.Append(txt);
        sb.Append(separator);
        sb.Append(checksum);
        sb.Append(separator);
      }
      CreateWadOutput cwo = new CreateWadOutput();
      cwo.version = version;
      cwo.wad = sb.ToString();
      return cwo;
    }
    public static Dictionary<string, string> ParseWad(string wad, string separator = null, ChecksumFunc checksumFunc = null)
    {
      if (separator == null) {
        separator = DefaultSeparator;
      }
      if (checksumFunc == null) {
        checksumFunc = DefaultChecksumFunc;
      }
      // Empty texts are kept as items, so every later item stays in place.
      string[] items = wad.Split(new string[] { separator }, StringSplitOptions.None);
      string version = items[0];
      // The count field decides how many key, text and checksum triples are read, so the empty
      // item after the final separator is never read.
      int count = int.Parse(items[1]);
      var dic = new Dictionary<string, string> (count+1);
      // Header values sit under the keys version and count, so an entry with either name makes Add
      // throw.
      dic.Add("version", version);
      dic.Add("count", count.ToString());
      // iterate over rest of the wad: separate assets are separated by keys and verified with checksum
      int index = 2;
      for (int i = 0; i < count; ++i) 
      {
        string key = items[index++];
        string text = items[index++];
        uint checksum = uint.Parse(items[index++]);
        if (checksum != checksumFunc(text)) 
        {
          // One checksum mismatch rejects the whole wad.
          return null;
        }
        dic.Add(key, text);
      }
      return dic;
    }

    private static uint DefaultChecksumFunc(string text)
    {
      uint p0 = 5;
      uint p1 = 7;
      uint p2 = 11;
      uint p3 = 13;
      return Checksum(text, p0, p1, p2, p3);
    }

    /// <summary>
    /// The checksum is length × p0 plus (c mod p1 + p2) × (i mod p2 + p1) for each character, all
    /// times p3, in wrapping uint arithmetic. With the defaults, "A" (65) gives 5 + (2 + 11) × 7 =
    /// 96, and 96 × 13 = 1248. An empty text gives 0.
    /// </summary>
    private static uint Checksum(string text, uint p0, uint p1, uint p2, uint p3)
    {
      char[] str = text.ToCharArray();
      uint length = (uint)str.Length;
      uint checksum = length * p0;
      for(uint i = 0; i < length; i++)  
      {
        uint c = str[i];
        uint n = (c%p1 + p2) * (i%p2 + p1);
        checksum += n;
      }
      checksum *= p3;
      return checksum;
    }

    #endregion
  }
}
