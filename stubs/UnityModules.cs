// Stand-in for Unity's UI, event system, scene manager and editor attributes (not Unity): only the
// members this game's scripts, its start and the player call.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.UI;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        private readonly List<Action> _listeners = new List<Action>();

        public void AddListener(Action pListener) => _listeners.Add(pListener);
        public void RemoveAllListeners() => _listeners.Clear();

        /// <summary>
        /// Calls the listeners held when it starts, so a listener may change the list.
        /// </summary>
        public void Invoke()
        {
            foreach (Action listener in _listeners.ToArray())
                listener();
        }
    }
}

namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class InputField : Behaviour
    {
        public string text = "";
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Holds the selected object; Return submits the selected button when it is active.
    /// </summary>
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; private set; }

        public GameObject currentSelectedGameObject { get; private set; }

        void Awake()
        {
            current = this;
        }

        void Update()
        {
            if (Input.GetKeyDown(KeyCode.Return) && currentSelectedGameObject != null && currentSelectedGameObject.activeInHierarchy)
                currentSelectedGameObject.GetComponent<Button>()?.onClick.Invoke();
        }

        public void SetSelectedGameObject(GameObject pSelected)
        {
            currentSelectedGameObject = pSelected;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    /// <summary>
    /// One scene is loaded at a time; the start names each scene and gives the code that builds it.
    /// </summary>
    public static class SceneManager
    {
        internal static readonly Dictionary<string, Action> _builders = new Dictionary<string, Action>();

        public static int sceneCount => 1;

        public static void AddScene(string pName, Action pBuild)
        {
            _builders[pName] = pBuild;
        }

        public static Scene GetSceneAt(int pIndex)
        {
            return new Scene { name = Engine._sceneName };
        }

        /// <summary>
        /// Single mode: the load happens at the end of this frame, then isDone turns true.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string pName)
        {
            Engine._pendingScene = pName;
            Engine._pendingLoad = new AsyncOperation();
            return Engine._pendingLoad;
        }
    }
}

namespace UnityEditor
{
    /// <summary>
    /// Marks a static method as an editor menu item; the player's menu command runs it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class MenuItem : Attribute
    {
        public readonly string menuItem;

        public MenuItem(string pItemName)
        {
            menuItem = pItemName;
        }
    }
}
