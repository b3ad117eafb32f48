/*
 * Converts between DateTime and Unix time, measured from the Unix epoch in UTC as ticks, decimal
 * seconds or whole seconds.
 */
using System;

namespace InfraEstrutura.Utils
{
    public static class DateTimeHelper
    {
        readonly static long UnixEpochTicks = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).Ticks;

        public static long ToUnixTimestampLongSecs(this DateTime date) => (long)date.ToUnixTimestampSecs();
        /// <summary>
        /// Ten million ticks make a second, so 15,000,000 ticks gives 1.5, which the long version
        /// truncates to 1.
        /// </summary>
        public static decimal ToUnixTimestampSecs(this DateTime date) => (decimal)date.ToUnixTimestampTicks() / 10_000_000M;
        /// <summary>
        /// ToUniversalTime treats Unspecified values as local before the epoch is subtracted.
        /// </summary>
        public static long ToUnixTimestampTicks(this DateTime date) => date.ToUniversalTime().Ticks - UnixEpochTicks;

        public static DateTime FromUnixTimestampLongSecs(this long date)
        {
            // Adicionando DateTimeKind.Utc explicitamente
            var ticks = new DateTime((date * 10_000_000L), DateTimeKind.Utc).Ticks;
            return new DateTime(ticks + UnixEpochTicks, DateTimeKind.Utc);
        }
    }
}
