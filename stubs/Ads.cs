// Plain stand-ins for the ad services (Unity Ads, Chartboost, AdMob): no ad is fetched; each
// prints what a player would see.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static bool ready = true; // set by a test
        public static bool IsReady() => ready;
        public static void Show() => Console.WriteLine("Unity ad shown");
    }
}

namespace ChartboostSDK
{
    public record CBLocation(string name)
    {
        public static CBLocation locationFromName(string name) => new CBLocation(name);
    }

    public static class Chartboost
    {
        static readonly HashSet<CBLocation> cached = new HashSet<CBLocation>();
        public static bool hasInterstitial(CBLocation location) => cached.Contains(location);

        public static void cacheInterstitial(CBLocation location)
        {
            Console.WriteLine("Chartboost interstitial cached for " + location.name);
            cached.Add(location);
        }

        public static void showInterstitial(CBLocation location)
        {
            Console.WriteLine("Chartboost interstitial shown at " + location.name);
            cached.Remove(location);
        }
    }
}

// The component on the object tagged "Admob".
public class AdmobAds : MonoBehaviour
{
    public void ShowInterstitial() => print("AdMob interstitial shown");
}
