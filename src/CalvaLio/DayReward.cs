namespace CalvaLio
{
    /// <summary>
    /// One day of the daily reward calendar: an amount of meat or gems, or (HORSE) the wolf whose
    /// character data id Value is.
    /// </summary>
    public class DayReward
    {
        public DayReward(int dayNum, DayRewardType type, int value)
        {
            DayNum = dayNum;
            Type = type;
            Value = value;
        }

        public int DayNum { get; private set; }
        public DayRewardType Type { get; private set; }
        public int Value { get; private set; }
    }
}
