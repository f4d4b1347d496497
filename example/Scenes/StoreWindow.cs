/*
 * The store window "InAppPurchaseWindow" (InAppPurchaseWindowManager), the same in every scene that
 * has one: tabs for coins, ad removal and power-ups, the coin packs, ad removal and restore wired to
 * the scene script's handlers, and the five power-ups bought with coins (each count Text under a
 * button whose Animator plays the count animation). Starts hidden; the scene's store button shows it.
 */
using System;
using UnityEngine;

namespace Example
{
    public static class StoreWindow
    {
        public static InAppPurchaseWindowManager Build(GameObject parent, Action<int> buyCoins, Action removeAds, Action restore)
        {
            var window = Example.Build.Object("InAppPurchaseWindow", parent, false);
            var store = window.AddComponent<InAppPurchaseWindowManager>();
            store.requiredCoinsForPowerupsPurchase = 1000;
            store.totalCoinText = Example.Build.Text("StoreCoins", window, "0");
            Example.Build.Button("CloseStore", window, store.CloseWindow);
            store.getCoinsButton = Example.Build.Button("GetCoinsTab", window, () => store.ButtonClickForWindows(1)).gameObject;
            store.removeAdsButton = Example.Build.Button("RemoveAdsTab", window, () => store.ButtonClickForWindows(2)).gameObject;
            store.powerupsButton = Example.Build.Button("PowerupsTab", window, () => store.ButtonClickForWindows(3)).gameObject;

            store.getCoinsWindow = Example.Build.Object("GetCoinsWindow", window);
            int[] packs = { 2000, 6000, 12500, 30000, 85000, 200000 };
            for (int i = 1; i <= packs.Length; i++)
            {
                int pack = i;
                Example.Build.Text("Label", Example.Build.Button("Coins" + pack, store.getCoinsWindow, () => buyCoins(pack)).gameObject, packs[i - 1].ToString("#,##0"));
            }
            store.removeAdsWindow = Example.Build.Object("RemoveAdsWindow", window, false);
            Example.Build.Button("RemoveAds", store.removeAdsWindow, removeAds);
            Example.Build.Button("RestorePurchases", store.removeAdsWindow, restore);

            store.powerupsWindow = Example.Build.Object("PowerupsWindow", window, false);
            string[] powerUps = { "Nitro", "2XCoins", "Magnet", "Star", "Clock" };
            store.powerUpsTextCount = new UnityEngine.UI.Text[powerUps.Length];
            for (int i = 0; i < powerUps.Length; i++)
            {
                int value = i + 1;
                var buy = Example.Build.Button("Buy" + powerUps[i], store.powerupsWindow, () => store.LocalPurchaseOfPowerUps(value));
                buy.gameObject.AddComponent<Animator>();
                store.powerUpsTextCount[i] = Example.Build.Text(powerUps[i] + "Count", buy.gameObject, "0");
            }
            return store;
        }
    }
}
