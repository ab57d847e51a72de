using System;

namespace LanvoDex
{
    public static class DateUtils
    {
        private static readonly DateTime mEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// Whole seconds since 1 Jan 1970 UTC.
        /// </summary>
        public static long ToEpochTime(DateTime pDate)
        {
            // A time of unspecified kind is taken as local. Fractions are cut toward zero: 59.9 s
            // gives 59.
            return (long)(pDate.ToUniversalTime() - mEpoch).TotalSeconds;
        }
    }
}
