// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements), an ad service that is not rebuilt:
// there is no ad network here, so showing an ad prints that it shows.
using System;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        static bool initialised;

        public static void Initialize(string gameId, bool testMode)
        {
            initialised = true;
            Console.WriteLine($"[ads] Unity Ads initialised, game id '{gameId}', test mode {testMode}");
        }

        public static void Show() =>
            Console.WriteLine(initialised ? "[ads] Unity ad shown" : "[ads] Unity Ads error: Show called before Initialize");
    }
}
