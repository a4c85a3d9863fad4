using System;
using UnityEngine;

namespace Talmenix.Uno
{
	public class AssetBundleManagerAudioLoader : IAudioLoader
	{
		public AssetBundleManagerAudioLoader()
		{
		}

		public AssetBundleManagerAudioLoader(string codeName)
		{
			CodeName = codeName;
		}

		public string CodeName { get; private set; }

		public bool IsAsyncLoader
		{
			get { return false; }
		}

		/// <summary>
		/// This loader is synchronous only, so both callback overloads throw and callers must use
		/// the overloads that return the clip.
		/// </summary>
		public void Load(string key, Action<AudioClip> onComplete)
		{
			throw new NotSupportedException();
		}

		public void Load(string key, string lang, Action<AudioClip> onComplete)
		{
			throw new NotSupportedException();
		}

		public AudioClip Load(string key)
		{
			// The language comes from the audio master's current localized key.
			var currentLang = AudioMaster.LocalizedKey.GetKey();
			return Load(key, currentLang);
		}

		public AudioClip Load(string key, string lang)
		{
			if (string.IsNullOrEmpty(key))
			{
				Debug.LogError("参数key为空");
				return null;
			}

			if (key.StartsWith("am://"))
				return GetAudioClipByAmProtocol(key, lang);

			throw new ArgumentException(
				"当前key使用了并未使用\"am://\"协议,旧的路径key已经被弃用");
		}

		public bool IsLocalizedKey(string key)
		{
			string codeName, bundleName, fileName;

			if (AMProtocolUtil.TryResolveProtocol(key, out codeName, out bundleName, out fileName))
			{
				if (string.IsNullOrEmpty(codeName)) codeName = CodeName;
				if (!string.IsNullOrEmpty(codeName)) codeName = codeName.ToLower();
				var manifestData = LazyEasyAccess<AudioManifestManagerV2>.Ins.Mainfest.GetManifestByCodeName(codeName);
				if (manifestData != null)
				{
					var assetBundleData = manifestData.GetAssetBundleByName(bundleName.ToLower());
					if (assetBundleData != null)
						return assetBundleData.IsLocalized;
				}
			}

			return false;
		}

		private AudioClip GetAudioClipByAmProtocol(string key, string lang)
		{
			string codeName, bundleName, fileName;

			if (AMProtocolUtil.TryResolveProtocol(key, out codeName, out bundleName, out fileName))
			{
				// Names are passed here as written in the key, with no lowercasing.
				if (string.IsNullOrEmpty(codeName)) codeName = CodeName;
				var cachepath = LazyEasyAccess<AudioManifestManagerV2>.Ins.GetFilePath(codeName, bundleName, fileName,
					lang);
				// An empty path returns null without logging, while a failed load logs the path
				// and still returns null.
				if (string.IsNullOrEmpty(cachepath))
					return null;

				var audioClip = AssetBundleManager.ResourcesManager.Load<AudioClip>(cachepath);
				if (audioClip == null)
				{
					Debug.LogError("无法从ResourcesManager中加载正确的AudioClip,路径：" + cachepath);
				}

				return audioClip;
			}

			Debug.LogError("检测到不合法的key:" + key);

			return null;
		}
	}
}
