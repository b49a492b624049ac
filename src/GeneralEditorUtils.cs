using UnityEngine;
#if UNITY_EDITOR
using UnityEditor;
#endif

public class GeneralEditorUtils : MonoBehaviour
{
    /// <summary>
    /// Editor menu item that wipes every saved PlayerPrefs value, including the stored guest name
    /// and instructions.
    /// </summary>
#if UNITY_EDITOR
    [MenuItem("GenUtils/Clear PlayerPrefs")]
#endif
    public static void ClearSavedData()
    {
        PlayerPrefs.DeleteAll();
    }
}
