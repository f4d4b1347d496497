/*
 * Stand-in for the Mobile Native Popups plugin (MNPopup, MNP, MNFeaturePreview): a shown popup is
 * printed and waits for the host to pick one of its actions or dismiss it; the preloader only
 * prints when it appears or goes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MNFeaturePreview : MonoBehaviour { }

public class MNPopup
{
    readonly string title, message;
    readonly List<(string name, Action action)> actions = new List<(string, Action)>();
    Action dismissed;

    /// <summary>The popup on screen, if any.</summary>
    public static MNPopup Shown { get; private set; }
    public string Title => title;
    public string Message => message;

    static MNPopup() { Engine.ResetHooks += () => Shown = null; }

    public MNPopup(string title, string message) { this.title = title; this.message = message; }
    public void AddAction(string name, Action action) => actions.Add((name, action));
    public void AddDismissListener(Action listener) => dismissed = listener;

    public void Show()
    {
        Shown = this;
        Engine.Write("Popup \"" + title + "\": " + message + string.Concat(actions.Select(a => " [" + a.name + "]")));
    }

    /// <summary>Host: picks the named action, or "dismiss"; false when no popup shows it.</summary>
    public static bool Pick(string action)
    {
        var popup = Shown;
        if (popup == null) return false;
        var chosen = popup.actions.FirstOrDefault(a => string.Equals(a.name, action, StringComparison.OrdinalIgnoreCase));
        if (chosen.action == null && !string.Equals(action, "dismiss", StringComparison.OrdinalIgnoreCase)) return false;
        Shown = null;
        (chosen.action ?? popup.dismissed)?.Invoke();
        return true;
    }
}

public static class MNP
{
    static bool preloader;
    public static void ShowPreloader(string title, string message)
    {
        preloader = true;
        Engine.Write("Preloader \"" + title + "\": " + message);
    }
    public static void HidePreloader()
    {
        if (preloader) Engine.Write("Preloader hidden");
        preloader = false;
    }
}
