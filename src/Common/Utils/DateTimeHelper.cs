/*
 * Converts between DateTime values and second counts from the Epoch property. GetDate adds seconds
 * to Epoch, TimestampSeconds turns the current local time into seconds through the Facebook SDK's
 * Utilities.TotalSeconds, and TimestampTicks returns the current local time in ticks.
 */
using Facebook.Unity;
using System;

namespace H.Common.Utils
{
    public static class DateTimeHelper
    {
        public static DateTime GetDate(long timestampSeconds)
        {
            return Epoch.AddSeconds(timestampSeconds);
        }

        public static long TimestampTicks()
        {
            // Ticks count 100-nanosecond intervals from year 1, so this value differs from
            // TimestampSeconds in both unit and origin.
            return DateTime.Now.Ticks;
        }

        public static long TimestampSeconds()
        {
            return Utilities.TotalSeconds(DateTime.Now);
        }

        private static DateTime Epoch
        {
            get
            {
                // Built with an unspecified DateTimeKind, so GetDate returns a value with no time
                // zone marker.
                return new DateTime(1970, 1, 1);
            }
        }
    }
}
