using UnityEngine;
using UnityEditor;

public class GeneralEditorUtils : MonoBehaviour
{
    /// <summary>
    /// Editor menu item that wipes every saved PlayerPrefs value, including the stored guest name
    /// and instructions.
    /// </summary>
    [MenuItem("GenUtils/Clear PlayerPrefs")]
    public static void ClearSavedData()
    {
        PlayerPrefs.DeleteAll();
    }
}
