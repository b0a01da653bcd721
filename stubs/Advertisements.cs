// Stand-in for the Unity Ads plugin (UnityEngine.Advertisements). There is no ad network here, so
// no ad is ever ready.
using System;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static bool isInitialized { get; internal set; }

        public static void Initialize(string gameId, bool testMode)
        {
            isInitialized = true;
        }

        public static bool IsReady()
        {
            return false;
        }

        public static void Show()
        {
            Console.WriteLine("Unity ad shown");
        }
    }
}
