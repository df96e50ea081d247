/*
 * Runs the game from a console: Launch clears the static fields of the game's and engine's
 * assemblies, registers the two scene builders and loads scene 0, then Main hands each typed line
 * to Execute until "quit" or the end of input. Execute handles wait, screen and key itself and
 * passes any other word to Click, which finds an active script by its type name and calls one of
 * its public methods through reflection, with at most one converted argument. Apart from wait,
 * screen and lines rejected while parsing, each command ends with one Engine.Frame.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: does Unity's part for this game and no more. Loads scene 0 or 1, runs frames and turns typed
/// commands into the clicks a player makes.
/// </summary>
public static class Host
{
    public static void Main()
    {
        Launch();
        Console.WriteLine("Scene 0. Commands: Type.Method [argument] | wait SECONDS | screen | key Escape | quit");
        string line;
        // ReadLine gives null at the end of input, which ends the loop without Engine.Quit; only a
        // typed quit calls it.
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim() == "quit")
            {
                Engine.Quit();
                return;
            }
            var output = Execute(line);
            if (output.Length > 0) Console.WriteLine(output);
        }
    }

    /// <summary>A fresh start of the game's process at scene 0, as the installed game starts.</summary>
    public static void Launch()
    {
        foreach (var type in typeof(PlayerSaves).Assembly.GetTypes().Concat(typeof(Engine).Assembly.GetTypes()))
        foreach (var f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        {
            // The singletons, the store and the events of the last run are gone with its process.
            bool own = f.FieldType.Assembly == typeof(PlayerSaves).Assembly || f.FieldType.Assembly == typeof(Engine).Assembly;
            // Readonly and const fields are skipped, as are types with open generic parameters,
            // whose static fields can't be set through reflection; of the rest, only fields typed
            // by one of the two assemblies or by a delegate are cleared.
            if (!f.IsInitOnly && !f.IsLiteral && !type.ContainsGenericParameters && (own || typeof(Delegate).IsAssignableFrom(f.FieldType)))
                f.SetValue(null, null);
        }
        Engine.Reset();
        Engine.Scenes = new Func<int, GameObject[]>[] { Scenes.StartMenuScene, Scenes.GameScene };
        Engine.LoadNow(0);
        Engine.Frame();
    }

    /// <summary>One command of the player; the frame after it runs. Returns what it prints.</summary>
    public static string Execute(string line)
    {
        line = line.Trim();
        if (line.Length == 0) return "";
        var space = line.IndexOf(' ');
        var word = space < 0 ? line : line.Substring(0, space);
        // Only the first space splits, so "Type.Method two words" passes the argument "two words";
        // with no space the argument is null.
        var argument = space < 0 ? null : line.Substring(space + 1).Trim();
        string output = "";
        switch (word)
        {
            case "wait":
                // A bad number returns at once, so no frame runs for it.
                if (!float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds)) return "wait needs seconds, not '" + argument + "'";
                Engine.Run(seconds);
                return "";
            case "screen":
                return Screen();
            case "key":
                if (!Enum.TryParse<KeyCode>(argument, out var key)) return "no key '" + argument + "'";
                Engine.PressKey(key);
                break;
            default:
                output = Click(word, argument);
                break;
        }
        Engine.Frame();
        return output;
    }

    static string Click(string target, string argument)
    {
        var dot = target.IndexOf('.');
        if (dot < 0) return "unknown command: " + target;
        var typeName = target.Substring(0, dot);
        var methodName = target.Substring(dot + 1);
        // Matches the exact runtime type name, namespace ignored, and only on active objects, so a
        // script on a hidden panel or under the prefab holder can't be clicked.
        var component = Engine.Behaviours().FirstOrDefault(b => b.GetType().Name == typeName && b.gameObject.activeInHierarchy);
        if (component == null) return "no " + typeName + " in scene " + Engine.SceneIndex;
        // Inherited Unity methods are left out. Among methods of that name, the first that fits
        // wins: with no argument every parameter must be optional, with one argument at most one
        // may be required.
        var method = component.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
            .Where(m => m.Name == methodName && m.DeclaringType.Assembly == component.GetType().Assembly)
            .FirstOrDefault(m => m.GetParameters().Count(p => !p.IsOptional) <= (argument == null ? 0 : 1)
                                 && m.GetParameters().Length >= (argument == null ? 0 : 1));
        if (method == null) return "no " + target + (argument == null ? "()" : "(argument)");
        var parameters = method.GetParameters();
        try
        {
            // The argument goes to the first parameter and the rest take their defaults, e.g.
            // Pick(int n, bool fast = false) with "Pick 3" is called as Pick(3, false).
            var values = parameters.Select((p, i) => i == 0 && argument != null ? Convert(argument, p.ParameterType) : p.DefaultValue).ToArray();
            method.Invoke(component, values);
        }
        catch (TargetInvocationException e)
        {
            Engine.Errors.Add(e.InnerException);
            return e.InnerException.ToString();
        }
        catch (Exception e) when (e is FormatException || e is OverflowException || e is InvalidCastException)
        {
            return "can't read '" + argument + "' as " + parameters[0].ParameterType.Name + ": " + e.Message;
        }
        return "";
    }

    static object Convert(string text, Type type)
    {
        // bool.Parse takes true or false in any case; other types go through ChangeType, which
        // reads "3" as an int but throws InvalidCastException for an enum parameter, caught in
        // Click.
        if (type == typeof(string)) return text;
        if (type == typeof(bool)) return bool.Parse(text);
        if (type == typeof(float)) return float.Parse(text, CultureInfo.InvariantCulture);
        return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }

    /// <summary>What the player sees: the text of every Text whose object is active and not on a hidden canvas.</summary>
    public static string Screen()
    {
        var lines = new StringBuilder();
        foreach (var go in Engine.All().Where(Visible))
        if (go.GetComponent<Text>() is Text text && text.enabled && !string.IsNullOrEmpty(text.text))
            lines.AppendLine(Path(go.transform) + ": " + text.text.Replace("\n", " / "));
        return lines.ToString().TrimEnd();
    }

    static bool Visible(GameObject go)
    {
        if (!go.activeInHierarchy) return false;
        // Walks from the object up to its root: a disabled Canvas anywhere on the way hides it,
        // and so does a child named like a bool of its parent's Animator while that bool is false,
        // as with the bottom panels under Knopki.
        for (Transform t = go.transform; t != null; t = t.parent)
            if ((t.gameObject.GetComponent<Canvas>() is Canvas c && !c.enabled)
                || (t.parent?.gameObject.GetComponent<Animator>() is Animator a && a.HasBool(t.gameObject.name) && !a.GetBool(t.gameObject.name)))
                return false;
        return true;
    }

    static string Path(Transform t) => t.parent == null ? t.gameObject.name : Path(t.parent) + "/" + t.gameObject.name;
}
