/*
 * Converts a DateTime to Unix seconds, shifting it to UTC first so local and UTC inputs agree.
 */
using System;

namespace Game.Utils
{
    public static class DateTimeUtils
    {
        /// <summary>
        /// Whole seconds since 1970-01-01 UTC.
        /// </summary>
        public static long ToTimestamp(DateTime time)
        {
            // ToUniversalTime reads an Unspecified kind as local time, and ToUnixTimeSeconds drops
            // any fraction of a second.
            return new DateTimeOffset(time.ToUniversalTime()).ToUnixTimeSeconds();
        }
    }
}
