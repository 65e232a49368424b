/*
 * Tracks how many of the ten daily likes the player has spent, storing the count and the day of
 * the last like in ObscuredPrefs.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;

namespace CalvaLio
{
    public class LikesModel
    {
        const string LIKES_GIVEN_KEY = "LikesGivenToday";
        const string LAST_LIKED_DATE_KEY = "LastLikedDate";
        const int NUM_LIKES_PER_DAY = 10;

        private int likesGivenToday;

        public LikesModel()
        {
            likesGivenToday = ObscuredPrefs.GetInt(LIKES_GIVEN_KEY, 0);
        }

        /// <summary>
        /// Resets the count when no like date is stored or the stored day is before today, then
        /// subtracts. For example, 3 likes given today leaves 7, while the same count stored
        /// yesterday resets to 0 and leaves 10.
        /// </summary>
        public int GetLikesRemainingToday()
        {
            String lastLikedDateString = ObscuredPrefs.GetString(LAST_LIKED_DATE_KEY , string.Empty);
            if (string.IsNullOrEmpty(lastLikedDateString))
            {
                ResetLikesGiven();
            }
            else
            {
                DateTime lastLikedDate = DateTime.Parse(lastLikedDateString);
                if(lastLikedDate < TimeProvider.Now().Date)
                {
                    ResetLikesGiven();
                }
            }
            return NUM_LIKES_PER_DAY - likesGivenToday;
        }

        /// <summary>
        /// Does not check the limit; callers test the remaining count first.
        /// </summary>
        public void LikeUsed()
        {
            likesGivenToday++;
            ObscuredPrefs.SetInt(LIKES_GIVEN_KEY, likesGivenToday);
            string currentDateString = TimeProvider.Now().Date.ToString("G");
            ObscuredPrefs.SetString(LAST_LIKED_DATE_KEY, currentDateString);
        }

        void ResetLikesGiven()
        {
            likesGivenToday = 0;
            ObscuredPrefs.SetInt(LIKES_GIVEN_KEY, likesGivenToday);
        }
    }
}
