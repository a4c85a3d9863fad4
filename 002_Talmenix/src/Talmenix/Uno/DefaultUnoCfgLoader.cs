using UnityEngine;

namespace Talmenix.Uno
{
	/// <summary>
	/// (Uno)config.ini loader for Unity.
	/// </summary>
	public class DefaultUnoCfgLoader : IUnoCfgLoader
	{
		/// <summary>
		/// Load .ini file content from Resources.
		/// </summary>
		/// <returns></returns>
		public string Load()
		{
			var file = Resources.Load<TextAsset>(UnoCfg.BUILD_EXPORT_PATH);
			// A missing resource returns null, which UnoCfg treats as an empty config.
			if (file == null) return null;
			return file.text;
		}
	}
}
