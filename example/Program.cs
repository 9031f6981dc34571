/*
 * Runs the game from the console. Main takes the application identity and the start scene from the
 * arguments, Start loads that scene, and each line read until the input ends goes to Command. Both
 * Start and Command end with Engine.Step, because a queued scene load or a sent message only takes
 * effect when a frame runs.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start: plays the Unity player's part. It loads a scene, then runs one typed command a line,
/// each followed by a frame, until the input ends.
/// </summary>
public static class Program
{
    private const string Usage = "commands: OBJECT METHOD [ARG] | look OBJECT | wait SECONDS | show";

    public static void Main(string[] args)
    {
        Application.companyName = "Dorsa Tix";
        Application.bundleIdentifier = "com.example.icecreamcafe";
        string scene = "Menu";
        for (int i = 0; i < args.Length; i++)
        {
            // A flag with no value after it is not taken as a flag, so a trailing "--company"
            // becomes the scene name; of several bare words, the last one wins.
            if (args[i] == "--company" && i + 1 < args.Length)
                Application.companyName = args[++i];
            else if (args[i] == "--bundle" && i + 1 < args.Length)
                Application.bundleIdentifier = args[++i];
            else
                scene = args[i];
        }
        Start(scene);
        string line;
        while ((line = Console.ReadLine()) != null)
            Command(line);
    }

    public static void Start(string scene)
    {
        if (SceneManager.sceneCountInBuildSettings == 0)
            Scenes.Register();
        SceneManager.LoadScene(scene);
        // LoadScene only queues the load. This Step performs it and runs the new scene's first
        // Start and Update.
        Engine.Step();
    }

    public static void Command(string line)
    {
        string[] words = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        // The split keeps at most three words, so an argument may contain spaces. The checks run
        // in order: "look X" with no object X falls through and is tried as an object named
        // "look", and anything unmatched prints Usage.
        if (words.Length == 2 && words[0] == "look" && GameObject.Find(words[1]) is GameObject target)
            Camera.main.transform.LookAt(target.transform);
        else if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], out float seconds))
            Engine.Run(seconds);
        else if (words.Length == 1 && words[0] == "show")
            Show();
        else if (words.Length >= 2 && GameObject.Find(words[0]) is GameObject receiver)
            receiver.SendMessage(words[1], words.Length == 3 ? Argument(words[2]) : null);
        else
            Console.WriteLine(Usage);
        Engine.Step();
    }

    private static object Argument(string word)
    {
        // The order of the checks matters: "true" gives a bool, "12" gives an int, and "1.5" stays
        // a string.
        if (bool.TryParse(word, out bool flag))
            return flag;
        if (int.TryParse(word, out int number))
            return number;
        return word;
    }

    /// <summary>Prints the screen: each active text, image and animated panel.</summary>
    private static void Show()
    {
        // Only Text, Image and Animator components are printed. A text's inner newlines show as "
        // | ", and it is marked red only when its colour equals Color.red exactly.
        foreach (Component c in UnityEngine.Object.FindObjectsOfType<Component>())
        {
            if (c is Text text)
                Console.WriteLine($"  {c.name}: \"{text.text.TrimEnd('\n').Replace("\n", " | ")}\"{(text.color.Equals(Color.red) ? " (red)" : "")}");
            else if (c is Image image)
                Console.WriteLine($"  {c.name}: [{image.sprite?.name}]");
            else if (c is Animator animator)
                Console.WriteLine($"  {c.name}: ({animator.state ?? "idle"})");
        }
    }
}
