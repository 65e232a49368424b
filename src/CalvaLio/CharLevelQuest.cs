/*
 * A WOLF_LEVEL quest tied to one CharacterEntity, built either from a DailyQuestDef or directly.
 * ReplaceCharacter lets the target change after creation, while the required quantity and progress
 * stay in the Quest base.
 */
namespace CalvaLio
{
    using UnityEngine;

    public class CharLevelQuest : Quest
    {
        public CharLevelQuest(int index, DailyQuestDef questDef, CharacterEntity character, int reqQuantity, int progress = 0) : base(index, questDef, reqQuantity, progress)
        {
            Character = character;
        }

        public CharLevelQuest(int index, CharacterEntity character, int reqQuantity, int progress = 0) : base(index, QuestType.WOLF_LEVEL, string.Empty, reqQuantity, progress)
        {
            Character = character;
        }

        // API

        public CharacterEntity Character { get; private set; }

        public void ReplaceCharacter(CharacterEntity newCharacter)
        {
            Character = newCharacter;
        }
    }
}
