// Stand-in for what Unity and the phone's touch screen do (not Unity itself): it loads the scenes that
// the start registers and runs the frame loop, one console action a line (see README).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>Registers the builder of the scene with this build index.</summary>
        public static void AddScene(int buildIndex, Action build) => Engine.scenes[buildIndex] = build;

        /// <summary>Keeps the object out of every scene: it never runs, and Instantiate clones it.</summary>
        public static GameObject Prefab(GameObject go)
        {
            go.prefab = true;
            return go;
        }

        /// <summary>A fresh engine: no objects, time 0, preferences read again from the working folder.</summary>
        public static void Reset() => Engine.Reset();

        public static void Load(int buildIndex) => Engine.Load(buildIndex);

        /// <summary>Loads the first scene, then does each line; the end of input quits.</summary>
        public static int Run(TextReader input, int firstScene = 0)
        {
            Load(firstScene);
            string line;
            while ((line = input.ReadLine()) != null)
            {
                if (line.Trim().Length > 0) Console.WriteLine("> " + line.Trim());
                if (!Do(line)) return 0;
            }
            Do("quit");
            return 0;
        }

        /// <summary>Does one console line; false once the game has quit.</summary>
        public static bool Do(string line)
        {
            string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0 || w[0].StartsWith("#")) return true;
            try
            {
                switch (w[0])
                {
                    case "wait":
                        int frames = (int)Math.Round(float.Parse(w[1], CultureInfo.InvariantCulture) * 60);
                        for (int i = 0; i < frames; i++) Engine.Frame();
                        break;
                    case "click":
                        Find<Button>(w[1], b => b.image != null && b.image.enabled)?.onClick.Invoke();
                        break;
                    case "type":
                        var field = Find<InputField>(w[1]);
                        if (field != null) field.text = string.Join(" ", w.Skip(2));
                        break;
                    case "slide":
                        var slider = Find<Slider>(w[1]);
                        if (slider != null) slider.value = float.Parse(w[2], CultureInfo.InvariantCulture);
                        break;
                    case "key":
                        Input.down.Add(Enum.Parse<KeyCode>(w[1], true));
                        Engine.Frame();
                        Input.down.Clear();
                        break;
                    case "send":
                        Send(w[1], w[2], w.Skip(3).ToArray());
                        break;
                    case "pause":
                    case "unpause":
                        foreach (var s in Engine.Scripts()) Engine.Call(s, "OnApplicationPause", w[0] == "pause");
                        break;
                    case "screen":
                        Show();
                        break;
                    case "quit":
                        Application.Quit();
                        break;
                    default:
                        Debug.Log("unknown line: " + line.Trim());
                        break;
                }
            }
            catch (Exception e)
            {
                e = e is TargetInvocationException t ? t.InnerException : e;
                Debug.Log(e.GetType().Name + " on '" + line.Trim() + "': " + e.Message);
            }
            return !Engine.quit;
        }

        static T Find<T>(string name, Func<T, bool> usable = null) where T : Component
        {
            T found = Engine.Active().Where(g => g.name == name).Select(g => g.GetComponent<T>())
                .FirstOrDefault(c => c != null && (usable == null || usable(c)));
            if (found == null) Debug.Log("no " + typeof(T).Name + " named " + name);
            return found;
        }

        /// <summary>Calls the public method on the scripts of the object, the args converted to its parameter types.</summary>
        static void Send(string name, string method, string[] args)
        {
            GameObject go = Engine.Active().FirstOrDefault(g => g.name == name);
            if (go == null)
            {
                Debug.Log("no object named " + name);
                return;
            }
            bool called = false;
            foreach (var script in go.components.OfType<MonoBehaviour>().ToList())
            {
                MethodInfo m = script.GetType().GetMethods().FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
                if (m == null) continue;
                called = true;
                var values = m.GetParameters().Select((p, i) => p.ParameterType == typeof(string) ? args[i]
                    : Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
                object result = m.Invoke(script, values);
                if (result != null) Debug.Log(result);
            }
            if (!called) Debug.Log("no method " + method + " with " + args.Length + " args on " + name);
        }

        /// <summary>Texts, buttons that can be touched, and what is drawn, in hierarchy order.</summary>
        static void Show()
        {
            foreach (var g in Engine.Active())
            {
                foreach (var c in g.components)
                {
                    if (c is Text t && t.enabled) Console.WriteLine(g.name + ": " + t.text);
                    if (c is Button b && b.enabled && b.image != null && b.image.enabled) Console.WriteLine("[" + g.name + "]");
                    if (c is Renderer r && r.enabled) Console.WriteLine(g.name + " " + g.transform.position);
                }
            }
        }
    }
}
