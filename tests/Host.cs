/*
 * Starts the game the way the example does, on a fresh save folder, and runs it through the same
 * host API. Tests share the engine's static state, so they run one at a time. A test's save folders
 * lie in one folder, removed when the test ends.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;
using Xunit.Sdk;

[assembly: CollectionBehavior(DisableTestParallelization = true)]
[assembly: Host.RemoveSaves]

static class Host
{
    static readonly string saves = Path.Combine(Path.GetTempPath(), "bike-tests-" + Environment.ProcessId);
    static int count;

    [AttributeUsage(AttributeTargets.Assembly)]
    public class RemoveSaves : BeforeAfterTestAttribute
    {
        public override void After(MethodInfo test) { if (Directory.Exists(saves)) Directory.Delete(saves, true); }
    }

    /// <summary>Starts from the startup scene on an empty save folder and waits for the main menu;
    /// the game's static run flags start clear, as in a new process.</summary>
    public static string Start(string save = null, int seed = 1)
    {
        save ??= Path.Combine(saves, (++count).ToString());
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

    public static string Text(string name) => Find<Text>(name).text;

    static FieldInfo Static<T>(string field) => typeof(T).GetField(field, BindingFlags.Static | BindingFlags.NonPublic);

    /// <summary>Sets a private static of the game, as a new process would start it or as an earlier start left it.</summary>
    public static void SetStatic<T>(string field, object value) => Static<T>(field).SetValue(null, value);

    /// <summary>Presses the store button that buys a product, which billing answers unpaid, then answers
    /// paid for the product the game asked billing for, as only a test may.</summary>
    public static void BuyPaid(string button)
    {
        Assert.True(Engine.Click(button), "no active button " + button);
        string id = Engine.Log.Last(l => l.StartsWith("Billing purchase ")).Split(' ')[2];
        var store = (IStoreController)Static<InAppPurchaser>("m_StoreController").GetValue(null);
        InAppPurchaser.purchaserInstance.ProcessPurchase(new PurchaseEventArgs(store.products.WithID(id)));
    }
}
