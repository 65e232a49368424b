namespace CalvaLio
{
    /// <summary>
    /// A length of time as a count of one unit, for example 15 minutes.
    /// </summary>
    public class TimeInterval
    {
        public TimeInterval(int duration, TimeUnit unit)
        {
            Duration = duration;
            Unit = unit;
        }

        public int Duration { get; private set; }

        public TimeUnit Unit { get; private set; }

        public string UnitString()
        {
            return Unit.ToString();
        }
    }
}
