using DG.Tweening;
using UnityEngine;
using UnityEditor;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class InvasionEditorUtils : MonoBehaviour
{
	[MenuItem("Invasion/Clear PlayerPrefs")]
    public static void ClearSavedData() {
        // Wipes every PlayerPrefs key for this project, not just game progress.
        PlayerPrefs.DeleteAll();
    }
}
