using CalvaLio;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

namespace CalvaLio
{
    public static class PlayerPrefsUtility
    {
        /// <summary>
		///Clears all PlayerPrefs and reloads the init scene.
		/// </summary>
		public static void ClearPlayerPrefs()
		{
			// Both plain and obscured prefs are wiped, then cached character data is dropped so
			// nothing stale is read back.
			PlayerPrefs.DeleteAll();
			ObscuredPrefs.DeleteAll();
			CharacterManager.Instance.ClearCachedCharacterData();
			// Written after DeleteAll so the tutorial flag survives the wipe and the tutorial runs
			// again.
			PlayerPrefsX.SetBool("tutorialEnabled", true);
			// Reloading the init scene rebuilds state from the now-empty preferences.
			TransDDOL.Instance.LoadSceneDirect("Init");
		}

        /// <summary>
        /// Given a bool array and a preferences key, clears the bool array to values of false and sets the associated preference.
        /// Useful for clearing bools associated with tags.
        /// </summary>
        /// <param name="boolArray">Bool array to set to all false</param>
        /// <param name="key">preferences key to use to set empty array</param>
        public static void ClearBoolArray(ref bool[] boolArray, string key)
        {
            // The array keeps its length; only values change, and the same array is then persisted
            // under the key.
            for (int i = 0; i < boolArray.Length; i++)
            {
                boolArray[i] = false;
            }

            PlayerPrefsX.SetBoolArray(key, boolArray);
        }

        /// <summary>
        /// Given an int array and a preferences key, sets every entry of the int array to the given value (0 by default) and sets the associated preference.
        /// </summary>
        /// <param name="intArray">int array to reset</param>
        /// <param name="key">preferences key to use to set empty array</param>
        /// <param name="value">value to set every entry to</param>
        public static void ClearIntArray(ref int[] intArray, string key, int value = 0)
        {
            for (int i = 0; i < intArray.Length; i++)
            {
                intArray[i] = value;
            }

            PlayerPrefsX.SetIntArray(key, intArray);
        }

        public static int[] GetIntArray(string key, int defaultValue, int defaultSize)
        {
            int[] localIntArray = PlayerPrefsX.GetIntArray(key, defaultValue, defaultSize);
            // Stored arrays shorter than expected, e.g. after more entries were added, are padded
            // and written back; longer arrays are returned unchanged.
            if (localIntArray.Length < defaultSize)
            {
                return ResizePrefArray(localIntArray, key, defaultValue, defaultSize);
            }
            return localIntArray;
        }

        /// <summary>
        /// Copies old entries and fills the rest with defaultValue, then persists. E.g. old {4,7},
        /// newSize 4, default 0 gives {4,7,0,0}. newSize must be at least the old length or the
        /// copy overflows.
        /// </summary>
        public static int[] ResizePrefArray(int[] oldIntArray, string key, int defaultValue, int newSize)
        {
            int[] newIntArray = new int[newSize];
            for (int i = 0; i < oldIntArray.Length; i++)
            {
                newIntArray[i] = oldIntArray[i];
            }

            for (int i = oldIntArray.Length; i < newSize; i++)
            {
                newIntArray[i] = defaultValue;
            }

            PlayerPrefsX.SetIntArray(key, newIntArray);
            return newIntArray;
        }

        public static string[] GetStringArray(string key, string defaultValue, int defaultSize)
        {
            string[] localStringArray = PlayerPrefsX.GetStringArray(key, defaultValue, defaultSize);
            // Same padding rule as GetIntArray, for string arrays.
            if (localStringArray.Length < defaultSize)
            {
                return ResizePrefArray(localStringArray, key, defaultValue, defaultSize);
            }
            return localStringArray;
        }

        /// <summary>
        /// String counterpart of the int resize: old entries kept, the tail filled with
        /// defaultValue, result saved under key.
        /// </summary>
        public static string[] ResizePrefArray(string[] oldStringArray, string key, string defaultValue, int newSize)
        {
            string[] newStringArray = new string[newSize];
            for (int i = 0; i < oldStringArray.Length; i++)
            {
                newStringArray[i] = oldStringArray[i];
            }

            for (int i = oldStringArray.Length; i < newSize; i++)
            {
                newStringArray[i] = defaultValue;
            }

            PlayerPrefsX.SetStringArray(key, newStringArray);
            return newStringArray;
        }
    }
}
