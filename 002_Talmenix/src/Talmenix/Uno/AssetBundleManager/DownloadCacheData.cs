/*
 * Holds asset bundle records, each a name and a hash, in a string-keyed dictionary.
 */
using System.Collections.Generic;



namespace Talmenix.Uno.AssetBundleManager

{
    public class DownloadCacheData

    {

        public class AssetBundle

        {

            public string AssetBundleName;

            public string Hash;

        }



        /// <summary>
        /// Starts empty rather than null, so entries can be added directly.
        /// </summary>
        public Dictionary<string, AssetBundle> AssetBundles = new Dictionary<string, AssetBundle>();

    }

}
