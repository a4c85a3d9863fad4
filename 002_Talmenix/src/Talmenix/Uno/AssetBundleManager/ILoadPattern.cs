/*
 * Exposes separate read-only emLoadPattern values, one for resources and one for scenes.
 */
namespace Talmenix.Uno.AssetBundleManager
{

    public interface ILoadPattern
    {
        emLoadPattern ResourcesLoadPattern { get; }

        emLoadPattern SceneLoadPattern { get; }
    }
}
