/*
 * Converts between DateTime and uint seconds since the Unix epoch, plus decimal-string forms that
 * only wrap the numeric conversions.
 */
using System;

namespace Talmenix.Uno
{
    public static class TimeUtil {

        /// <summary>
        /// 转换DateTime至时间戳(不检查时区，可能导致时间不精确)
        /// </summary>
        public static uint ToTimeStamp(DateTime dt) {
        // The epoch has Unspecified kind, which ToLocalTime treats as UTC and shifts to local
        // time. dt is then subtracted as is, whatever its Kind.
        DateTime start = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
        // The uint cast drops fractions; for example, a dt 10.7 seconds after the local epoch
        // gives 10.
        return (uint)(dt - start).TotalSeconds;
        }

        /// <summary>
        /// 从时间戳转换为DateTime
        /// </summary>
        public static DateTime FromTimeStamp(uint timeStamp) {
        DateTime utcDateTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        DateTime utcTargetTime = utcDateTime.AddSeconds(timeStamp);
        return TimeZone.CurrentTimeZone.ToLocalTime(utcTargetTime);
        }

        /// <summary>
        /// 将DateTime转换为时间戳的串
        /// </summary>
        public static string TimeStampToString(DateTime dt) {
        return ToTimeStamp(dt).ToString();
        }

        /// <summary>
        /// 将时间戳的串转换为DateTime
        /// </summary>
        public static DateTime TimeStampFromString(string timeStamp) {
        // uint.Parse throws on null, non-numeric or out-of-range text.
        uint time = uint.Parse(timeStamp);
        return FromTimeStamp(time);
        }

    }
}
