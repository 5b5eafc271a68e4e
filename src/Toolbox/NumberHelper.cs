using System.Globalization;

namespace Toolbox
{
  /// <summary>
  /// Number helper functions.
  /// </summary>
  public static class NumberHelper
  {
    /// <summary>
    /// Formats the specified number with thousands comma delimiter.
    /// </summary>
    /// <param name="number">Number.</param>
    public static string Format(int number)
    {
      // The "#,#" format gives an empty string for 0, hence the special case; for example 1234567
      // becomes "1,234,567" and -1500 becomes "-1,500".
      return number == 0 ? "0" : number.ToString("#,#", CultureInfo.InvariantCulture);
    }
  }
}
