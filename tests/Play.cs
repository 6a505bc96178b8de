using System;
using System.IO;
using UnityEngine;
using TMPro;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A scene built as the player builds it, driven by the player's own commands, with its data in a
/// folder of its own. Random numbers are seeded after the scripts' Start, so a run repeats.
/// </summary>
public sealed class Play : IDisposable
{
    public readonly string Data;

    public Play(string data = null, int seed = 3)
    {
        Data = data ?? Path.Combine(Path.GetTempPath(), "fiveaside-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Data);
        Scene.Build(Data);
        Engine.Step();
        UnityEngine.Random.InitState(seed);
    }

    public static GameAI GameAI => GameObject.Find("Field").GetComponent<GameAI>();

    public void Run(params string[] lines)
    {
        foreach (string line in lines)
        {
            Program.Run(line);
        }
    }

    /// <summary>
    /// Runs frames until done() holds, at most the given number.
    /// </summary>
    public bool Until(Func<bool> done, int frames = 3000)
    {
        for (int i = 0; i < frames && !done(); i++)
        {
            Engine.Step();
        }
        return done();
    }

    public static bool Shown(string canvas) => GameObject.Find(canvas).GetComponent<Canvas>().enabled;

    public static string Text(string name)
    {
        GameObject go = GameObject.Find(name);
        return go.GetComponent<TextMeshProUGUI>()?.text ?? go.GetComponent<TMP_InputField>().text;
    }

    public string File(string name)
    {
        string path = Path.Combine(Data, name);
        return System.IO.File.Exists(path) ? System.IO.File.ReadAllText(path) : "";
    }

    public void Dispose()
    {
        if (Directory.Exists(Data))
        {
            Directory.Delete(Data, true);
        }
    }
}
