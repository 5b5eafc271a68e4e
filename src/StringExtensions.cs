using System;

/// <summary>
/// String extensions.
/// </summary>
public static class StringExtensions
{
  /// <summary>
  /// Parses the string into a value of enum type ENUM.
  /// </summary>
  /// <returns>The enum.</returns>
  /// <param name="s">String</param>
  /// <param name="ignoreCase">If set to <c>true</c> ignore case.</param>
  /// <typeparam name="ENUM">Enumeration type to search.</typeparam>
  public static ENUM ParseEnum<ENUM>(this string s, bool ignoreCase = true)
  {
    // Throws ArgumentException when there is no matching name and ArgumentNullException on null.
    return (ENUM)Enum.Parse(typeof(ENUM), s, ignoreCase);
  }
  /// <summary>
  /// Convenience method to do string comparison.
  /// </summary>
  /// <returns><c>true</c>, if same as the other string, <c>false</c> otherwise.</returns>
  /// <param name="s">String.</param>
  /// <param name="other">Other string.</param>
  public static bool IsSameAs(this string s, string other)
  {
    // Ordinal comparison with no culture; two nulls compare equal.
    return string.CompareOrdinal(s, other) == 0;
  }

}
