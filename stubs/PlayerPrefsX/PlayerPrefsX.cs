// Stand-in for the PlayerPrefsX script (bools and arrays over PlayerPrefs): a bool is kept as 0 or
// 1, an array as its length and one entry per index.
using UnityEngine;

public static class PlayerPrefsX
{
    public static void SetBool(string name, bool value) => PlayerPrefs.SetInt(name, value ? 1 : 0);

    public static bool GetBool(string name) => GetBool(name, false);

    public static bool GetBool(string name, bool defaultValue) => PlayerPrefs.GetInt(name, defaultValue ? 1 : 0) == 1;

    public static bool SetIntArray(string key, int[] intArray)
    {
        // The PlayerPrefsX script packs a whole array into one encoded string under the key; here
        // each entry gets a key of its own, so arrays saved by one are not read back by the other.
        PlayerPrefs.SetInt(key, intArray.Length);
        for (int i = 0; i < intArray.Length; i++)
        {
            PlayerPrefs.SetInt(key + "_" + i, intArray[i]);
        }
        return true;
    }

    /// <summary>The saved array, or defaultSize copies of defaultValue when none is saved.</summary>
    public static int[] GetIntArray(string key, int defaultValue, int defaultSize)
    {
        int length = PlayerPrefs.HasKey(key) ? PlayerPrefs.GetInt(key) : defaultSize;
        var result = new int[length];
        for (int i = 0; i < length; i++)
        {
            result[i] = PlayerPrefs.GetInt(key + "_" + i, defaultValue);
        }
        return result;
    }

    public static bool SetStringArray(string key, string[] stringArray)
    {
        PlayerPrefs.SetInt(key, stringArray.Length);
        for (int i = 0; i < stringArray.Length; i++)
        {
            PlayerPrefs.SetString(key + "_" + i, stringArray[i]);
        }
        return true;
    }

    public static string[] GetStringArray(string key, string defaultValue, int defaultSize)
    {
        int length = PlayerPrefs.HasKey(key) ? PlayerPrefs.GetInt(key) : defaultSize;
        var result = new string[length];
        for (int i = 0; i < length; i++)
        {
            result[i] = PlayerPrefs.GetString(key + "_" + i, defaultValue);
        }
        return result;
    }

    public static bool SetBoolArray(string key, bool[] boolArray)
    {
        PlayerPrefs.SetInt(key, boolArray.Length);
        for (int i = 0; i < boolArray.Length; i++)
        {
            PlayerPrefs.SetInt(key + "_" + i, boolArray[i] ? 1 : 0);
        }
        return true;
    }
}
