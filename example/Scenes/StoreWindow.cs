/*
 * The store window "InAppPurchaseWindow" (InAppPurchaseWindowManager), the same in every scene that
 * has one: tabs for coins, ad removal and power-ups, the coin packs, ad removal and restore wired to
 * the scene script's handlers, and the five power-ups bought with coins (each count Text under an
 * object whose Animator plays the count animation). Starts hidden; the scene's store button shows it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static class StoreWindow
    {
        /// <summary>The coin total goes to coinText when the scene shares one, else to the window's own "StoreCoins".</summary>
        public static InAppPurchaseWindowManager Build(GameObject parent, Action<int> buyCoins, Action removeAds, Action restore, Text coinText = null)
        {
            var window = Example.Build.Object("InAppPurchaseWindow", parent, false);
            var store = window.AddComponent<InAppPurchaseWindowManager>();
            store.requiredCoinsForPowerupsPurchase = 500;
            store.totalCoinText = coinText ?? Example.Build.Text("StoreCoins", window, "0");
            Example.Build.Button("CloseStore", window, store.CloseWindow);
            store.getCoinsButton = Example.Build.Button("GetCoinsTab", window, () => store.ButtonClickForWindows(1)).gameObject;
            store.removeAdsButton = Example.Build.Button("RemoveAdsTab", window, () => store.ButtonClickForWindows(2)).gameObject;
            store.powerupsButton = Example.Build.Button("PowerupsTab", window, () => store.ButtonClickForWindows(3)).gameObject;

            store.getCoinsWindow = Example.Build.Object("GetCoinsWindow", window);
            int[] packs = { 2000, 6000, 12500, 30000, 85000, 200000 };
            for (int i = 0; i < packs.Length; i++)
            {
                int pack = i + 1;
                Example.Build.Button("Buy" + packs[i] + "Coins", store.getCoinsWindow, () => buyCoins(pack));
            }
            store.removeAdsWindow = Example.Build.Object("RemoveAdsWindow", window, false);
            Example.Build.Button("RemoveAds", store.removeAdsWindow, removeAds);
            Example.Build.Button("Restore", store.removeAdsWindow, restore);

            store.powerupsWindow = Example.Build.Object("PowerupsWindow", window, false);
            string[] powerUps = { "Nitro", "2XCoins", "Magnet", "Star", "Clock" };
            store.powerUpsTextCount = new Text[powerUps.Length];
            for (int i = 0; i < powerUps.Length; i++)
            {
                int value = i + 1;
                var item = Example.Build.Object(powerUps[i], store.powerupsWindow);
                item.AddComponent<Animator>();
                store.powerUpsTextCount[i] = Example.Build.Text(powerUps[i] + "Count", item, "0");
                Example.Build.Button("Buy" + powerUps[i], item, () => store.LocalPurchaseOfPowerUps(value));
            }
            return store;
        }
    }
}
