/*
 * Static helpers over PlayerPrefs: typed setters and getters keyed by string, where each getter
 * returns the given default if the key is absent, plus named accessors for the guest name and the
 * instructions text with built-in fallbacks.
 */
using UnityEngine;

public class PersistanceController : MonoBehaviour
{
    private static string GUEST_NAME_KEY = "GuestKey";
    private static string GUEST_NAME_DEFAULT = "No one";

    private static string INSTRUCTIONS_KEY = "InstructionsKey";
    private static string INSTRUCTIONS_DEFAULT = "Match shape. Match color. Match pattern.";

    /// <summary>
    /// The SaveItem methods only set values; this call writes pending PlayerPrefs changes to disk.
    /// </summary>
    public static void Save()
    {
        PlayerPrefs.Save();
    }

    public static bool HasBeenSaved(string pKey)
    {
        return PlayerPrefs.HasKey(pKey);
    }

    public static void SaveItem(string pKey, int pValue)
    {
        PlayerPrefs.SetInt(pKey, pValue);
    }

    public static void SaveItem(string pKey, float pValue)
    {
        PlayerPrefs.SetFloat(pKey, pValue);
    }

    public static void SaveItem(string pKey, string pValue)
    {
        PlayerPrefs.SetString(pKey, pValue);
    }

    public static int GetIntValue(string pKey, int pDefault)
    {
        return PlayerPrefs.GetInt(pKey, pDefault);
    }

    public static float GetFloatValue(string pKey, float pDefault)
    {
        return PlayerPrefs.GetFloat(pKey, pDefault);
    }

    public static string GetStringValue(string pKey, string pDefault)
    {
        return PlayerPrefs.GetString(pKey, pDefault);
    }

    #region ConcreteMethods
    public static void SaveGuestName(string pGuestName)
    {
        SaveItem(GUEST_NAME_KEY, pGuestName);
    }

    public static void SaveInstructions(string pInstructions)
    {
        SaveItem(INSTRUCTIONS_KEY, pInstructions);
    }

    /// <summary>
    /// Until SaveGuestName has stored a value this returns GUEST_NAME_DEFAULT; GetInstructions
    /// behaves the same with its own key.
    /// </summary>
    public static string GetGuestName()
    {
        return GetStringValue(GUEST_NAME_KEY, GUEST_NAME_DEFAULT);
    }

    public static string GetInstructions()
    {
        return GetStringValue(INSTRUCTIONS_KEY, INSTRUCTIONS_DEFAULT);
    }
	#endregion
}
