/*
 * Runs the simulated engine from standard input. Main sets up the scenes through Start, prints the
 * active scene and every enabled Text, then passes each line to Run until input ends or the line
 * is "quit". Run turns command words into fields on Input, frame steps through Engine.Step, prefab
 * spawns, scene loads and reflective calls. Call finds a component and a public method by name,
 * and Convert turns the remaining words into argument values. Show and Describe print an object's
 * state by reflecting over public fields and properties. Input fields are always set before the
 * Engine.Step that should see them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: plays the engine's part. It builds the scenes, loads the menu, runs frames and reads
/// one command a line, as a player's taps and the device would give them.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Start();
        Console.WriteLine("Scene " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name + " loaded.");
        // A null name lists the text of every enabled Text component instead of one object.
        Show(null);
        string line;
        // Input ends at end of stream, or when a line trims to exactly "quit", so "  quit " also
        // stops the loop.
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            Run(line);
        }
    }

    /// <summary>Registers the scenes, loads the menu and runs one second of frames.</summary>
    public static void Start()
    {
        Engine.Reset();
        Scenes.Register();
        // The name has to match one that Scenes.Register gave to the engine.
        Engine.LoadNow("LevelScreen");
        Frames(1);
    }

    public static void Frames(float seconds)
    {
        // One second is 60 steps; for example 0.1 seconds rounds to 6 steps and 0.005 seconds
        // rounds to 0, so no frame runs.
        for (int i = 0; i < Math.Round(seconds * 60); i++) Engine.Step();
    }

    /// <summary>Carries out one command; a mistake prints a short error and nothing else.</summary>
    public static void Run(string line)
    {
        // A null separator splits on any whitespace, and RemoveEmptyEntries drops the empty words
        // that runs of spaces would leave.
        string[] words = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        // Missing words (IndexOutOfRangeException), bad numbers (FormatException) and lookup
        // failures (ArgumentException) all end up as one "error:" line.
        try
        {
            switch (words[0])
            {
                case "call": Call(words.Skip(1).ToArray()); break;
                case "wait": Frames(Number(words[1])); break;
                case "key":
                    // The KeyCode name must match an enum member, in the same case.
                    Input.keysDown.Add((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
                    Engine.Step();
                    break;
                case "click":
                    // The button stays down for 0.1 seconds (6 steps) and is released on one more
                    // step.
                    Input.mousePosition = new Vector3(Number(words[1]), Number(words[2]), 0);
                    Input.mouseDown = Input.mouseHeld = true;
                    Frames(0.1f);
                    Input.mouseUp = true;
                    Input.mouseHeld = false;
                    Engine.Step();
                    break;
                case "drag":
                    // The press is held at from for one step, then 18 steps move the pointer in
                    // equal parts, so step i is at i/18 of the way and step 18 is exactly at to.
                    Vector3 from = new Vector3(Number(words[1]), Number(words[2]), 0), to = new Vector3(Number(words[3]), Number(words[4]), 0);
                    Input.mousePosition = from;
                    Input.mouseDown = Input.mouseHeld = true;
                    Engine.Step();
                    for (int i = 1; i <= 18; i++)
                    {
                        Input.mousePosition = Vector3.Lerp(from, to, i / 18f);
                        Engine.Step();
                    }
                    Input.mouseUp = true;
                    Input.mouseHeld = false;
                    Engine.Step();
                    break;
                // No frame runs here, so the new tilt first takes effect at the next step from
                // another command.
                case "tilt": Input.acceleration = new Vector3(Number(words[1]), Number(words[2]), Number(words[3])); break;
                case "spawn":
                    // A missing prefab gives null, which becomes an error message instead of a
                    // failed Instantiate.
                    GameObject prefab = (GameObject)Resources.Load(words[1]);
                    if (prefab == null) throw new ArgumentException("no prefab " + words[1]);
                    UnityEngine.Object.Instantiate(prefab, new Vector3(Number(words[2]), Number(words[3]), Number(words[4])), Quaternion.identity);
                    break;
                case "show": Show(words.Length > 1 ? string.Join(" ", words.Skip(1)) : null); break;
                case "prefs":
                    foreach (KeyValuePair<string, string> pair in PlayerPrefs.All().OrderBy(p => p.Key)) Console.WriteLine(pair.Key + " = " + pair.Value);
                    break;
                case "scene":
                    // The named scene goes into Engine.pendingLoads with a new AsyncOperation
                    // instead of loading through LoadNow, and one step follows.
                    Engine.pendingLoads.Add(new KeyValuePair<string, AsyncOperation>(words[1], new AsyncOperation()));
                    Engine.Step();
                    break;
                default: Console.WriteLine("unknown command: " + words[0]); break;
            }
        }
        catch (Exception e) when (!(e is TargetInvocationException))
        {
            // Call handles TargetInvocationException itself through Engine.Report, and the filter
            // lets any other one escape Run.
            Console.WriteLine("error: " + e.Message);
        }
    }

    /// <summary>
    /// The invariant culture means "0.5" always parses with a dot, whatever the machine's locale.
    /// </summary>
    static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

    static Type ComponentType(string name)
    {
        // Searches the types of every loaded assembly, and the first Component type with that
        // simple name wins when several share it.
        return AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
            .FirstOrDefault(t => t.Name == name && typeof(Component).IsAssignableFrom(t)) ?? throw new ArgumentException("no component " + name);
    }

    static GameObject Named(string name)
    {
        // Engine.objects is searched when GameObject.Find returns null, and an error is thrown
        // only when both fail.
        return GameObject.Find(name) ?? Engine.objects.FirstOrDefault(o => o.name == name) ?? throw new ArgumentException("no object " + name);
    }

    // call [OBJECT] Component.Method [ARG...]
    static void Call(string[] words)
    {
        // A first word that contains a dot is read as Component.Method with no object name, so
        // "call UIHandler.X 3" and "call Canvas UIHandler.X 3" both work, and an object name
        // containing a dot is taken as the method word.
        int at = words[0].Contains('.') ? 0 : 1;
        string[] target = words[at].Split('.');
        Type type = ComponentType(target[0]);
        // With no object name, the first active object in Engine.objects that has the component is
        // used.
        Component component = at == 1 ? Named(words[0]).GetComponent(type)
            : Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent(type)).FirstOrDefault(c => c != null);
        if (component == null) throw new ArgumentException("no active " + target[0]);
        string[] args = words.Skip(at + 1).ToArray();
        // Overloads are told apart only by name and parameter count, and the first public match
        // from GetMethods is taken.
        MethodInfo method = type.GetMethods().FirstOrDefault(m => m.Name == target[1] && m.GetParameters().Length == args.Length)
            ?? throw new ArgumentException("no method " + target[0] + "." + target[1] + " with " + args.Length + " arguments");
        object[] values = method.GetParameters().Select((p, i) => Convert(args[i], p.ParameterType)).ToArray();
        try
        {
            method.Invoke(component, values);
        }
        catch (TargetInvocationException e)
        {
            // The exception the method threw is unwrapped and passed to Engine.Report with a
            // "Type.Method" label.
            Engine.Report(type.Name + "." + method.Name, e.InnerException);
        }
    }

    static object Convert(string word, Type type)
    {
        if (type == typeof(string)) return word;
        if (type == typeof(GameObject)) return Named(word);
        if (typeof(Component).IsAssignableFrom(type)) return Named(word).GetComponent(type);
        // bool.Parse accepts "true" or "False" in any case; other types go through ChangeType, so
        // "3" becomes an int and "2.5" a float.
        if (type == typeof(bool)) return bool.Parse(word);
        return System.Convert.ChangeType(word, type, CultureInfo.InvariantCulture);
    }

    static void Show(string name)
    {
        if (name == null)
        {
            foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.enabled))
                Console.WriteLine(text.name + ": " + text.text);
            return;
        }
        GameObject go = Named(name);
        Console.WriteLine(go.name + " active=" + go.activeSelf + " position=" + go.transform.position + " rotation=" + go.transform.eulerAngles);
        foreach (Component c in go.components.Where(c => !(c is Transform)))
        {
            // Public instance fields, inherited ones included, are listed first, then properties
            // declared on the component's own class only, leaving out indexers.
            IEnumerable<string> fields = c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Select(f => f.Name + "=" + Describe(f.GetValue(c)))
                .Concat(c.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                    .Where(p => p.GetIndexParameters().Length == 0).Select(p => p.Name + "=" + Describe(p.GetValue(c))));
            Console.WriteLine("  " + c.GetType().Name + ": " + string.Join(", ", fields));
        }
    }

    static string Describe(object value)
    {
        // Comparing with == lets UnityEngine.Object's own equality decide when an object counts as
        // null.
        if (value is UnityEngine.Object o) return o == null ? "null" : o.name;
        // Arrays and lists print as "[a b c]", and each item goes through Describe again.
        if (value is System.Collections.IList list && !(value is string)) return "[" + string.Join(" ", list.Cast<object>().Select(Describe)) + "]";
        return value == null ? "null" : value.ToString();
    }
}
