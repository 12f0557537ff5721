// The start: builds the scene, then runs frames and reads commands, one a line, from standard input.
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    private static Vector2 s_touchPosition;

    public static void Main(string[] args)
    {
        // With no argument the data folder is "persistent"; SceneLoader.Load hands it to
        // Application.persistentDataPath before the scene wakes.
        SceneLoader.Load(args.Length > 0 ? args[0] : "persistent");
        string line;
        // The loop ends when standard input ends, when ReadLine gives null, and then quits the
        // application; a "quit" command returns earlier instead.
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                // Run gives false only for "quit", which has already called Application.Quit, so
                // Main returns without calling it a second time.
                if (!Run(line))
                {
                    return;
                }
            }
            catch (Exception e)
            {
                // A command with too few words, such as "tap" alone, or with a number that does
                // not parse throws here; the error is printed and the next line is read.
                Console.WriteLine("error: " + e);
            }
        }
        Application.Quit();
    }

    /// <summary>
    /// Runs one command; false after quit.
    /// </summary>
    public static bool Run(string line)
    {
        // RemoveEmptyEntries makes a blank or all-space line an empty array, so FirstOrDefault
        // gives null and the null case does nothing.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case null:
                break;
            case "tap":
                // For example "tap GameScene.OnSkip 1" calls OnSkip on the second GameScene found;
                // without an index the first is used.
                Tap(words[1], words.Length > 2 ? int.Parse(words[2]) : 0);
                break;
            case "touch":
            case "move":
                s_touchPosition = new Vector2(float.Parse(words[1]), float.Parse(words[2]));
                Touch(words[0] == "touch" ? TouchPhase.Began : TouchPhase.Moved);
                break;
            case "release":
                Touch(TouchPhase.Ended);
                break;
            case "wait":
                // The seconds are turned into frames at 60 per second: "wait 0.5" runs 30 frames,
                // and anything under 1/120 of a second or negative runs none.
                for (int i = (int)Math.Round(double.Parse(words[1]) * 60); i > 0; i--)
                {
                    Application.RunFrame(SceneLoader.FrameTime);
                }
                break;
            case "show":
                Show();
                break;
            case "quit":
                Application.Quit();
                return false;
            default:
                Console.WriteLine("unknown command: " + line + " (tap, touch, move, release, wait, show, quit)");
                break;
        }
        return true;
    }

    private static void Touch(TouchPhase phase)
    {
        // The touch is set, then exactly one frame runs, so a drag needs one "move" for each step.
        Input.SetTouch(new UnityEngine.Touch { phase = phase, position = s_touchPosition });
        Application.RunFrame(SceneLoader.FrameTime);
    }

    /// <summary>
    /// Calls a public method of the n-th component of a type, as a button's On Click would.
    /// </summary>
    private static void Tap(string target, int index)
    {
        // "Type.Method" splits into two parts and "Type.Method<Arg>" into four ("Type", "Method",
        // "Arg", ""), so a length above 2 asks for the generic overload and parts[2] names its
        // type argument.
        string[] parts = target.Split('.', '<', '>');
        Assembly game = typeof(GameMgr).Assembly;
        Type type = game.GetType(parts[0]);
        MethodInfo method = type?.GetMethods().FirstOrDefault(m => m.Name == parts[1] && m.IsGenericMethod == parts.Length > 2);
        // Inactive objects are included, and an index past the end gives null, which reports
        // nothing to tap.
        Component component = type == null ? null : UnityEngine.Object.FindObjectsOfType(type, true).ElementAtOrDefault(index) as Component;
        if (method == null || component == null)
        {
            Console.WriteLine("nothing to tap: " + target + " " + index);
            return;
        }
        Button button = component.GetComponent<Button>();
        // Only a Button on the same object can refuse; a component on an object without a Button
        // is called regardless.
        if (button != null && !button.interactable)
        {
            Console.WriteLine("refused: " + target + " " + index + " is not interactable");
            return;
        }
        if (method.IsGenericMethod)
        {
            method = method.MakeGenericMethod(game.GetType(parts[2]));
        }
        // Each parameter gets its declared default; one without a default gets DBNull.Value, so
        // Invoke throws and Main prints the error.
        object result = method.Invoke(component, method.GetParameters().Select(p => p.DefaultValue).ToArray());
        if (method.ReturnType != typeof(void))
        {
            Console.WriteLine(target + " returned " + (result is ICollection list ? list.Count + " items" : result ?? "null"));
        }
    }

    /// <summary>
    /// The shown scene's active objects as a tree, with texts, disabled buttons and the piece.
    /// </summary>
    private static void Show()
    {
        // GetComponentsInChildren without includeInactive skips scenes whose objects are inactive,
        // so only the scenes on show are printed.
        foreach (OGBaseScene scene in UnityEngine.Object.FindObjectOfType<OGSceneMgr>().GetComponentsInChildren<OGBaseScene>())
        {
            Show(scene.transform, 0);
        }
        Player player = UnityEngine.Object.FindObjectOfType<Player>();
        if (player != null)
        {
            Console.WriteLine("piece at " + player.transform.position);
        }
    }

    private static void Show(Transform transform, int depth)
    {
        Text text = transform.GetComponent<Text>();
        Button button = transform.GetComponent<Button>();
        Console.WriteLine(new string(' ', depth * 2) + transform.name + (text != null ? " \"" + text.text + "\"" : string.Empty) + (button != null && !button.interactable ? " (disabled)" : string.Empty));
        foreach (Transform child in transform)
        {
            // Children that are not active themselves are skipped together with their whole
            // subtree.
            if (child.gameObject.activeSelf)
            {
                Show(child, depth + 1);
            }
        }
    }
}
