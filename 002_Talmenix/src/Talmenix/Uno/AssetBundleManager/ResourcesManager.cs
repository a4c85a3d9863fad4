using System.IO;
using UnityEngine;

namespace Talmenix.Uno.AssetBundleManager
{
    /// <summary>
    /// Loads from Resources by a path that may end in a file extension, e.g. "a/b.ogg" as "a/b".
    /// </summary>
    public static class ResourcesManager
    {
        public static T Load<T>(string path) where T : UnityEngine.Object
        {
            return Resources.Load<T>(Path.ChangeExtension(path, null));
        }
    }
}
