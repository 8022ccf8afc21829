// The start: registers the game's prefabs and scenes, loads the main menu (scene 0) and plays the
// commands read from standard input, one a line, until its end. One frame passes after each.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class Program
{
    static void Main()
    {
        // Makes the invariant culture the default, so "0.5" parses with a dot whatever the
        // machine's locale.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        // Must precede the first load: scene 0's builder loads "UI/Main Menu" from Resources.
        GameAssets.Register();
        SceneManager.LoadScene(0);
        // LoadScene finishes on the next frame, so one frame runs before the first command.
        Engine.Run(Engine.FrameTime);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Blank lines and lines starting with # get neither an echo nor a frame.
            if (words.Length == 0 || words[0].StartsWith("#")) continue;
            Console.WriteLine("> " + string.Join(" ", words));
            try
            {
                Run(words[0], words.Skip(1).ToArray());
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is InvalidCastException)
            {
                // Only these failures are reported, e.g. "wait" with no number; any other
                // exception ends the run.
                Console.WriteLine("bad command: " + e.Message);
            }
            Engine.Run(Engine.FrameTime);
        }
    }

    static void Run(string command, string[] words)
    {
        switch (command)
        {
            case "press": Press(words); break;
            // Named may return an inactive object, which lets activate switch hidden ones on.
            case "activate": Act(words, 1, found => found[0].SetActive(true)); break;
            case "key":
                if (Enum.TryParse(words.FirstOrDefault(), out KeyCode key)) Engine.PressKey(key);
                else Console.WriteLine("no key " + string.Join(" ", words));
                break;
            case "enter": Act(words, 2, found => Engine.Enter(found[0], found[1])); break;
            case "exit": Act(words, 2, found => Engine.Exit(found[0], found[1])); break;
            case "wait": Engine.Run(float.Parse(words[0])); break;
            case "show":
                // Without a name, every object with no parent is a root; roots inactive in the
                // hierarchy are skipped.
                foreach (GameObject root in words.Length > 0 ? Named(string.Join(" ", words)) : Engine.Objects.Where(go => go.transform.parent == null))
                    if (root.activeInHierarchy) Show(root.transform, "");
                break;
            default: Console.WriteLine("unknown command " + command); break;
        }
    }

    /// <summary>
    /// The objects of that name, or of that name with "(Clone)", or at a path "parent/child";
    /// active ones first.
    /// </summary>
    static GameObject[] Named(string name)
    {
        // Only a path's first and last parts are read: "A/B/C" finds a C whose direct parent is A.
        string[] path = name.Split('/');
        return Engine.Objects
            .Where(go => Matches(go, path[path.Length - 1]) && (path.Length == 1 || (go.transform.parent && Matches(go.transform.parent.gameObject, path[0]))))
            .OrderBy(go => go.activeInHierarchy ? 0 : 1).ToArray();
    }

    static bool Matches(GameObject go, string name)
    {
        return go.name == name || go.name == name + "(Clone)";
    }

    /// <summary>
    /// Splits the words into the given number of object names, which may hold spaces, and acts on
    /// the objects where each name is found.
    /// </summary>
    static void Act(string[] words, int count, Action<GameObject[]> act)
    {
        // A single name is always the whole text. For two names, the first grows from one word:
        // "Cub Area Mouse" tries "Cub" with "Area Mouse" before "Cub Area" with "Mouse", and the
        // first split that finds both objects wins.
        for (int split = count == 1 ? words.Length : 1; split <= words.Length; split++)
        {
            string[] names = { string.Join(" ", words.Take(split)), string.Join(" ", words.Skip(split)) };
            GameObject[] found = names.Take(count).Select(name => Named(name).FirstOrDefault()).ToArray();
            if (found.All(go => go != null))
            {
                act(found);
                return;
            }
        }
        Console.WriteLine("no object " + string.Join(" ", words));
    }

    /// <summary>
    /// A button wired to a method of a script on the active object: press &lt;object&gt; &lt;method&gt; [argument].
    /// </summary>
    static void Press(string[] words)
    {
        // at indexes the method word; earlier words name an active object, later ones form the
        // argument. "press Main Menu OnButtonPress Play" finds "Main Menu" at 2. The first object
        // found ends the search, whether or not it has the method.
        for (int at = 1; at < words.Length; at++)
        {
            GameObject target = Named(string.Join(" ", words.Take(at))).FirstOrDefault(go => go.activeInHierarchy);
            if (target == null) continue;
            string argument = string.Join(" ", words.Skip(at + 1));
            foreach (MonoBehaviour script in target.GetComponents<MonoBehaviour>())
            {
                // Only public methods match, by exact name, with at most one parameter; just the
                // first script holding one is called.
                MethodInfo method = script.GetType().GetMethods().FirstOrDefault(m => m.Name == words[at] && m.GetParameters().Length <= 1);
                if (method == null) continue;
                ParameterInfo[] parameters = method.GetParameters();
                object[] arguments = parameters.Length == 0 ? new object[0] : new[] { Argument(parameters[0].ParameterType, argument) };
                try
                {
                    method.Invoke(script, arguments);
                }
                catch (TargetInvocationException e)
                {
                    // Errors thrown by the called method arrive wrapped by reflection and are
                    // printed, not rethrown.
                    Console.WriteLine(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
                }
                return;
            }
            Console.WriteLine("no method " + words[at] + " on " + target.name);
            return;
        }
        Console.WriteLine("no active object " + string.Join(" ", words));
    }

    static object Argument(Type type, string text)
    {
        // Objects are looked up by name, giving null if absent; other types are converted, e.g.
        // "3" to int, and a bad format reaches Main's catch.
        if (type == typeof(GameObject)) return Named(text).FirstOrDefault();
        return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }

    static void Show(Transform node, string indent)
    {
        Text text = node.GetComponent<Text>();
        Console.WriteLine(indent + node.name + (text ? ": \"" + text.text.Replace("\n", " / ") + "\"" : ""));
        for (int i = 0; i < node.childCount; i++)
            if (node.GetChild(i).gameObject.activeSelf) Show(node.GetChild(i), indent + "  ");
    }
}
