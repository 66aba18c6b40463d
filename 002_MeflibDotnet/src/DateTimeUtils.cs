/*
 * Converts between DateTime values and counts of microseconds since the Unix epoch.
 */
using System;

namespace MeflibDotnet
{
    public static class DateTimeUtils
    {
        public static DateTime Epoch = new DateTime(1970, 1, 1);
        public static DateTime FromUnixTimestampMicroseconds(long microseconds)
        {
            // One microsecond is 10 ticks, so 1,500,000 µs becomes 15,000,000 ticks, which is 1.5
            // s past the epoch.
            return Epoch + new TimeSpan(microseconds * 10);
        }

        public static long ToUnixTimeStampMicroseconds(DateTime time)
        {
            // Multiplies fractional milliseconds by 1000, then truncates toward zero.
            return (long)((time - Epoch).TotalMilliseconds * 1000);
        }
    }
}
