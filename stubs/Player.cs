// Stand-in for the Unity player, the host's part (not Unity): loads a scene, reads commands from
// standard input one a line, runs frames for each and prints the screen after it.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEditor;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Player
    {
        /// <summary>
        /// Loads the scene, runs every command until the input ends or the game quits, then writes
        /// PlayerPrefs.
        /// </summary>
        public static int Run(string pScene, TextReader pInput)
        {
            if (!Load(pScene))
                return 1;

            string line;
            while (!Engine._quit && (line = pInput.ReadLine()) != null)
                Do(line);

            PlayerPrefs.Save();
            return 0;
        }

        /// <summary>
        /// A fresh start on the named scene, built and awakened, before any frame.
        /// </summary>
        public static bool Load(string pScene)
        {
            Engine.Reset();
            if (!SceneManager._builders.ContainsKey(pScene))
            {
                Console.WriteLine("No scene named " + pScene);
                return false;
            }
            Engine.Load(pScene);
            return true;
        }

        /// <summary>
        /// Takes the object out of the scene: a prefab is never awakened, updated, found or drawn.
        /// </summary>
        public static GameObject Prefab(GameObject pRoot)
        {
            Engine._roots.Remove(pRoot);
            return pRoot;
        }

        /// <summary>
        /// Runs one command, then prints the screen; a name, key or path that is not there is said.
        /// </summary>
        public static void Do(string pCommand)
        {
            string[] words = pCommand.Trim().Split(' ', 2);
            string rest = words.Length > 1 ? words[1].Trim() : "";
            int frames = 1;
            try
            {
                switch (words[0])
                {
                    case "click":
                        Button button = Engine.Active<Button>().FirstOrDefault(b => b.gameObject.name == rest);
                        if (button == null)
                        {
                            Console.WriteLine("No active button named " + rest);
                            return;
                        }
                        button.onClick.Invoke();
                        break;
                    case "type":
                        string[] field = rest.Split(' ', 2);
                        InputField input = Engine.Active<InputField>().FirstOrDefault(f => f.gameObject.name == field[0]);
                        if (input == null)
                        {
                            Console.WriteLine("No active input field named " + field[0]);
                            return;
                        }
                        input.text = field.Length > 1 ? field[1] : "";
                        break;
                    case "key":
                        if (!Enum.TryParse(rest, true, out KeyCode key))
                        {
                            Console.WriteLine("No key named " + rest);
                            return;
                        }
                        Input._keysDown.Add(key);
                        break;
                    case "down":
                    case "move":
                    case "up":
                        float[] point = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(n => float.Parse(n, CultureInfo.InvariantCulture)).ToArray();
                        Input.mousePosition = Camera.main.WorldToScreenPoint(new Vector3(point[0], point[1], 0));
                        Input._mouseDown = words[0] == "down";
                        Input._mouseUp = words[0] == "up";
                        break;
                    case "wait":
                        // Each second of wait is 60 frames, because Time here gives every frame
                        // 1/60 s. For example, "wait 0.1" runs 6 frames, and "wait 0" still runs
                        // 1. A Unity player's frames per second depend on the device.
                        frames = Math.Max(1, (int)Math.Round(float.Parse(rest, CultureInfo.InvariantCulture) * 60));
                        break;
                    case "menu":
                        MethodInfo item = AppDomain.CurrentDomain.GetAssemblies()
                            .Where(a => a.GetReferencedAssemblies().Any(r => r.Name == typeof(Player).Assembly.GetName().Name))
                            .SelectMany(a => a.GetTypes()).SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                            .FirstOrDefault(m => m.GetCustomAttribute<MenuItem>()?.menuItem == rest);
                        if (item == null)
                        {
                            Console.WriteLine("No menu item " + rest);
                            return;
                        }
                        // MenuItem methods run here inside the player, found by reflection over
                        // the assemblies that reference this one. In Unity they exist only in the
                        // editor.
                        item.Invoke(null, null);
                        break;
                    case "":
                        return;
                    default:
                        Console.WriteLine("No command " + words[0]);
                        return;
                }
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is TargetInvocationException)
            {
                Console.WriteLine("Cannot do " + pCommand + ": " + (e.InnerException ?? e).Message);
                return;
            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }

            for (int i = 0; i < frames && (i == 0 || !Engine._quit); i++)
            {
                Engine.Frame();
                Input.Clear();
            }
            Print();
        }

        /// <summary>
        /// Every active text, button (the selected one marked), input field and image, and every
        /// drawn sprite with its position, rotation and scale.
        /// </summary>
        private static void Print()
        {
            Console.WriteLine("== " + Engine._sceneName + ", frame " + Time.frameCount);
            GameObject selected = EventSystem.current != null ? EventSystem.current.currentSelectedGameObject : null;
            foreach (Component c in Engine.Active<Component>())
            {
                string name = c.gameObject.name;
                if (c is Text text)
                    Console.WriteLine("Text " + name + ": " + text.text);
                else if (c is Button)
                    Console.WriteLine("Button " + name + (c.gameObject == selected ? " (selected)" : ""));
                else if (c is InputField field)
                    Console.WriteLine("InputField " + name + ": " + field.text);
                else if (c is Image image)
                    Console.WriteLine("Image " + name + ": " + image.sprite?.name);
                else if (c is SpriteRenderer sprite && sprite.sprite != null)
                    Console.WriteLine("Sprite " + name + ": " + sprite.sprite.name + " at " + Format(c.transform.position)
                        + " rot " + Format(c.transform.eulerAngles) + " scale " + Format(c.transform.localScale));
            }
        }

        private static string Format(Vector3 pVector)
        {
            return "(" + string.Join(", ", new[] { pVector.x, pVector.y, pVector.z }.Select(v => (Math.Round(v, 2) + 0).ToString("0.##", CultureInfo.InvariantCulture))) + ")";
        }
    }
}
