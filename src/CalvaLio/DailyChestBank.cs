/*
 * Stores the daily reward chest in ObscuredPrefs as two flags plus a chest type. SetChestAvailable
 * sets the available flag once progress completes, and SetChestOpened swaps it for the opened
 * flag. CreateDailyChest either reloads a chest that was earned but not yet opened, or rolls a new
 * type and resets both flags. LoadDailyChest rebuilds a QuestChest from the stored type and the
 * caller's quest counts.
 */
namespace CalvaLio
{
    using UnityEngine;
    using CodeStage.AntiCheat.ObscuredTypes;

    public static class DailyChestBank
    {
        // player prefs
        private const string DAILY_CHEST_AVAILABLE = "DailyChestAvailable";
        private const string DAILY_CHEST_OPENED = "DailyChestOpened";
        private const string DAILY_CHEST_TYPE = "DailyChestType";

        public static QuestChest CreateDailyChest(int completedDailyQuests, int totalDailyQuests)
        {
            // load chest info
            bool chestAvailable = ObscuredPrefs.GetBool(DAILY_CHEST_AVAILABLE, false);
            bool chestOpened = ObscuredPrefs.GetBool(DAILY_CHEST_OPENED, false);

            // if chest is in limbo, load chest
            if (chestAvailable && !chestOpened)
            {
                return LoadDailyChest(completedDailyQuests, totalDailyQuests);
            }

            // chest was given or opened
            // new chest to give later
            ChestType type = PrizeResource.Instance.GetDailyChestToGive().chestType;

            // save daily chest data to prefs
            ObscuredPrefs.SetBool(DAILY_CHEST_AVAILABLE, false);
            ObscuredPrefs.SetBool(DAILY_CHEST_OPENED, false);
            // The type is stored so that later loads rebuild the same chest.
            ObscuredPrefs.SetInt(DAILY_CHEST_TYPE, (int)type);
            
            return new QuestChest(type, totalDailyQuests, completedDailyQuests);
        }

        public static QuestChest LoadDailyChest(int completedDailyQuests, int totalDailyQuests)
        {
            bool chestOpened = ObscuredPrefs.GetBool(DAILY_CHEST_OPENED, false);
            // If no type was ever saved, the chest falls back to DAILY_NORMAL.
            int type = ObscuredPrefs.GetInt(DAILY_CHEST_TYPE, (int)ChestType.DAILY_NORMAL);

            ChestType chestType = (ChestType)type;

            QuestChest dailyChest = new QuestChest(chestType, totalDailyQuests, completedDailyQuests);

            // only load progress if chest was opened already
            if (chestOpened)
            {
                // The opened state is applied to the rebuilt object through OpenChest, the same
                // call SetChestOpened makes.
                dailyChest.OpenChest();
            }

            return dailyChest;
        }

        public static bool ChestAvailable()
        {
            return ObscuredPrefs.GetBool(DAILY_CHEST_AVAILABLE, false);
        }

        public static void SetChestAvailable()
        {
            ObscuredPrefs.SetBool(DAILY_CHEST_AVAILABLE, true);
        }

        public static void SetChestOpened(QuestChest chest)
        {
            chest.OpenChest();

            // Clearing the available flag makes CreateDailyChest's earned-but-unopened check fail
            // later, so the next chest gets a new type.
            ObscuredPrefs.SetBool(DAILY_CHEST_AVAILABLE, false);
            ObscuredPrefs.SetBool(DAILY_CHEST_OPENED, true);
        }
    }
}
