namespace CalvaLio
{
    /// <summary>
    /// A quest in one of the model's slots (Index): reqQuantity things to do, Progress of them
    /// done so far.
    /// </summary>
    public abstract class Quest
    {
        protected Quest(int index, QuestType type, string description, int reqQuantity, int progress)
        {
            Index = index;
            Type = type;
            ReqQuantity = reqQuantity;
            Progress = progress;
        }

        protected Quest(int index, DailyQuestDef questDef, int reqQuantity, int progress)
            : this(index, questDef.Type, string.Empty, reqQuantity, progress)
        {
        }

        public int Index { get; private set; }

        public QuestType Type { get; private set; }

        public int ReqQuantity { get; private set; }

        public int Progress { get; set; }
    }
}
