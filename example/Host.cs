/*
 * Drives the engine from text commands, one line at a time. Load resets the engine, then builds a
 * level through SceneBuilder and registers it, so a level load requested during a frame rebuilds
 * the scene the same way. Run parses a command, places the pointer or presses and releases it,
 * then advances one or more frames. Click looks up a component type by name and invokes one of its
 * public methods with arguments parsed from the remaining words, as a UI button would. Show and
 * State read the scene by reflection and print it; State reads the board, hand, texts and active
 * panels.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the engine's part: loads a level, runs frames, turns commands into pointer and button
/// input, and prints what the screen would show.
/// </summary>
public static class Host
{
    /// <summary>A fresh engine with level loaded; later level loads build through SceneBuilder too.</summary>
    public static void Load(int level)
    {
        // Reset ends the previous scene first, so none of its objects survive into the new build.
        Engine.Reset();
        // Engine.Frame calls buildLevel after ending the scene on a level load; left null, a load
        // would leave an empty scene.
        Engine.buildLevel = SceneBuilder.Build;
        SceneBuilder.Build(level);
    }

    /// <summary>Runs one command; false when the host should stop.</summary>
    public static bool Run(string line)
    {
        // Splitting on spaces and tabs with empty pieces dropped turns "  press 1 2" into press,
        // 1, 2; a blank line yields no words and is skipped.
        string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return true;
        switch (words[0])
        {
            case "press":
                // The pointer moves before the press, so the press lands at the new point within
                // the same frame.
                Point(words);
                Input.Press();
                Engine.Frame();
                break;
            case "move":
                Point(words);
                Engine.Frame();
                break;
            case "release":
                Input.Release();
                Engine.Frame();
                break;
            case "wait":
                // Counts frames rather than game time: "wait 0.5" gives round(0.5 × 60) = 30
                // frames, which cover only 0.25 s of game time when Time.timeScale is 0.5. The
                // loop stops early once Engine.quit is set.
                int frames = (int)Math.Round(Number(words[1]) / Engine.frameTime);
                for (int i = 0; i < frames && !Engine.quit; i++) Engine.Frame();
                break;
            case "click":
                Click(words);
                Engine.Frame();
                break;
            case "show":
                // The rest of the line is one name, so "show Main Camera" finds the object named
                // Main Camera.
                Console.WriteLine(Show(string.Join(" ", words.Skip(1))));
                break;
            case "seed":
                // The seed is parsed as a float and truncated, so "seed 3.7" seeds with 3.
                UnityEngine.Random.InitState((int)Number(words[1]));
                break;
            case "quit":
                return false;
            default:
                Console.WriteLine("unknown command: " + words[0]);
                break;
        }
        // Besides the quit command, a script that sets Engine.quit during these frames also stops
        // the host.
        return !Engine.quit;
    }

    /// <summary>The first component of type T in the scene, on an active object or not.</summary>
    public static T Find<T>() where T : Component { return (T)Find(typeof(T)); }

    /// <summary>
    /// Objects are walked in creation order, inactive ones included, so the first match is on the
    /// earliest-created object; instances of subclasses match too.
    /// </summary>
    static Component Find(Type type)
    {
        foreach (GameObject go in Engine.Objects)
            foreach (Component c in go.GetComponents<Component>())
                if (type.IsInstanceOfType(c)) return c;
        return null;
    }

    /// <summary>
    /// The invariant culture makes "0.5" parse the same under any system locale.
    /// </summary>
    static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

    // The pointer over the board-plane point (X, 0, Z).
    static void Point(string[] words)
    {
        Input.mousePosition = Camera.main.WorldToScreenPoint(new Vector3(Number(words[1]), 0, Number(words[2])));
        // Only the screen x and y are kept, as for a real pointer.
        Input.mousePosition.z = 0;
    }

    static Type ScriptType(string name)
    {
        // The game's assembly is searched before the engine's, and names are matched without
        // namespace; only Component types qualify.
        foreach (Assembly a in new[] { typeof(mapArray3D).Assembly, typeof(GameObject).Assembly })
            foreach (Type t in a.GetTypes())
                if (t.Name == name && typeof(Component).IsAssignableFrom(t)) return t;
        return null;
    }

    // What a UI button does: a public method of the first component of that type.
    static void Click(string[] words)
    {
        Type type = ScriptType(words[1]);
        Component target = type == null ? null : Find(type);
        // The overload is chosen by name and by a parameter count equal to the words after the
        // method name. For example, "click T M 5" asks for an M with one parameter, and the first
        // such method in GetMethods order wins.
        MethodInfo method = type?.GetMethods().FirstOrDefault(m => m.Name == words[2] && m.GetParameters().Length == words.Length - 3);
        if (target == null || method == null)
        {
            Console.WriteLine("no button: " + string.Join(" ", words.Skip(1)));
            return;
        }
        ParameterInfo[] parameters = method.GetParameters();
        object[] args = new object[parameters.Length];
        for (int i = 0; i < args.Length; i++)
        {
            string word = words[3 + i];
            Type p = parameters[i].ParameterType;
            // Words are converted by parameter type. An int truncates a parsed float, so "2.9"
            // gives 2; a GameObject is looked up by object name. Any other type is found as a
            // component whose type is named by the word, or else by the parameter type itself.
            if (p == typeof(int)) args[i] = (int)Number(word);
            else if (p == typeof(float)) args[i] = Number(word);
            else if (p == typeof(bool)) args[i] = bool.Parse(word);
            else if (p == typeof(GameObject)) args[i] = Engine.Find(word);
            else args[i] = Find(ScriptType(word) ?? p);
        }
        try
        {
            // Only exceptions thrown inside the invoked method are caught and printed; Run still
            // advances a frame afterwards.
            method.Invoke(target, args);
        }
        catch (TargetInvocationException e)
        {
            Console.WriteLine(e.InnerException);
        }
    }

    /// <summary>The public fields and properties of the components on object name, or of an engine settings class.</summary>
    public static string Show(string name)
    {
        StringBuilder text = new StringBuilder();
        GameObject go = Engine.Find(name);
        if (go != null)
        {
            text.AppendLine(name + (go.activeInHierarchy ? "" : " (inactive)") + " at " + go.transform.position);
            foreach (Component c in go.GetComponents<Component>())
            {
                text.AppendLine("  " + c.GetType().Name);
                // DeclaredOnly leaves out inherited members such as name and transform, so each
                // script lists only its own public state; indexers are skipped because they need
                // arguments.
                foreach (MemberInfo m in c.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                    if (m is FieldInfo || m is PropertyInfo p && p.GetIndexParameters().Length == 0)
                        text.AppendLine("    " + m.Name + " = " + Format(m is FieldInfo f ? f.GetValue(c) : ((PropertyInfo)m).GetValue(c)));
                // enabled is declared on Behaviour, so DeclaredOnly hides it; it is added here for
                // every Behaviour.
                if (c is Behaviour b) text.AppendLine("    enabled = " + b.enabled);
            }
            return text.ToString().TrimEnd();
        }
        // When no object has the name, it is tried as a static engine class: "show Time" looks up
        // UnityEngine.Time and prints its static fields and properties, skipping constants.
        Type settings = typeof(GameObject).Assembly.GetType("UnityEngine." + name);
        if (settings == null) return "nothing named " + name;
        text.AppendLine(name);
        foreach (MemberInfo m in settings.GetMembers(BindingFlags.Public | BindingFlags.Static))
            if (m is FieldInfo f && !f.IsLiteral || m is PropertyInfo)
                text.AppendLine("    " + m.Name + " = " + Format(m is FieldInfo fi ? fi.GetValue(null) : ((PropertyInfo)m).GetValue(null)));
        return text.ToString().TrimEnd();
    }

    static string Format(object value)
    {
        // Engine objects print by name, falling back to the type name. A destroyed one compares
        // equal to null and prints "null".
        if (value is UnityEngine.Object o) return o == null ? "null" : o.name ?? o.GetType().Name;
        if (value == null) return "null";
        // A multi-dimensional array prints only its size, for example a 5 by 5 grid prints [5x5].
        // Other collections print their items recursively; strings are excluded because they are
        // enumerable too.
        if (value is Array a && a.Rank > 1) return "[" + string.Join("x", Enumerable.Range(0, a.Rank).Select(a.GetLength)) + "]";
        if (value is IEnumerable e && !(value is string)) return "[" + string.Join(", ", e.Cast<object>().Select(Format)) + "]";
        return value.ToString();
    }

    /// <summary>The board (row j = 4 first), the hand, the texts, the time scale and the active panels and buttons.</summary>
    public static string State()
    {
        mapArray3D map = Find<mapArray3D>();
        // An empty first cell means the board has not been dealt yet.
        if (map == null || map.Map[0, 0] == null) return "no board";
        StringBuilder text = new StringBuilder();
        // Rows print from j = 4 down to 0, so j grows upward in the text. Each cell shows its
        // rank, # for a stop node, or . when empty.
        for (int j = 4; j >= 0; j--)
        {
            text.Append(j + " |");
            for (int i = 0; i < 5; i++)
            {
                node3D node = map.Map[i, j];
                text.Append(' ').Append(node.Rang > 0 ? node.Rang.ToString() : node.GOStopNode != null ? "#" : ".");
            }
            text.AppendLine();
        }
        // Empty hand slots are skipped.
        text.AppendLine("hand: " + string.Join(", ", map.thisCube.Where(c => c != null).Select(c => c.GetComponent<cube>().Rang + " at " + c.transform.position)));
        // The record prints as "-" while its label is inactive.
        text.AppendLine("score " + map.CountBounsText.text
            + ", record " + (map.recordCountBoun.activeInHierarchy ? map.recordCountBoun.GetComponent<Text>().text : "-")
            + ", crystals " + map.countAlmaz.text
            + ", time scale " + Time.timeScale);
        GameObject canvas = Engine.Find("Canvas");
        text.Append("active:");
        // Lists the visible panels and buttons: every active object under the Canvas, except the
        // Canvas itself and text labels.
        foreach (GameObject go in Engine.Objects)
            if (go.activeInHierarchy && go != canvas && go.GetComponent<Text>() == null && Under(go, canvas)) text.Append(' ').Append(go.name);
        return text.ToString();
    }

    /// <summary>
    /// Walks up through every ancestor, so any depth counts; an object is not under itself.
    /// </summary>
    static bool Under(GameObject go, GameObject root)
    {
        for (Transform t = go.transform.parent; t != null; t = t.parent)
            if (t.gameObject == root) return true;
        return false;
    }
}
