/*
 * Fills one day's cell in the daily prize display with a localized day caption, a coloured
 * background, and a reward icon with localized reward text. SetReward writes the day caption
 * through the DAYNUM parameter and then branches on the reward type. For meat and gems, Value is
 * read as an amount. For horses, it is read as a character id.
 */
namespace CalvaLio
{
    using System;
    using I2.Loc;
    using UnityEngine;

    public class DailyPrizePanel : MonoBehaviour
    {
        public UISprite background;
        public DynamicLocalizedUILabel rewardLabel;
        public UISprite rewardIcon;
        public Transform rewardSpawnPos;
        public DynamicLocalizedUILabel dayLabel;

        public void SetBackgroundColour(Color colour)
        {
            this.background.color = colour;
        }

        /// <summary>
        /// Shares dayLabel with SetReward, so whichever of the two runs last decides the caption.
        /// </summary>
        public void SetDayText(string dayTextTerm)
        {
            this.dayLabel.SetTextFromTerm(dayTextTerm);
        }

        public void SetReward(DayReward reward)
        {
            // The day number goes to the "RewardDay" term as DAYNUM, so DayNum 3 fills that
            // placeholder with "3".
            LocalizationParamsManager.ParamValue param = new LocalizationParamsManager.ParamValue { Name = "DAYNUM", Value = reward.DayNum.ToString() };
            this.dayLabel.SetTextFromTerm(param, "RewardDay");
            // Types other than MEAT, GEM and HORSE leave the reward label and icon as they were.
            switch (reward.Type)
            {
                case DayRewardType.MEAT:
                case DayRewardType.GEM:
                    this.SetFoodOrCurrencyReward(reward);
                    break;

                case DayRewardType.HORSE:
                    this.SetHorseReward(reward);
                    break;
            }
        }

        /// <summary>
        /// Picks the term key and sprite for the two countable rewards; meat and gem share one text
        /// path and differ only in these two strings.
        /// </summary>
        private void SetFoodOrCurrencyReward(DayReward reward)
        {
            string rewardName = "Apple";
            string sprite = "food1";
            switch (reward.Type)
            {
                case DayRewardType.MEAT:
                    rewardName = "Meat";
                    sprite = "food1";
                    break;

                case DayRewardType.GEM:
                    rewardName = "Gem";
                    sprite = "crystal";
                    break;
            }
            this.SetSpriteReward(sprite);
            this.SetRewardText(reward.Value, rewardName);
        }

        private void SetHorseReward(DayReward reward)
        {
            // Here Value is a character id that supplies both the horse's display name and, with
            // the prefix, its sprite, so Value 2 gives the sprite "horse_2".
            string name = CharacterDataContainer.GetCharacterData(reward.Value).Name;
            LocalizationParamsManager.ParamValue param = new LocalizationParamsManager.ParamValue { Name = "HORSENAME", Value = name };
            this.rewardLabel.SetTextFromTerm(param, "Unlock horseName");
            this.rewardIcon.spriteName = "horse_" + reward.Value;
            // Only the horse path sets the width, so a reused panel keeps 119 after showing a
            // horse and then a meat or gem reward.
            this.rewardIcon.width = 119;
        }

        private void SetRewardText(int rewardValue, string rewardName)
        {
            LocalizationParamsManager.ParamValue[] paramValueArray = new LocalizationParamsManager.ParamValue[2];
            paramValueArray[0].Name = "REWARDVALUE";
            paramValueArray[0].Value = rewardValue.ToString();
            paramValueArray[1].Name = "REWARDNAME";
            // The name is translated first so the "DailyReward" text gets the localized word;
            // Value 50 with "Gem" fills REWARDVALUE with "50" and REWARDNAME with the translation
            // of "Gem".
            paramValueArray[1].Value = this.rewardLabel.GetTermTranslation(rewardName);
            this.rewardLabel.SetTextFromTerm(paramValueArray, "DailyReward");
        }

        private void SetSpriteReward(string sprite)
        {
            this.rewardIcon.spriteName = sprite;
        }
    }
}
