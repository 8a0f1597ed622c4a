using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

// Runs the game through the host, in a fresh working directory, and reads the session log from the
// file that Logger writes.
static class Game
{
    public static void Start()
    {
        string directory = Path.Combine(Path.GetTempPath(), "hiragana-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(directory);
        Directory.SetCurrentDirectory(directory);
        Introduction.todisable = false;
        Host.Start();
    }

    /// <summary>Code ABC12 and the six manual pages, then on through the introduction scene into the world.</summary>
    public static void EnterWorld()
    {
        Run("click NextButton", "type InputCode ABC12");
        for (int click = 0; click < 7; click++)
        {
            Run("click NextButton");
        }
        Run("frames 3");
    }

    public static void Run(params string[] lines)
    {
        foreach (string line in lines)
        {
            Host.Run(line);
        }
    }

    /// <summary>The CSV's header row zipped with its value row, quotes taken off.</summary>
    public static Dictionary<string, string> Csv(string file)
    {
        string[] rows = File.ReadAllLines(file);
        string[] keys = rows[0].Split(',');
        string[] values = rows[1].Split(',');
        Dictionary<string, string> entries = new Dictionary<string, string>();
        for (int i = 0; i < keys.Length; i++)
        {
            entries[keys[i]] = values[i].Trim('"');
        }
        return entries;
    }

    public static Dictionary<string, string> Log()
    {
        SceneManager.GetInstance().logger.WriteToFile();
        return Csv("log.csv");
    }

    public static GameObject Object(string name)
    {
        return Scenes.Named(name);
    }
}
