using System;
using System.Text;

/// <summary>
/// Time and string helpers: times are seconds since 1970 (local time when shown).
/// </summary>
public class AFUtils
{
    private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    public static string BuildString(string[] parts)
    {
        StringBuilder sb = new StringBuilder();
        foreach (string part in parts)
        {
            sb.Append(part);
        }
        return sb.ToString();
    }

    public static int ConvertDateTimeInt(DateTime time)
    {
        return (int)(time.ToUniversalTime() - Epoch).TotalSeconds;
    }

    public static int GetCurrentTime()
    {
        return ConvertDateTimeInt(DateTime.Now);
    }

    public static DateTime GetTime(int seconds)
    {
        return Epoch.AddSeconds(seconds).ToLocalTime();
    }

    public static int TimeStamp2Seconds(string timeStamp)
    {
        int seconds;
        int.TryParse(timeStamp, out seconds);
        return seconds;
    }

    /// <summary>The span from <paramref name="from"/> to <paramref name="now"/> as days, hours, minutes and seconds.</summary>
    public static int[] GetIntsTime(int now, int from)
    {
        int span = Math.Max(0, now - from);
        return new int[] { span / 86400, span % 86400 / 3600, span % 3600 / 60, span % 60 };
    }
}
