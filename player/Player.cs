// The start: does the Unity player's part. It registers the scenes, loads MainMenu, runs the frames
// and turns typed commands into the clicks, keys and device events a person would give.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Player
{
    public static void Main()
    {
        Start();
        string line;
        // Reads one command per line until a quit is requested or input ends (ReadLine gives
        // null), then shuts the player loop down either way.
        while (!PlayerLoop.QuitRequested && (line = Console.ReadLine()) != null)
        {
            Run(line);
        }
        PlayerLoop.Quit();
    }

    /// <summary>Loads the first scene and runs until its scripts have started.</summary>
    public static void Start()
    {
        Scenes.Register();
        SceneManager.LoadScene("MainMenu");
        PlayerLoop.Frame();
        PlayerLoop.Frame();
    }

    /// <summary>Runs one command, then one frame.</summary>
    public static void Run(string line)
    {
        int hash = line.IndexOf('#');
        // Everything from a '#' on is a comment; the rest splits on any whitespace with empty
        // pieces dropped, so a blank or comment-only line has no words and returns without running
        // a frame.
        string[] words = (hash >= 0 ? line.Substring(0, hash) : line).Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;

        switch (words[0])
        {
            // click takes a path, a target such as GameObject.SetActive and then the method's
            // arguments; the call is handed to PlayerLoop.Input as a callback rather than made
            // here.
            case "click": PlayerLoop.Input(() => Click(words[1], words[2], words.Skip(3).ToArray())); break;
            case "key": PlayerLoop.PressKey(KeyCode.Escape); break;
            case "tap": PlayerLoop.PressMouseButton(0); break;
            case "frames":
                // With the frame that ends every command this gives the exact count: frames 5 runs
                // four frames here and the fifth below.
                for (int i = 1; i < int.Parse(words[1]); i++) PlayerLoop.Frame();
                break;
            case "pause": PlayerLoop.Pause(true); break;
            case "resume": PlayerLoop.Pause(false); break;
            case "offline": Application.internetReachability = NetworkReachability.NotReachable; break;
            case "online": Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork; break;
            case "load": SceneManager.LoadScene(words[1], LoadSceneMode.Additive); break;
            case "show": Show(words.Length > 1 ? words[1] : null); break;
            case "quit": Application.Quit(); break;
            // An unknown command returns early, so it advances no frame.
            default: PlayerLoop.Print("unknown command: " + words[0]); return;
        }
        PlayerLoop.Frame();
    }

    static void Click(string path, string target, string[] args)
    {
        GameObject go = GameObject.Find(path);
        // A button's OnClick holds the object it shows by reference: a closed child of a found parent.
        int slash = path.LastIndexOf('/');
        // Only a SetActive target on a path with a parent gets this second look through
        // Transform.Find, which reaches inactive children: click MainCanvas/ShopPanel
        // GameObject.SetActive true finds the closed ShopPanel under MainCanvas.
        if (go == null && target == "GameObject.SetActive" && slash > 0)
        {
            GameObject parent = GameObject.Find(path.Substring(0, slash));
            Transform child = parent == null ? null : parent.transform.Find(path.Substring(slash + 1));
            if (child != null) go = child.gameObject;
        }
        if (go == null)
        {
            PlayerLoop.Print("click: no active object " + path);
            return;
        }
        Button button = go.GetComponent<Button>();
        if (button != null && !button.interactable)
        {
            PlayerLoop.Print("click: " + path + " is not interactable");
            return;
        }
        // A button's OnClick may call a component's method or the object's own, as SetActive.
        string[] parts = target.Split('.');
        // GameObject means the object itself; any other first part is a component type name looked
        // up on it, and the method used is the first public one with that name and argument count.
        object component = parts[0] == "GameObject" ? go : (object)go.GetComponent(parts[0]);
        MethodInfo method = component == null ? null : component.GetType().GetMethods()
            .FirstOrDefault(m => m.Name == parts[1] && m.GetParameters().Length == args.Length);
        if (method == null)
        {
            PlayerLoop.Print("click: " + path + " has no " + target + " taking " + args.Length + " arguments");
            return;
        }
        // Each argument string is converted to its parameter's type with invariant culture, so
        // true becomes a bool and 0.5 a float whatever the machine's locale.
        object[] values = method.GetParameters()
            .Select((p, i) => Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
        method.Invoke(component, values);
    }

    static void Show(string path)
    {
        if (path != null)
        {
            GameObject go = GameObject.Find(path);
            if (go == null) PlayerLoop.Print("show: no active object " + path);
            else Show(go.transform, 0);
            return;
        }
        // With no path every root Transform is printed as a tree; an inactive root such as Prefabs
        // prints nothing, since the tree walk stops at inactive objects.
        foreach (UnityEngine.Object o in UnityEngine.Object.FindObjectsOfType(typeof(Transform)))
        {
            if (((Transform)o).parent == null) Show((Transform)o, 0);
        }
    }

    static void Show(Transform t, int depth)
    {
        // An inactive object and its whole subtree are left out, so closed panels vanish from the
        // listing.
        if (!t.gameObject.activeInHierarchy) return;
        // Two spaces of indent per level of depth.
        var line = new StringBuilder(new string(' ', depth * 2) + t.name);
        Text text = t.GetComponent<Text>();
        if (text != null) line.Append(" \"" + text.text + "\"");
        Image image = t.GetComponent<Image>();
        if (image != null && image.enabled)
            line.Append(" [" + (image.sprite != null ? image.sprite.name : "no sprite") + (image.fillAmount < 1f ? " fill " + image.fillAmount.ToString("0.##", CultureInfo.InvariantCulture) : "") + "]");
        Toggle toggle = t.GetComponent<Toggle>();
        if (toggle != null) line.Append(toggle.isOn ? " (on)" : " (off)");
        Button button = t.GetComponent<Button>();
        if (button != null && !button.interactable) line.Append(" (disabled)");
        PlayerLoop.Print(line.ToString());
        for (int i = 0; i < t.childCount; i++) Show(t.GetChild(i), depth + 1);
    }
}
