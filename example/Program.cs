/*
 * Main registers the scene builders, points player prefs at a file under the user's application
 * data folder and loads "Loading". It then echoes each input line and hands it to Run. Run splits
 * the line into words and drives the engine: time passes, keys are held, clicks and messages are
 * sent, trigger contacts are faked, and objects are printed. Input errors of the filtered
 * exception types print their message and the loop reads on, while any other exception ends the
 * program.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// The start: does the engine's part for the game's scripts. It loads the scenes, runs the frames
// and takes the player's input as typed commands, one a line, until the input ends.
public static class Program
{
    static readonly string PrefsFile = Path.Combine(
        Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "adventure-game", "PlayerPrefs.txt");

    public static void Main()
    {
        Scenes.Register();
        Engine.UsePrefsFile(PrefsFile);
        Engine.LoadScene("Loading");
        for (string line; (line = Console.ReadLine()) != null;)
        {
            Console.WriteLine("> " + line);
            // Missing words give IndexOutOfRangeException, bad numbers FormatException or
            // OverflowException, unknown names ArgumentException from Enum.Parse or Find, and
            // unconvertible arguments InvalidCastException; all of these are caught below.
            try
            {
                Run(line);
            }
            catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException || e is InvalidCastException || e is OverflowException)
            {
                Console.WriteLine(e.Message);
            }
        }
    }

    public static void Run(string command)
    {
        // RemoveEmptyEntries drops repeated spaces, so a blank line gives no words, FirstOrDefault
        // yields null and the null case ignores it.
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case "wait":
                Engine.Run(Seconds(words[1]));
                break;
            case "hold":
                // Uppercasing lets "hold d 2" parse as KeyCode.D; a name outside the enum throws
                // ArgumentException.
                KeyCode key = Enum.Parse<KeyCode>(words[1].ToUpperInvariant());
                Engine.Hold(key);
                Engine.Run(Seconds(words[2]));
                Engine.Release(key);
                // Runs one frame with the key already released before the command ends.
                Engine.Frame();
                break;
            case "click":
                Engine.Click();
                Engine.Frame();
                break;
            case "send":
                // Words past the method are joined again, so "send X M a b" passes "a b"; with
                // only three words the argument is null.
                Send(Find(words[1]), words[2], words.Length > 3 ? string.Join(' ', words.Skip(3)) : null);
                break;
            case "enter":
            case "exit":
                string message = words[0] == "enter" ? "OnTriggerEnter2D" : "OnTriggerExit2D";
                // Fakes the physics callback: the named object's Collider2D goes to
                // OnTriggerEnter2D or OnTriggerExit2D on the character that GameManager.manager
                // holds.
                GameManager.manager.charactor.SendMessage(message, Find(words[1]).GetComponent<Collider2D>());
                break;
            case "show":
                // The name is rejoined so that names with spaces, such as "Main Camera", can be
                // shown.
                if (words.Length > 1)
                    ShowValues(Find(string.Join(' ', words.Skip(1))));
                else
                    foreach (Transform root in Roots())
                        ShowTree(root, 0);
                break;
            case null:
                break;
            default:
                Console.WriteLine("commands: wait S | hold K S | click | send O M [A] | enter O | exit O | show [O]");
                break;
        }
    }

    static float Seconds(string word)
    {
        // InvariantCulture makes "0.5" mean half a second whatever the machine's locale.
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    static GameObject Find(string name)
    {
        return GameObject.Find(name) ?? throw new ArgumentException("no active object " + name);
    }

    // Calls the method on the object's scripts as a button, pointer or animation event would, with
    // the word turned into what the method takes.
    static void Send(GameObject target, string method, string word)
    {
        // Takes the first method with this name and at most one parameter on any script of the
        // target, public or not; its parameter decides how the word is converted, and that
        // parameter is null when the method has none or no method matches.
        ParameterInfo parameter = target.GetComponents<MonoBehaviour>()
            .SelectMany(c => c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            .Where(m => m.Name == method && m.GetParameters().Length <= 1)
            .Select(m => m.GetParameters().FirstOrDefault()).FirstOrDefault();
        Type type = parameter?.ParameterType;
        // Enums parse by member name, components and GameObjects are looked up on the active
        // object the word names, strings pass as they are, and anything else goes through
        // ChangeType, so "3" becomes 3 for an int parameter; without a word or a parameter the
        // message carries null.
        object value = word == null || type == null ? null
            : type.IsEnum ? Enum.Parse(type, word)
            : typeof(Component).IsAssignableFrom(type) ? Find(word).GetComponent(type)
            : type == typeof(string) ? word
            : type == typeof(GameObject) ? Find(word)
            : Convert.ChangeType(word, type, CultureInfo.InvariantCulture);
        target.SendMessage(method, value);
    }

    static Transform[] Roots()
    {
        // Only active root objects are listed, so an inactive root hides its whole subtree.
        return Engine.Objects.Where(g => g.activeSelf && g.transform.parent == null).Select(g => g.transform).ToArray();
    }

    static void ShowTree(Transform t, int depth)
    {
        Text text = t.GetComponent<Text>();
        Image image = t.GetComponent<Image>();
        // Each level indents two spaces, with a Text's content following in quotes and an Image's
        // sprite name in brackets, e.g. "    InteractiveButton [define]" at depth 2.
        Console.WriteLine(new string(' ', depth * 2) + t.name
            + (text ? " \"" + text.text + "\"" : "")
            + (image && image.sprite ? " [" + image.sprite.name + "]" : ""));
        for (int i = 0; i < t.childCount; i++)
            if (t.GetChild(i).gameObject.activeSelf)
                ShowTree(t.GetChild(i), depth + 1);
    }

    static void ShowValues(GameObject g)
    {
        ShowTree(g.transform, 0);
        Console.WriteLine("at " + g.transform.position + " scale " + g.transform.localScale);
        // Lists each component except Transform with its public instance fields and unindexed
        // properties, leaving out members declared by Component, Behaviour and Object, apart from
        // enabled.
        foreach (Component c in g.GetComponents<Component>().Where(c => !(c is Transform)))
        {
            Console.WriteLine("  " + c.GetType().Name);
            foreach (MemberInfo member in c.GetType().GetMembers(BindingFlags.Instance | BindingFlags.Public)
                .Where(m => m is FieldInfo || m is PropertyInfo p && p.GetIndexParameters().Length == 0)
                .Where(m => m.DeclaringType != typeof(Component) && (m.DeclaringType != typeof(Behaviour) || m.Name == "enabled") && m.DeclaringType != typeof(UnityEngine.Object)))
            {
                object value = member is FieldInfo f ? f.GetValue(c) : ((PropertyInfo)member).GetValue(c);
                // Strings are IEnumerable too; they are excluded so that text prints whole rather
                // than as a list of characters.
                if (value is IEnumerable list && !(value is string))
                    value = "[" + string.Join(", ", list.Cast<object>()) + "]";
                Console.WriteLine("    " + member.Name + " = " + value);
            }
        }
    }
}
