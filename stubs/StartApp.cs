// Stand-in for the StartApp SDK: no ad service. An ad loads on a later frame while the device is
// online, and showing uses it up.
using UnityEngine;

namespace StartApp
{
    public static class StartAppWrapper
    {
        static bool loaded;

        public static void init() { }
        public static void loadAd() => Engine.Later(() => loaded = Engine.Online);

        public static void showAd()
        {
            Debug.Log(loaded ? "StartApp interstitial shown" : "StartApp has no ad to show");
            loaded = false;
        }
    }
}
