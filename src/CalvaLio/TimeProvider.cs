using System;

namespace CalvaLio
{
    /// <summary>
    /// The one place the game reads the clock from.
    /// </summary>
    public static class TimeProvider
    {
        public static DateTime Now()
        {
            return DateTime.Now;
        }

        public static bool TimeHasPassed(DateTime time)
        {
            return Now() >= time;
        }
    }
}
