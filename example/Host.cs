// Stand-in for the Unity player: registers the scenes and prefabs, loads studystart and runs the
// game on typed commands, one a line, from standard input or from the file named as the argument.
// It ends at the end of the input or when the game quits. README.md lists the commands.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Reads one command per line from the file named by the first argument, or else from standard
/// input, and turns each command into input state, frame steps or direct calls on scene objects.
/// Main starts a fresh engine with the first scene loaded, then passes each line to Run until the
/// input ends or the game asks to quit. Run splits the line into words and dispatches on the first
/// one, printing any exception as an error line so that a bad command does not stop the loop.
/// Object and Get look names up through Scenes and throw when nothing matches.
/// </summary>
public static class Host
{
    public static void Main(string[] args)
    {
        Start();
        TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
        string line;
        while (!EngineHost.QuitRequested && (line = input.ReadLine()) != null)
        {
            Run(line);
        }
    }

    /// <summary>A fresh engine with the scenes registered; studystart is loaded and has run its first frame.</summary>
    public static void Start()
    {
        EngineHost.Reset();
        Scenes.Register();
        Application.LoadLevel("studystart");
        // The engine carries out a pending level load at the end of a frame, so the scene's Start
        // and first Update need the second frame.
        EngineHost.RunFrames(2);
    }

    /// <summary>Runs one command; a wrong one prints an error and the game goes on.</summary>
    public static void Run(string line)
    {
        // A null separator array splits at any whitespace, and empty entries are dropped, so a
        // blank line gives no words and falls into the empty case.
        string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (words.Length == 0 ? string.Empty : words[0])
            {
                case "":
                    break;
                case "frames":
                    EngineHost.RunFrames(int.Parse(words[1], CultureInfo.InvariantCulture));
                    break;
                case "mouse":
                    EngineHost.SetMouse(Number(words[1]), Number(words[2]));
                    break;
                case "press":
                case "release":
                    // This only sets the held state and runs no frame, so scripts see the change
                    // on the next frames command.
                    EngineHost.SetMouseButton(words[0] == "press");
                    break;
                case "stroke":
                    // Each x y pair moves the mouse and runs one frame with the button held, and a
                    // trailing odd number is ignored. For example, "stroke 10 20 30 40" gives held
                    // frames at (10,20) and (30,40), then a frame with the button released.
                    for (int i = 1; i + 1 < words.Length; i += 2)
                    {
                        EngineHost.SetMouse(Number(words[i]), Number(words[i + 1]));
                        EngineHost.SetMouseButton(true);
                        EngineHost.RunFrames(1);
                    }
                    EngineHost.SetMouseButton(false);
                    EngineHost.RunFrames(1);
                    break;
                case "key":
                    // "key LeftShift+A" holds both keys for exactly one frame, then holds none for
                    // one frame. The names must match KeyCode members exactly.
                    EngineHost.SetKeys(words[1].Split('+').Select(Enum.Parse<KeyCode>).ToArray());
                    EngineHost.RunFrames(1);
                    EngineHost.SetKeys();
                    EngineHost.RunFrames(1);
                    break;
                case "type":
                    Get<InputField>(words[1]).text = string.Join(" ", words.Skip(2));
                    break;
                case "click":
                    Button button = Get<Button>(words[1]);
                    if (button.gameObject.activeInHierarchy && button.interactable)
                    {
                        button.onClick.Invoke();
                    }
                    else
                    {
                        // A button that is interactable can only have failed the active check, so
                        // the reason is chosen from interactable alone.
                        Console.WriteLine("[click] " + words[1] + " can't be clicked: " + (button.interactable ? "inactive" : "not interactable"));
                    }
                    break;
                case "toggle":
                    // "toggle 2" picks the second Toggle found under the active root objects,
                    // taken in build order and then child order. It is switched on without running
                    // a frame, and a number out of range throws and is printed as an error.
                    Scenes.Roots.Where(root => root.activeInHierarchy).SelectMany(root => root.GetComponentsInChildren<Toggle>())
                        .ElementAt(int.Parse(words[1], CultureInfo.InvariantCulture) - 1).isOn = true;
                    break;
                case "send":
                    Object(words[1]).SendMessage(words[2], words.Length > 3 ? words[3] : null);
                    break;
                case "state":
                    Get<Animator>(words[1]).Play(words[2]);
                    break;
                case "show":
                    GameObject shown = Object(string.Join(" ", words.Skip(1)));
                    Console.WriteLine("[show] " + shown.name + (shown.activeInHierarchy ? " active at " : " inactive at ") + shown.transform.position);
                    break;
                default:
                    Console.WriteLine("[error] unknown command: " + words[0]);
                    break;
            }
        }
        catch (Exception e)
        {
            Console.WriteLine("[error] " + line.Trim() + ": " + e.Message);
        }
    }

    static float Number(string word)
    {
        // The invariant culture makes a dot the decimal separator whatever the machine's locale.
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    static GameObject Object(string name)
    {
        GameObject go = Scenes.Named(name);
        if (go == null)
        {
            throw new ArgumentException("no object named " + name);
        }
        return go;
    }

    static T Get<T>(string name) where T : Component
    {
        T component = Object(name).GetComponent<T>();
        if (component == null)
        {
            throw new ArgumentException(name + " has no " + typeof(T).Name);
        }
        return component;
    }
}
