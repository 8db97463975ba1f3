using System;
using com.game.module.SystemData;

namespace com.game.utils
{
    /// <summary>
    /// Time texts. A timestamp is seconds since 1970-01-01 UTC, shown in local time; a span is a
    /// count of seconds, shown with two-digit fields (hours are not cut at a day).
    /// </summary>
    public static class TimeUtil
    {
        private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        public static DateTime GetTime(long timestamp)
        {
            return Epoch.AddSeconds(timestamp).ToLocalTime();
        }

        public static DateTime GetServerDateTime()
        {
            return GetTime(ServerTime.Instance.Timestamp);
        }

        public static uint ConvertDateTimeInt(DateTime time)
        {
            return (uint)(time.ToUniversalTime() - Epoch).TotalSeconds;
        }

        public static string GetTimeHhmm(long timestamp) { return GetTime(timestamp).ToString("HH:mm"); }
        public static string GetTimeHhmmss3(long timestamp) { return GetTime(timestamp).ToString("HH:mm:ss"); }
        public static string GetTimeYyyymmdd(long timestamp) { return GetTime(timestamp).ToString("yyyy-MM-dd"); }
        public static string GetTimeYyyymmdd2(long timestamp) { return GetTime(timestamp).ToString("yyyy/MM/dd"); }
        public static string GetTimeYyyymmdd3(long timestamp) { return GetTime(timestamp).ToString("yyyy.MM.dd"); }
        public static string GetTimeYyyymmddHhmm(long timestamp) { return GetTime(timestamp).ToString("yyyy-MM-dd HH:mm"); }
        public static string GetTimeYyyymmddHhmmss(long timestamp) { return GetTime(timestamp).ToString("yyyy-MM-dd HH:mm:ss"); }
        public static string GetTimeYyyymmddHhmmss3(long timestamp) { return GetTime(timestamp).ToString("yyyy/MM/dd HH:mm:ss"); }
        public static string GetTimemmddHhmm(this uint timestamp) { return GetTime(timestamp).ToString("MM-dd HH:mm"); }

        /// <summary>3725 gives "01:02:05"; a negative span shows as 0.</summary>
        public static string GetTimeHhmmss(long seconds)
        {
            seconds = Math.Max(0, seconds);
            return string.Format("{0:00}:{1:00}:{2:00}", seconds / 3600, seconds / 60 % 60, seconds % 60);
        }

        public static string GetTimeHhmmss2(long seconds) { return GetTimeHhmmss(seconds); }
        public static string GetCountdown(long seconds) { return GetTimeHhmmss(seconds); }

        /// <summary>125 gives "02:05"; the minutes hold the whole hours too.</summary>
        public static string GetTimeMmss(long seconds)
        {
            seconds = Math.Max(0, seconds);
            return string.Format("{0:00}:{1:00}", seconds / 60, seconds % 60);
        }

        /// <summary>3725 gives "01:02".</summary>
        public static string GetTimeHhmm2(long seconds)
        {
            seconds = Math.Max(0, seconds);
            return string.Format("{0:00}:{1:00}", seconds / 3600, seconds / 60 % 60);
        }

        /// <summary>A span of a day or more leads with the days: 90061 gives 1 day and "01:01:01".</summary>
        public static string GetTimeDdHhmmss(long seconds)
        {
            long days = Math.Max(0, seconds) / 86400;
            return (days > 0 ? days + LanguageManager.GetWord("TimeUtil_100") : "") + GetTimeHhmmss(seconds - days * 86400);
        }

        /// <summary>Days and hours while a day is left, else "hh:mm:ss".</summary>
        public static string GetTimeDdHhmmss2(long seconds)
        {
            long days = Math.Max(0, seconds) / 86400;
            return days > 0 ? days + LanguageManager.GetWord("TimeUtil_100") + seconds / 3600 % 24 + LanguageManager.GetWord("TimeUtil_200") : GetTimeHhmmss(seconds);
        }

        public static string GetTimeDdHhmm(long seconds)
        {
            seconds = Math.Max(0, seconds);
            return seconds / 86400 + LanguageManager.GetWord("TimeUtil_100") + seconds / 3600 % 24 + LanguageManager.GetWord("TimeUtil_200")
                + seconds / 60 % 60 + LanguageManager.GetWord("TimeUtil_300");
        }

        /// <summary>How long ago a timestamp was, by server time, in its largest unit (days, hours, minutes).</summary>
        public static string GetElapesdTimeDesc(long timestamp)
        {
            long past = Math.Max(0, ServerTime.Instance.Timestamp - timestamp);
            if (past >= 86400) return past / 86400 + LanguageManager.GetWord("TimeUtil_400");
            if (past >= 3600) return past / 3600 + LanguageManager.GetWord("TimeUtil_500");
            return past / 60 + LanguageManager.GetWord("TimeUtil_600");
        }
    }
}
