namespace CalvaLio
{
    using System;
    using UnityEngine;

    /// <summary>
    /// Something that lasts for a period and then is over; its end time is saved in PlayerPrefs
    /// under its key, so it carries on across restarts.
    /// </summary>
    public class TimedEvent
    {
        private readonly string key;
        private DateTime endTime;

        private TimedEvent(string key, DateTime endTime)
        {
            this.key = key;
            this.endTime = endTime;
        }

        public CountdownTimer ExpiryTimer
        {
            get { return new CountdownTimer(endTime); }
        }

        /// <summary>
        /// The event saved under the key; when none is saved (existed is false), one that starts now
        /// and lasts for the period.
        /// </summary>
        public static TimedEvent LoadTimedEvent(string key, TimeSpan period, out bool existed)
        {
            string saved = PlayerPrefs.GetString(key, string.Empty);
            existed = saved.Length > 0;
            TimedEvent timedEvent = new TimedEvent(key, existed ? new DateTime(long.Parse(saved)) : DateTime.MinValue);
            if (!existed)
            {
                timedEvent.StartAgain(period);
            }
            return timedEvent;
        }

        public bool EventIsOver()
        {
            return TimeProvider.TimeHasPassed(endTime);
        }

        public void StartAgain(TimeSpan period)
        {
            endTime = TimeProvider.Now() + period;
            PlayerPrefs.SetString(key, endTime.Ticks.ToString());
        }
    }
}
