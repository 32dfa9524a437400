// Each test starts the game as the device does: cleared prefs in a file of its own, a fixed
// Random seed, the example's scenes registered, the menu loaded and its first frame run.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    readonly string prefsPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid() + ".prefs");

    protected GameTest()
    {
        StandInHost.Reset();
        StandInHost.PrefsPath = prefsPath;
        PlayerPrefs.DeleteAll();
        UnityEngine.Random.InitState(7);
        Scenes.Register();
        SceneManager.LoadScene("Menu");
        StandInHost.Frame();
    }

    // Plays typed commands as the example does and returns what it printed.
    protected static string Run(params string[] lines)
    {
        StringWriter output = new StringWriter();
        foreach (string line in lines) Commands.Run(line, output);
        return output.ToString();
    }

    public void Dispose()
    {
        Assert.Empty(StandInHost.Errors);
        File.Delete(prefsPath);
    }
}
