namespace CalvaLio
{
    /// <summary>
    /// A chest that fills by one for each completed quest and can be opened once full.
    /// </summary>
    public class QuestChest
    {
        private bool opened;

        public QuestChest(ChestType chestType, int totalQuests, int completedQuests)
        {
            ChestType = chestType;
            TotalQuests = totalQuests;
            CompletedQuests = completedQuests;
        }

        public ChestType ChestType { get; private set; }

        public int TotalQuests { get; private set; }

        public int CompletedQuests { get; private set; }

        /// <summary>
        /// One more quest completed; true when that fills the chest.
        /// </summary>
        public bool IncreaseProgress()
        {
            if (CompletedQuests >= TotalQuests)
            {
                return false;
            }
            CompletedQuests++;
            return CompletedQuests == TotalQuests;
        }

        public bool CanOpen()
        {
            return !opened && CompletedQuests >= TotalQuests;
        }

        public void OpenChest()
        {
            opened = true;
        }
    }
}
