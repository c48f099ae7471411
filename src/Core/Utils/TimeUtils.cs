/*
 * Returns the current UTC time as whole seconds since the Unix epoch, truncated to an int.
 */
using System;

namespace Assets.Code.Core.Utils
{
    internal class TimeUtils
    {
        public static int GetUnixTime()
        {
            return (int)(DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1))).TotalSeconds;
        }
    }
}
