/*
 * Turns integers into short display strings with group separators, abbreviating large counts with
 * K or M and switching meters to km and seconds to min.
 */
using UnityEngine;

public static class TextFormatting
{
  private const string THOUSANDS_ADDITION = "K";
  private const string MILLIONS_ADDITION = "M";
  private const string METERS_ADDITION = " m";
  private const string KILOMETERS_ADDITION = " km";
  private const string SECONDS_ADDITION = " sec";
  private const string MINUTES_ADDITION = " min";

  public static string FormatIntValueToText(int value)
  {
    return string.Format("{0:N0}", value);
	}

  public static string FormatBigIntValueToText(int value)
  {
    // Thresholds are checked before rounding: 9,999 stays 9,999, while 999,999 becomes 1,000K and
    // 1,499,999 becomes 1M.
    if (value >= 1000000)
    {
      return string.Format("{0:N0}", Mathf.RoundToInt(value / 1000000.0f)) + MILLIONS_ADDITION;
    }
    else if (value >= 10000)
    {
      return string.Format("{0:N0}", Mathf.RoundToInt(value / 1000.0f)) + THOUSANDS_ADDITION;
    }

    return string.Format("{0:N0}", value);
  }

  public static string FormatDistanceValueToText(int value)
  {
    // Meters are divided by 1000 with integer truncation first, so 123,456 gives 123 km.
    if (value >= 100000)
    {
      return FormatBigIntValueToText(value/1000) + KILOMETERS_ADDITION;
    }

    return FormatIntValueToText(value) + METERS_ADDITION;
	}

  public static string FormatTimeValueToText(int value)
  {
    if (value >= 60)
    {
      return FormatBigIntValueToText(value / 60) + MINUTES_ADDITION;
    }
    
    return FormatIntValueToText(value) + SECONDS_ADDITION;
	}
}
