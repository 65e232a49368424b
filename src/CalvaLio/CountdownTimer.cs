/*
 * Reports how long remains until a fixed end time on TimeProvider's clock; once HasFinished is
 * true, TimeLeft is zero rather than negative.
 */
namespace CalvaLio
{
    using System;

    public class CountdownTimer
    {
        private readonly DateTime endTime;

        public CountdownTimer(DateTime endTime)
        {
            this.endTime = endTime;
        }

        public TimeSpan TimeLeft
        {
            get { return HasFinished() ? TimeSpan.Zero : endTime - TimeProvider.Now(); }
        }

        public bool HasFinished()
        {
            return TimeProvider.TimeHasPassed(endTime);
        }
    }
}
