/*
 * Base for the scene tests: its constructor sends console output to a buffer, resets time scale,
 * company name and bundle id, then starts the named scene. Helpers play commands and find objects
 * by name. Parallel runs are off because Console and Application settings are shared by the whole
 * process.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts a scene from the example and plays typed commands in it; what it prints is kept.</summary>
public abstract class Play
{
    private readonly StringWriter output = new StringWriter();

    protected Play(string scene)
    {
        Console.SetOut(output);
        Time.timeScale = 1f;
        Application.companyName = "Dorsa Tix";
        Application.bundleIdentifier = "com.example.icecreamcafe";
        Program.Start(scene);
    }

    protected string Printed
    {
        // Dropping carriage returns lets assertions use "\n" on every platform.
        get { return output.ToString().Replace("\r", ""); }
    }

    protected static void Do(params string[] commands)
    {
        foreach (string command in commands)
            Program.Command(command);
    }

    protected static bool Shown(string name)
    {
        // GameObject.Find skips inactive objects, so a disabled object counts as hidden.
        return GameObject.Find(name) != null;
    }

    protected static string TextOf(string name)
    {
        return GameObject.Find(name).GetComponent<Text>().text;
    }

    protected static T Get<T>(string name)
    {
        return GameObject.Find(name).GetComponent<T>();
    }
}
