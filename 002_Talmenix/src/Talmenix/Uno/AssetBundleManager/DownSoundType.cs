/*
 * Three int-backed states with explicit values 0, 1 and 2; NULL is 0 and the default.
 */
namespace Talmenix.Uno.AssetBundleManager
{
    public enum DownSoundType:int
    {
        NULL = 0,
        无网络 = 1,
        正在下载 = 2
    }
}
