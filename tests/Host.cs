/*
 * Starts the game the way the example does, on a fresh save folder, and runs it through the same
 * host API. Tests share the engine's static state, so they run one at a time.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Host
{
    /// <summary>Starts from the startup scene on an empty save folder and waits for the main menu;
    /// the game's static run flags start clear, as in a new process.</summary>
    public static string Start(string save = null, int seed = 1)
    {
        save ??= Path.Combine(Path.GetTempPath(), "bike-tests-" + Guid.NewGuid().ToString("N"));
        Engine.Output = null;
        GM.pause = GM.dead = GM.countDown = oneTwoThree.isGo = false;
        Example.Scenes.Start(save, seed);
        RunUntil(() => Engine.ActiveSceneName == "mainMenu");
        return save;
    }

    public static void RunUntil(Func<bool> done, float seconds = 10f)
    {
        for (int i = 0; i < seconds * 60 && !done(); i++) Engine.Step();
        Assert.True(done(), "timed out; errors: " + string.Join("\n", Engine.Errors) + "\nlast log lines:\n" + string.Join("\n", Engine.Log.TakeLast(40)));
    }

    public static bool Logged(string line) => Engine.Log.Any(l => l.Contains(line));

    public static T Find<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();
}
