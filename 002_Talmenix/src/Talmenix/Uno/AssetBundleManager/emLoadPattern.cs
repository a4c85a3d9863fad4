/*
 * Int-backed load patterns with explicit values: AssetBundle 0, Original 1, All 2.
 */
namespace Talmenix.Uno.AssetBundleManager
{
    public enum emLoadPattern:int
    {

        AssetBundle = 0,
        Original = 1,
        All = 2

    }
}
