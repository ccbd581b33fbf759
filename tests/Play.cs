// The test helper: a scene built as host/ builds it, in its own data folder, with a seed for Random.
// A test fails when a script logged an exception.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The Driver, the singletons and PlayerPrefs are shared static state. Tests must run one at a time
/// so that scenes never overlap.
/// </summary>
public class Play : IDisposable
{
    public Scene Scene;
    public string Data;
    readonly bool ownData;

    public Play(int seed = 1, string data = null)
    {
        // Only a folder this object made is deleted. A folder passed in survives, so a second Play
        // can read what the first saved.
        ownData = data == null;
        Data = data ?? Path.Combine(Path.GetTempPath(), "calvoro-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Data);
        // Log output is discarded by default. A test that needs the lines sets Output itself.
        Driver.Output = line => { };
        Scene = Scene.Build(Data, seed);
        // Two seconds lets the boot finish before a test acts.
        Wait(2);
    }

    public GameManager Game { get { return GameManager.Instance; } }

    public void Wait(float seconds)
    {
        Driver.Run(seconds);
        // A logged exception fails the test at the step that caused it.
        Assert.Empty(Driver.Errors);
    }

    public GameObject Get(string name)
    {
        return Scene.Find(name);
    }

    public float X(string name)
    {
        return ((RectTransform)Get(name).transform).anchoredPosition.x;
    }

    public void Dispose()
    {
        Assert.Empty(Driver.Errors);
        if (ownData)
            Directory.Delete(Data, true);
    }
}
