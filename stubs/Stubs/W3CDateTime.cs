// Stand-in for the W3CDateTime date parser that gov.weather.CurrentConditions calls: W3C (ISO 8601)
// and RFC 822 date-times that carry a zone, turned into local time. Text without a zone throws.
using System;
using System.Globalization;
using System.Text.RegularExpressions;

public class W3CDateTime
{
    private static readonly string[] formats = {
        "yyyy-MM-dd'T'HH:mm:ss", "yyyy-MM-dd'T'HH:mm:ss.FFFFFFF", "yyyy-MM-dd'T'HH:mm",
        "ddd, d MMM yyyy HH:mm:ss", "ddd, d MMM yyyy HH:mm", "d MMM yyyy HH:mm:ss", "d MMM yyyy HH:mm" };

    private DateTimeOffset value;

    private W3CDateTime(DateTimeOffset value)
    {
        this.value = value;
    }

    public DateTime LocalTime
    {
        get { return value.LocalDateTime; }
    }

    public static W3CDateTime Parse(string s)
    {
        Match m = Regex.Match(s.Trim(), @"^(.*?)\s*(Z|[+-]\d\d:?\d\d|GMT|UTC?|[ECMP][SD]T)$");
        if (!m.Success)
        {
            throw new FormatException("No time zone in \"" + s + "\".");
        }
        DateTime local = DateTime.ParseExact(m.Groups[1].Value, formats, CultureInfo.InvariantCulture, DateTimeStyles.None);
        return new W3CDateTime(new DateTimeOffset(local, Offset(m.Groups[2].Value)));
    }

    private static TimeSpan Offset(string zone)
    {
        if (zone[0] == '+' || zone[0] == '-')
        {
            string digits = zone.Replace(":", "");
            TimeSpan offset = new TimeSpan(int.Parse(digits.Substring(1, 2)), int.Parse(digits.Substring(3, 2)), 0);
            return zone[0] == '-' ? offset.Negate() : offset;
        }
        // US zone names of RFC 822: E, C, M and P are 5 to 8 hours behind, an hour less in daylight time.
        int index = "ECMP".IndexOf(zone[0]);
        if (zone.Length == 3 && zone[2] == 'T' && index >= 0)
        {
            return TimeSpan.FromHours(-5 - index + (zone[1] == 'D' ? 1 : 0));
        }
        return TimeSpan.Zero;
    }
}
