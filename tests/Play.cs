using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the example does, with its save file in a temporary folder, and drives it by the
/// start's typed commands.
/// </summary>
public abstract class Play : IDisposable
{
    protected readonly string folder = Directory.CreateTempSubdirectory().FullName;
    protected string SaveFile => Path.Combine(folder, "data", "byJson.json");

    protected Play()
    {
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Path.Combine(folder, "data"));
        Start();
    }

    // A new run of the program: the game's singletons begin afresh too.
    protected void Start()
    {
        foreach (Type type in new[] { typeof(SingletonBase<UIManager>), typeof(SingletonBase<AudioMgr>), typeof(SingletonBase<SaveManager>) })
        {
            type.GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }
        UnityEngine.Random.InitState(1);
        Program.Start();
    }

    // Runs the commands and gives what they printed.
    protected static string Run(params string[] commands)
    {
        TextWriter console = Console.Out;
        StringWriter printed = new StringWriter();
        Console.SetOut(printed);
        try
        {
            Array.ForEach(commands, Program.Command);
        }
        finally
        {
            Console.SetOut(console);
        }
        return printed.ToString();
    }

    protected static string Show() => Run("show");

    public void Dispose() => Directory.Delete(folder, true);
}
