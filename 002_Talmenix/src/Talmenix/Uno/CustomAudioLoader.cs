using UnityEngine;
using System;

using Talmenix.Uno.AssetBundleManager;
using System.Text.RegularExpressions;

namespace Talmenix.Uno
{
	public class CustomAudioLoader : IAudioLoader, IAudioUnload
	{
        private string m_root_dir;
        private bool m_islocalized;
        private string[] m_extensions;

		readonly string AM_PROTOCOL_MATCHING_PATTERN = @"am://(.+?)/(.+)";
        readonly string AM2_PROTOCOL_MATCHING_PATTERN = @"am://(.+?)/(.+)/(.+)";

        /// <summary>
        /// Private, so callers must always supply a root directory.
        /// </summary>
        CustomAudioLoader() { }

		public CustomAudioLoader(string root_dir, bool isLocalize,params string[] extensions)
		{
			root_dir = root_dir.Replace("\\", "/");
			// Backslashes become forward slashes and a trailing slash is added if absent, so
			// C:\Audio becomes C:/Audio/.
			m_root_dir = root_dir.EndsWith("/") ? root_dir : root_dir + "/";
            m_extensions = extensions;
			m_islocalized = isLocalize;
		}		

		public AudioClip Load(string key)
		{
			string lang = AudioMaster.LocalizedKey.GetKey();			
			return Load(key, lang);
		}

		public AudioClip Load(string key, string lang)
		{
			if(string.IsNullOrEmpty(key))
			{
				Debug.LogError("参数key为空");
				return null;
			}
				
            if (key.StartsWith("am://"))
            {
                return GetAudioClipByAmProtocol(key, lang);
            }
			throw new ArgumentException("当前key使用了并未使用\"am://\"协议,旧的路径key已经被弃用");
		}

		private AudioClip GetAudioClipByAmProtocol(string protocol,string lang)
		{
			string bundleName;
			string fileName;

			if (!TryGetMatchesByProtocol(protocol, out bundleName, out fileName))
			{
				throw new System.ArgumentException("不合法的协议");
			}
			
            string prefix;
            if(m_islocalized)
            {
                prefix = m_root_dir + lang + "/" + fileName;
            }
            else
            {
                prefix = m_root_dir + "/" + fileName;
            }
			// Removes the doubled slash that the non-localized branch always creates after the
			// root's trailing slash.
			prefix = prefix.Replace("//", "/");
			AudioClip clip = null;
            // Extensions are appended verbatim, so they must include the dot. The first one that
            // yields a non-null clip wins.
            if(m_extensions.Length > 0)
            {
                foreach(string ext in m_extensions)
                {
                    clip = ResourcesManager.Load<AudioClip>(prefix + ext);
                    if(clip != null)
                    {
                        break;
                    }
                }
            }else {
                clip = ResourcesManager.Load<AudioClip>(prefix + ".ogg");
            }
            // A missing clip is only logged, and the caller receives null.
            if (clip == null)
            {
                if(m_islocalized)
                {
                    Debug.LogError("没有找到" + lang + "语言的名为: " + fileName + "的音频资源");
                }
                else
                {
                    Debug.LogError("没有找到名为: " + fileName + "的音频资源.");
                }				
            }

            return clip;
		}

		private bool TryGetMatchesByProtocol(string protocol,out string bundleName,out string fileName)
		{
			var match = Regex.Match(protocol, AM2_PROTOCOL_MATCHING_PATTERN);
			if (match.Success)
			{
				bundleName = match.Groups[2].Value;
				fileName   = match.Groups[3].Value;
				return true;
			}

			match = Regex.Match(protocol, AM_PROTOCOL_MATCHING_PATTERN);
			if(match.Success)
			{
				bundleName = match.Groups[1].Value;
				fileName   = match.Groups[2].Value;
				return true;
			}

			bundleName = null;
			fileName   = null;
			return false;
		}

        #region IAudioUnload implementation
        public void Unload(string name)
        {
			Unload(new string[]{name});
        }

        public void Unload(params string[] names)
        {
        }

        public void UnloadAll()
        {
        }
        #endregion

        #region IAudioLoader Async implementation
        public bool IsAsyncLoader
        {
            get { return false; }
        }

        public void Load(string key, Action<AudioClip> onComplete)
        {
        }

        public void Load(string key, string lang, Action<AudioClip> onComplete)
        {
        }
        #endregion
	}
}
