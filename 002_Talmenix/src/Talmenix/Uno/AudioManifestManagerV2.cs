using System;
using System.Collections.Generic;
using System.IO;

namespace Talmenix.Uno
{
	/// <summary>
	/// Reads the audio manifest once and turns am:// parts into the paths ResourcesManager loads.
	/// Module and bundle names are looked up in lower case.
	/// </summary>
	public class AudioManifestManagerV2
	{
		public AudioManifestManagerV2()
		{
			IAudioManifestLoader loader = BasicEntry.Ins.IsAndroidPlatform()
				? new AndroidManifestLoader()
				: new FileManifestLoader();
			var bytes = loader.Load(AudioAssetBundleUtil.GetABPath("~" + AudioAssetBundleUtil.DEFAULT_ROOT,
				AudioAssetBundleUtil.AUDIO_MANIFEST_FILE_NAME));
			// A missing or unreadable manifest gives an empty one.
			Mainfest = (bytes == null ? null : BinaryUtility.DeserializeBinary<AudioManifest>(bytes)) ??
				new AudioManifest();
		}

		public AudioManifest Mainfest { get; private set; }

		/// <summary>
		/// DEFAULT_ROOT/codeName/bundleName[/lang]/fileName, the language folder only for a localized
		/// bundle; null when the manifest lacks the module or the bundle.
		/// </summary>
		public string GetFilePath(string codeName, string bundleName, string fileName, string lang)
		{
			var module = Mainfest.GetManifestByCodeName(codeName?.ToLower());
			var bundle = module?.GetAssetBundleByName(bundleName.ToLower());
			if (bundle == null)
				return null;
			if (bundle.IsLocalized)
				return PathUtil.Build(AudioAssetBundleUtil.DEFAULT_ROOT, module.CodeName, bundle.Name, lang, fileName);
			return PathUtil.Build(AudioAssetBundleUtil.DEFAULT_ROOT, module.CodeName, bundle.Name, fileName);
		}

		private class AndroidManifestLoader : IAudioManifestLoader
		{
			public byte[] Load(string path)
			{
				return AndroidStreamingAssetSyncLoader.LoadFile(path);
			}
		}

		private class FileManifestLoader : IAudioManifestLoader
		{
			public byte[] Load(string path)
			{
				return File.Exists(path) ? File.ReadAllBytes(path) : null;
			}
		}
	}

	/// <summary>
	/// The audio modules, by lower-case code name.
	/// </summary>
	[Serializable]
	public class AudioManifest
	{
		public List<AudioModuleManifest> Modules = new List<AudioModuleManifest>();

		public AudioModuleManifest GetManifestByCodeName(string codeName)
		{
			return Modules.Find(m => m.CodeName == codeName);
		}
	}

	/// <summary>
	/// One module's asset bundles, by lower-case name.
	/// </summary>
	[Serializable]
	public class AudioModuleManifest
	{
		public string CodeName;
		public List<AudioBundleManifest> AssetBundles = new List<AudioBundleManifest>();

		public AudioBundleManifest GetAssetBundleByName(string name)
		{
			return AssetBundles.Find(b => b.Name == name);
		}
	}

	[Serializable]
	public class AudioBundleManifest
	{
		public string Name;
		public bool IsLocalized;
	}
}
