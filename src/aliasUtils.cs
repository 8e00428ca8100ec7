using System;

/// <summary>
/// Small helpers shared by the energy and highscore code.
/// </summary>
public class aliasUtils {

    /// <summary>
    /// Returns whole seconds since 1970-01-01 UTC as a string. Local and unspecified times are
    /// taken as local time.
    /// </summary>
    public static string dateTimeToUnixTimestamp(DateTime aDateTime) {
        return new DateTimeOffset(aDateTime).ToUnixTimeSeconds().ToString();
    }
}
