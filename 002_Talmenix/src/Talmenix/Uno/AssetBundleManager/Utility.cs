/*
 * Static helpers: a generic swap of two variables by reference, a passthrough to Unity's network
 * reachability, and a mutable static integer starting at zero.
 */
using UnityEngine;

namespace Talmenix.Uno.AssetBundleManager
{
    public class Utility
    {
        public static void Swap<T>(ref T p1, ref T p2)
        {
            T tmp = p1;
            p1 = p2;
            p2 = tmp;
        }

        static public NetworkReachability internetReachability { get { return Application.internetReachability; } }

        static public int reachabilityTest = 0;
    }
}
