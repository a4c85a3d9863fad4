/*
 * Sends app-settings storage for one private path to the Android app's internal files directory
 * through BabyAndroid, outside the editor. Each save there first copies the current file to a
 * ".bak" copy. Every other path, and every other platform, goes to the base provider.
 */
namespace Talmenix.Product
{
	using Talmenix.Uno;
	using UnityEngine;

	public class PriveLixAppSettingsPersistantProvider : AppSettingsPersistantProvider
	{
		const string ANDROID_PRIVATE_PATH = ".appsettings";

		/// <summary>
		/// On Android outside the editor, the private path goes first, then the base paths in
		/// order; for example, two base paths give a three-entry array.
		/// </summary>
		public override string[] FilePaths {
			get {
				BasicEntry entry = LazyEasyAccess<BasicEntry>.Ins;
				if (entry.IsAndroidPlatform () && !Application.isEditor) {
					string[] basePaths = base.FilePaths;
					string[] paths = new string[basePaths.Length + 1];
					paths [0] = ANDROID_PRIVATE_PATH;
					for (int i = 0; i < basePaths.Length; i++) {
						paths [i + 1] = basePaths [i]; 
					}
					return paths;
				} else {
					return base.FilePaths;
				}
			}
		}

		public override bool Save (string filePath, byte[] bytes)
		{
			BasicEntry entry = LazyEasyAccess<BasicEntry>.Ins;
			if (entry.IsAndroidPlatform () && !Application.isEditor) {
				if (filePath == ANDROID_PRIVATE_PATH) {
					// Copying the existing file to the backup before it is overwritten lets Load
					// with fromBackup return the previous contents.
					string filePathBak = filePath + ".bak";

					if (BabyAndroid.IsExistInFilesDir (filePath)) {
						byte[] previousBytes = BabyAndroid.ReadFromFilesDir (filePath);
						BabyAndroid.WriteToFilesDir (filePathBak, previousBytes);
					}
					BabyAndroid.WriteToFilesDir (filePath, bytes);
					return true;
				}
			}
			return base.Save (filePath, bytes);
		}

		public override byte[] Load (string filePath, bool fromBackup = false)
		{
			BasicEntry entry = LazyEasyAccess<BasicEntry>.Ins;
			if (entry.IsAndroidPlatform () && !Application.isEditor) {
				if (filePath == ANDROID_PRIVATE_PATH) {
					if (fromBackup) {
						filePath += ".bak";
					}
					if (BabyAndroid.IsExistInFilesDir (filePath)) {
						return BabyAndroid.ReadFromFilesDir (filePath);
					}
					// A missing private file returns null here instead of falling through to the
					// base loader.
					return null;
				}
			}
			return base.Load (filePath, fromBackup);
		}
	}
}
