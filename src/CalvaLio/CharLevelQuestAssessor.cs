/*
 * Decides which character a level quest should target. A static set records the characters already
 * given to quests, and both counting and choosing skip those characters and any at their max
 * level. ChooseBestCharacter scores each remaining character with CalculateFitness and keeps the
 * one whose levelling cost lands closest to the desired feed cost. It then marks that character
 * used, so ClearQuestCharacter must be called to free it for later quests.
 */
namespace CalvaLio
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    
    public static class CharLevelQuestAssessor
    {
        /// <summary>
        /// Static and shared by every caller for the life of the app. Nothing here saves it.
        /// </summary>
        private static HashSet<CharacterEntity> currentCharactersUsedForQuests = new HashSet<CharacterEntity>();

        public static void CharacterUsed(CharacterEntity character)
        {
            currentCharactersUsedForQuests.Add(character);
        }

        public static void ClearQuestCharacter(CharacterEntity character)
        {
            currentCharactersUsedForQuests.Remove(character);
        }

        public static int GetNumPossibleCharLevelQuests()
        {
            int count = 0;
            IList<CharacterEntity> all = CharacterManager.Instance.GetAllCharacters();
            for (int i = 0; i < all.Count; i++)
            {
                if (currentCharactersUsedForQuests.Contains(all[i]))
                {
                    continue;
                }
                if (XPandLevelBank.CalculateWolfLevel(all[i]) >= all[i].GetCharacterMaxLevel())
                {
                    continue;
                }
                count++;
            }

            return count;
        }

        public static CharacterEntity ChooseBestCharacter(int desiredFeedCost, out int levelUpsReq)
        {
            IList<CharacterEntity> all = CharacterManager.Instance.GetAllCharacters();
            // If every character is skipped, all[0] is returned with levelUpsReq 1, and it is
            // still marked used.
            CharacterEntity bestCharacter = all[0];
            float bestFitness = float.MaxValue;
            int bestLevelUps = 1;

            for (int i = 0; i < all.Count; i++)
            {
                if (currentCharactersUsedForQuests.Contains(all[i]))
                {
                    continue;
                }
                // A wolf at its max level can't level up, so it can't carry a level quest.
                if (XPandLevelBank.CalculateWolfLevel(all[i]) >= all[i].GetCharacterMaxLevel())
                {
                    continue;
                }

                int levelUps;
                float fitness = CalculateFitness(all[i], desiredFeedCost, out levelUps);
                // The comparison is strict, so on a tie the earlier character in the list wins.
                if (fitness < bestFitness)
                {
                    bestFitness = fitness;
                    bestCharacter = all[i];
                    bestLevelUps = levelUps;
                }
            }

            levelUpsReq = bestLevelUps;
            CharacterUsed(bestCharacter);
            return bestCharacter;
        }

        public static float CalculateFitness(CharacterEntity wolf, int desiredFeedCost, out int levelUps)
        {
            int feedCost = 0;
            int level = XPandLevelBank.CalculateWolfLevel(wolf);
            int levelUpsRequired = 0;
            // Adds feed costs one level at a time until they reach the desired cost, the max
            // level, or 30 steps. Example: desired 10, level 3, with costs of 4, 5 and 6 for the
            // next three levels. The totals run 4, 9, 15, so the result is 3 level-ups and a
            // fitness of |15 - 10| = 5.
            for (int i = 0; feedCost < desiredFeedCost && i < 30; i++)
            {
                if (level + levelUpsRequired >= wolf.GetCharacterMaxLevel())
                {
                    break;
                }
                feedCost += DifficultyCurves.GetNumFeedsToLevelFromXtoY(level + levelUpsRequired, level + levelUpsRequired + 1);
                levelUpsRequired++;
            }

            levelUps = levelUpsRequired;
            float fitness = Mathf.Abs(feedCost - desiredFeedCost);
            return fitness;
        }
    }
}
