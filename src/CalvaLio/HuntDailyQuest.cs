/*
 * A HUNT-type quest that also stores which kind of prey counts toward it.
 */
namespace CalvaLio
{
    public class HuntDailyQuest : Quest
    {
        public HuntDailyQuest(int index, PreyType prey, int reqQuantity, int progress = 0)
            : base(index, QuestType.HUNT, string.Empty, reqQuantity, progress)
        {
            AnimalToHunt = prey;
        }

        public PreyType AnimalToHunt { get; private set; }
    }
}
