/*
 * Plain data classes describe resource packages: a map of Package objects keyed by string, each
 * holding AssetData entries keyed by string that record a name and whether the entry is an asset
 * bundle or a scene.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization.Json;

namespace Talmenix.Uno.AssetBundleManager
{
    [System.Serializable]
    public class ResourcesPackagesData
    {
        public Dictionary<string, Package> Packages = new Dictionary<string, Package>();


        public class Package
        {

            public string Name;
            public bool IsExternalPackage;

            public Dictionary<string, AssetData> AssetsAndBundles = new Dictionary<string, AssetData>();
        }

        public class AssetData
        {
            public string Name;
            public bool IsAssetBundle;
            public bool IsScene;

            public AssetData()
            {
            }

            /// <summary>
            /// Both flags default to false, so an AssetData built with only a name is neither a
            /// bundle nor a scene.
            /// </summary>
            public AssetData(string name, bool isAssetBundle = false, bool isScene = false)
            {
                this.Name = name;
                this.IsAssetBundle = isAssetBundle;
                this.IsScene = isScene;
            }
        }

    }
}
