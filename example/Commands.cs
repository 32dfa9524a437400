// The typed commands of the example, each doing what Unity would do for the player's input.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Commands
{
    /// <summary>
    /// The number of StandInHost.Errors entries already printed; it persists across Run calls so
    /// each error is printed once.
    /// </summary>
    static int errorsShown;

    public static void Run(string line, TextWriter output)
    {
        // An empty line leaves words empty, so words[0] throws and the catch prints "cannot : ..."
        // for it.
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // The name is taken first so that a scene change made by any command, such as a clicked
        // handler, is reported, not only one made by "scene".
        string sceneBefore = SceneManager.GetActiveScene().name;
        try
        {
            switch (words[0])
            {
                case "scene":
                    int index;
                    // "scene 2" loads build index 2, while a word that is not a number, such as
                    // "scene Arcade", loads by name.
                    if (int.TryParse(words[1], out index)) SceneManager.LoadScene(index);
                    else SceneManager.LoadScene(words[1]);
                    StandInHost.Frame();
                    break;
                case "click": Click(words[1], words.Length > 2 ? words[2] : null); break;
                case "tap": Tap(words[1]); break;
                case "press": StandInHost.Press(Number(words[1]), Number(words[2])); break;
                case "drag": StandInHost.Drag(Number(words[1]), Number(words[2])); break;
                case "release": StandInHost.Release(); break;
                // The parse ignores case, so "key space" matches KeyCode.Space.
                case "key": StandInHost.Key((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true)); break;
                case "wait": StandInHost.Wait(Number(words[1])); break;
                case "show": Show(output); break;
                case "prefs":
                    foreach (var pref in StandInHost.Prefs) output.WriteLine(pref.Key + " = " + pref.Value);
                    break;
                case "quit": Application.Quit(); break;
                default: output.WriteLine("unknown command: " + words[0]); break;
            }
        }
        catch (Exception e) when (!(e is TargetInvocationException))
        {
            output.WriteLine("cannot " + line.Trim() + ": " + e.Message);
        }
        if (SceneManager.GetActiveScene().name != sceneBefore)
        {
            output.WriteLine("scene: " + SceneManager.GetActiveScene().name);
        }
        PrintErrors(output);
    }

    public static void PrintErrors(TextWriter output)
    {
        for (; errorsShown < StandInHost.Errors.Count; errorsShown++)
        {
            output.WriteLine("error: " + StandInHost.Errors[errorsShown]);
        }
        // If the list is now shorter than the count already printed, the counter restarts at 0, so
        // the next call prints the list from its start.
        if (errorsShown > StandInHost.Errors.Count) errorsShown = 0;
    }

    static float Number(string word)
    {
        // The invariant culture makes "0.5" parse with a dot on any system locale.
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    // A button's onClick: a public handler of the active component of that class, then a frame.
    static void Click(string target, string arg)
    {
        string[] parts = target.Split('.');
        // The target reads Class.Method, and the class is looked up in MenuUI's assembly; a target
        // with no dot throws on parts[1].
        Type type = typeof(MenuUI).Assembly.GetType(parts[0]);
        UnityEngine.Object component = UnityEngine.Object.FindObjectOfType(type);
        if (component == null) throw new Exception("no active " + parts[0]);
        // The first public method with that name is taken; if there is none, First throws.
        MethodInfo method = type.GetMethods().First(m => m.Name == parts[1]);
        // Every parameter is converted from the same argument word, so a handler taking one int
        // receives 3 from "click Class.Method 3"; a handler with no parameters gets an empty
        // array.
        object[] values = method.GetParameters()
            .Select(p => Convert.ChangeType(arg, p.ParameterType, CultureInfo.InvariantCulture))
            .ToArray();
        try
        {
            method.Invoke(component, values);
        }
        catch (TargetInvocationException e)
        {
            // A handler's own exception is logged rather than ending the command, and the frame
            // below still runs.
            Debug.LogError(e.InnerException.ToString());
        }
        StandInHost.Frame();
    }

    // A tap: press and release on the screen point where the main camera shows the object.
    static void Tap(string name)
    {
        // GameObject.Find returns only active objects, hence the "no active" message.
        GameObject target = GameObject.Find(name);
        if (target == null) throw new Exception("no active " + name);
        // Only the x and y of the screen point are used; the press and release come with no wait
        // between them.
        Vector3 screen = Camera.main.WorldToScreenPoint(target.transform.position);
        StandInHost.Press(screen.x, screen.y);
        StandInHost.Release();
    }

    static void Show(TextWriter output)
    {
        foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
        {
            // A null text prints as empty, and newlines are escaped so each text stays on one
            // output line.
            output.WriteLine(text.gameObject.name + ": " + (text.text ?? "").Replace("\n", "\\n"));
        }
    }
}
