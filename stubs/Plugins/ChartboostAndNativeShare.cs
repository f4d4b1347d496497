/*
 * Stand-ins for the Chartboost ad SDK (ChartboostSDK.Chartboost, CBLocation: an interstitial cached
 * for a location is there to show once) and the NativeShare plugin (prints what it would share).
 */
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK
{
    public class CBLocation
    {
        readonly string name;
        CBLocation(string name) { this.name = name; }
        public static readonly CBLocation HomeScreen = new CBLocation("Home Screen");
        public override string ToString() => name;
    }

    public static class Chartboost
    {
        static readonly HashSet<CBLocation> cached = new HashSet<CBLocation>();
        static Chartboost() { Engine.ResetHooks += cached.Clear; }

        public static void cacheInterstitial(CBLocation location)
        {
            cached.Add(location);
            Engine.Write("Chartboost interstitial cached for " + location);
        }
        public static bool hasInterstitial(CBLocation location) => cached.Contains(location);
        public static void showInterstitial(CBLocation location)
        {
            if (cached.Remove(location)) Engine.Write("Chartboost interstitial shown for " + location);
        }
    }
}

public static class NativeShare
{
    public static void Share(string filePath, string chooserText, string subject, string body, bool chooser, string authority) =>
        Engine.Write("Share " + filePath + " \"" + subject + "\": " + body);
}
