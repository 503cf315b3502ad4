// Stands in for Facebook.Unity.Utilities: the Unix-time helper that src uses for timestamps.
using System;

namespace Facebook.Unity
{
    public static class Utilities
    {
        private static readonly DateTime Epoch = new DateTime(1970, 1, 1);

        /// <summary>
        /// Whole seconds from 1970-01-01 to the given date, read as is (its Kind is not converted).
        /// </summary>
        public static long TotalSeconds(DateTime date)
        {
            return (long)(date - Epoch).TotalSeconds;
        }
    }
}
