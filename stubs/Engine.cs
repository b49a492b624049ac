// Stand-in for the Unity engine (not Unity): objects, components, the messages Unity sends them and
// the frame loop that runs them, with only the members this game's scripts and its start call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Base of every engine object; a destroyed object compares equal to null, as in Unity.
    /// </summary>
    public class Object
    {
        public string name;
        internal bool _destroyed;

        public static bool operator ==(Object pA, Object pB)
        {
            return IsNull(pA) ? IsNull(pB) : !IsNull(pB) && ReferenceEquals(pA, pB);
        }

        public static bool operator !=(Object pA, Object pB)
        {
            return !(pA == pB);
        }

        public override bool Equals(object pOther)
        {
            return ReferenceEquals(this, pOther);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        static bool IsNull(Object pObject)
        {
            return ReferenceEquals(pObject, null) || pObject._destroyed;
        }

        internal Object Copy()
        {
            return (Object)MemberwiseClone();
        }

        /// <summary>
        /// Takes effect at the end of the frame.
        /// </summary>
        public static void Destroy(Object pObject)
        {
            Engine._destroyQueue.Add(pObject);
        }

        public static void DontDestroyOnLoad(Object pObject)
        {
            ((pObject as Component)?.gameObject ?? (GameObject)pObject)._kept = true;
        }

        public static GameObject Instantiate(GameObject pOriginal)
        {
            return Engine.Instantiate(pOriginal);
        }

        /// <summary>
        /// The first component of that type on an active object of the scene.
        /// </summary>
        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (Component c in Engine.Active<Component>())
            {
                if (c is T found)
                    return found;
            }
            return null;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal bool _kept;

        public Transform transform { get; }
        public bool activeSelf { get; internal set; } = true;

        public bool activeInHierarchy
        {
            get => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        }

        /// <summary>
        /// A new object stands at the root of the loaded scene.
        /// </summary>
        public GameObject(string pName)
        {
            name = pName;
            transform = AddComponent<Transform>();
            Engine._roots.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            _components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in _components)
            {
                if (c is T found && !c._destroyed)
                    return found;
            }
            return default;
        }

        public void SetActive(bool pValue)
        {
            activeSelf = pValue;
        }
    }

    public class Component : Object
    {
        internal bool _awoken;
        internal bool _started;

        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator pRoutine)
        {
            Engine.StartCoroutine(this, pRoutine);
        }
    }

    /// <summary>
    /// Position, scale and euler rotation; a child follows its parent's position.
    /// </summary>
    public class Transform : Component
    {
        internal readonly List<Transform> _children = new List<Transform>();
        internal Vector3 _localPosition;
        private Transform _parent;

        public Vector3 localScale = Vector3.one;
        public Vector3 eulerAngles;

        public Vector3 position
        {
            get => _parent == null ? _localPosition : _parent.position + _localPosition;
            set => _localPosition = _parent == null ? value : value - _parent.position;
        }

        /// <summary>
        /// Keeps the world position, as Unity does.
        /// </summary>
        public Transform parent
        {
            get => _parent;
            set
            {
                Vector3 world = position;
                if (_parent != null)
                    _parent._children.Remove(this);
                else
                    Engine._roots.Remove(gameObject);

                _parent = value;
                if (value != null)
                    value._children.Add(this);
                else
                    Engine._roots.Add(gameObject);
                position = world;
            }
        }

        /// <summary>
        /// Turns the forward (z) axis toward the point, keeping up as near world up as it can.
        /// </summary>
        public void LookAt(Vector3 pPoint)
        {
            Vector3 direction = pPoint - position;
            float length = Vector3.Distance(pPoint, position);
            if (length < 1e-5f)
                return;

            float pitch = (float)(Math.Asin(-direction.y / length) * 180 / Math.PI);
            float yaw = (float)(Math.Atan2(direction.x, direction.z) * 180 / Math.PI);
            eulerAngles = new Vector3((pitch + 360) % 360, (yaw + 360) % 360, 0);
        }
    }

    /// <summary>
    /// The player loop: the scene's objects, their messages, coroutines, destroys and scene loads.
    /// </summary>
    internal static class Engine
    {
        private sealed class Routine
        {
            public MonoBehaviour Owner;
            public IEnumerator Body;
            public int Frame;
        }

        internal static readonly List<GameObject> _roots = new List<GameObject>();
        internal static readonly List<Object> _destroyQueue = new List<Object>();
        private static readonly List<Routine> _routines = new List<Routine>();
        private static readonly Dictionary<(Type, string), MethodInfo> _messages = new Dictionary<(Type, string), MethodInfo>();

        internal static string _sceneName = "";
        internal static string _pendingScene;
        internal static AsyncOperation _pendingLoad;
        internal static bool _quit;

        #region HIERARCHY
        /// <summary>
        /// Every object of the scene, kept ones included, depth first in hierarchy order.
        /// </summary>
        internal static List<GameObject> Scene()
        {
            List<GameObject> result = new List<GameObject>();
            foreach (GameObject root in _roots)
                AddTree(root, result);
            return result;
        }

        private static void AddTree(GameObject pObject, List<GameObject> pResult)
        {
            pResult.Add(pObject);
            foreach (Transform child in pObject.transform._children)
                AddTree(child.gameObject, pResult);
        }

        /// <summary>
        /// The live components of type T on active objects of the scene, enabled behaviours only.
        /// </summary>
        internal static List<T> Active<T>() where T : Component
        {
            List<T> result = new List<T>();
            foreach (GameObject go in Scene())
            {
                if (!go.activeInHierarchy)
                    continue;
                foreach (Component c in go._components)
                {
                    if (c is T found && !c._destroyed && !(c is Behaviour b && !b.enabled))
                        result.Add(found);
                }
            }
            return result;
        }
        #endregion

        #region OBJECTS
        /// <summary>
        /// Clones the object and its children, points references inside the copied tree at the
        /// copies, and awakens the clone at once.
        /// </summary>
        internal static GameObject Instantiate(GameObject pOriginal)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject clone = CopyTree(pOriginal, null, map);
            clone.name = pOriginal.name + "(Clone)";

            foreach (Object copy in map.Values)
            {
                for (Type t = copy.GetType(); t != typeof(Object); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.GetValue(copy) is Object target && map.TryGetValue(target, out Object replacement))
                            f.SetValue(copy, replacement);
                    }
                }
            }

            Awaken(clone);
            return clone;
        }

        private static GameObject CopyTree(GameObject pSource, Transform pParent, Dictionary<Object, Object> pMap)
        {
            GameObject copy = new GameObject(pSource.name);
            copy.activeSelf = pSource.activeSelf;
            if (pParent != null)
                copy.transform.parent = pParent;

            copy.transform._localPosition = pSource.transform._localPosition;
            copy.transform.localScale = pSource.transform.localScale;
            copy.transform.eulerAngles = pSource.transform.eulerAngles;
            pMap[pSource] = copy;
            pMap[pSource.transform] = copy.transform;

            foreach (Component c in pSource._components)
            {
                if (c is Transform)
                    continue;
                Component component = (Component)c.Copy();
                component.gameObject = copy;
                component._awoken = false;
                component._started = false;
                copy._components.Add(component);
                pMap[c] = component;
            }

            foreach (Transform child in pSource.transform._children)
                CopyTree(child.gameObject, copy.transform, pMap);
            return copy;
        }

        /// <summary>
        /// Sends Awake, in hierarchy order, to every behaviour under the root not yet awakened.
        /// </summary>
        internal static void Awaken(GameObject pRoot)
        {
            List<GameObject> tree = new List<GameObject>();
            AddTree(pRoot, tree);
            foreach (GameObject go in tree)
            {
                foreach (Component c in go._components.ToArray())
                {
                    if (c is MonoBehaviour && !c._awoken && go.activeInHierarchy)
                    {
                        c._awoken = true;
                        Send(c, "Awake");
                    }
                }
            }
        }

        private static void Kill(Object pObject)
        {
            pObject._destroyed = true;
            if (pObject is Component component)
            {
                component.gameObject._components.Remove(component);
                return;
            }

            GameObject go = (GameObject)pObject;
            if (go.transform.parent != null)
                go.transform.parent._children.Remove(go.transform);
            else
                _roots.Remove(go);
            MarkDestroyed(go);
        }

        private static void MarkDestroyed(GameObject pObject)
        {
            pObject._destroyed = true;
            foreach (Component c in pObject._components)
                c._destroyed = true;
            foreach (Transform child in pObject.transform._children)
                MarkDestroyed(child.gameObject);
        }
        #endregion

        #region MESSAGES
        /// <summary>
        /// Calls the named message with no arguments, private ones and ones declared in a base
        /// class included; an exception is logged, as Unity does, and the frame goes on.
        /// </summary>
        internal static void Send(Component pTarget, string pMessage)
        {
            Type type = pTarget.GetType();
            if (!_messages.TryGetValue((type, pMessage), out MethodInfo method))
            {
                for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = t.GetMethod(pMessage, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                _messages[(type, pMessage)] = method;
            }

            try
            {
                method?.Invoke(pTarget, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }

        internal static void StartCoroutine(MonoBehaviour pOwner, IEnumerator pBody)
        {
            if (pBody.MoveNext())
                _routines.Add(new Routine { Owner = pOwner, Body = pBody, Frame = Time.frameCount });
        }
        #endregion

        #region LOOP
        /// <summary>
        /// One frame: Start for new behaviours, FixedUpdate, Update, coroutines resumed from an
        /// earlier frame, then destroys and a pending scene load.
        /// </summary>
        internal static void Frame()
        {
            Time.frameCount++;
            Time.realtimeSinceStartup += Time.deltaTime;

            for (List<MonoBehaviour> fresh; (fresh = Active<MonoBehaviour>().FindAll(b => !b._started)).Count > 0;)
            {
                foreach (MonoBehaviour b in fresh)
                {
                    b._started = true;
                    Send(b, "Start");
                }
            }

            foreach (string message in new[] { "FixedUpdate", "Update" })
            {
                foreach (MonoBehaviour b in Active<MonoBehaviour>())
                {
                    if (b._started && b.enabled && b.gameObject.activeInHierarchy)
                        Send(b, message);
                }
            }

            foreach (Routine r in _routines.ToArray())
            {
                if (r.Frame >= Time.frameCount)
                    continue;
                r.Frame = Time.frameCount;
                bool alive = r.Owner != null && r.Owner.gameObject.activeInHierarchy;
                try
                {
                    alive = alive && r.Body.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogError(e);
                    alive = false;
                }
                if (!alive)
                    _routines.Remove(r);
            }

            foreach (Object o in _destroyQueue.ToArray())
                Kill(o);
            _destroyQueue.Clear();

            if (_pendingScene != null)
            {
                string scene = _pendingScene;
                _pendingScene = null;
                Load(scene);
                _pendingLoad.isDone = true;
            }
        }

        /// <summary>
        /// Single-mode load: the objects not kept are destroyed, the named scene is built, then
        /// its objects are awakened in order.
        /// </summary>
        internal static void Load(string pScene)
        {
            foreach (GameObject root in _roots.ToArray())
            {
                if (!root._kept)
                    Kill(root);
            }

            int first = _roots.Count;
            SceneManager._builders[pScene]();
            _sceneName = pScene;
            foreach (GameObject root in _roots.GetRange(first, _roots.Count - first))
                Awaken(root);
        }

        /// <summary>
        /// Back to a fresh start: every object gone, time at zero, input clear, PlayerPrefs to be
        /// read again.
        /// </summary>
        internal static void Reset()
        {
            foreach (GameObject root in _roots)
                MarkDestroyed(root);
            _roots.Clear();
            _routines.Clear();
            _destroyQueue.Clear();
            _pendingScene = null;
            _quit = false;
            Time.frameCount = 0;
            Time.realtimeSinceStartup = 0;
            Input.Clear();
            Input.mousePosition = Vector3.zero;
            PlayerPrefs._values = null;
        }
        #endregion
    }
}
