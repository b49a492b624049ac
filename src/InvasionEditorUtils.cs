using DG.Tweening;
using UnityEngine;
#if UNITY_EDITOR
using UnityEditor;
#endif
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class InvasionEditorUtils : MonoBehaviour
{
#if UNITY_EDITOR
	[MenuItem("Invasion/Clear PlayerPrefs")]
#endif
    public static void ClearSavedData() {
        // Wipes every PlayerPrefs key for this project, not just game progress.
        PlayerPrefs.DeleteAll();
    }
}
