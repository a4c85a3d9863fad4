using System.IO;
using UnityEngine;

namespace Talmenix.Uno
{
	/// <summary>
	/// Keeps settings bytes in files; each save keeps the previous file as filePath + ".bak".
	/// </summary>
	public class AppSettingsPersistantProvider
	{
		public virtual string[] FilePaths
		{
			get
			{
				return new string[] { Path.Combine(Application.persistentDataPath, ".appsettings") };
			}
		}

		public virtual bool Save(string filePath, byte[] bytes)
		{
			if (File.Exists(filePath))
			{
				File.Copy(filePath, filePath + ".bak", true);
			}
			BBFileUtil.WriteAllBytes(filePath, bytes);
			return true;
		}

		/// <summary>
		/// The file's bytes, or its backup's; null when missing.
		/// </summary>
		public virtual byte[] Load(string filePath, bool fromBackup = false)
		{
			if (fromBackup)
			{
				filePath += ".bak";
			}
			if (!File.Exists(filePath))
			{
				return null;
			}
			return File.ReadAllBytes(filePath);
		}
	}
}
