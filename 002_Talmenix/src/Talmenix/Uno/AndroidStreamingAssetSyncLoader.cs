/*
 * Reads a packaged asset synchronously into a byte array by calling static methods of a Java class
 * over JNI. The path is first trimmed to be relative to the assets folder. The regular asset store
 * is tried first and the expansion store second, and null comes back when both yield nothing or a
 * call throws.
 */
namespace Talmenix.Uno
{
	using UnityEngine;
	public class AndroidStreamingAssetSyncLoader
	{
		/// <summary>
		/// Created on the first call and kept for all later calls.
		/// </summary>
		static AndroidJavaClass platformSystemClass;

		public static byte[] LoadFile(string path)
		{
			//处理pathU3D里带有的apk路径格式
			string target = "!assets/";
			int sub = path.IndexOf(target);
			// For example ".../base.apk!assets/cfg/a.bytes" becomes "cfg/a.bytes"; a path without
			// the marker is used unchanged.
			if (sub >= 0)
			{
				path = path.Substring(sub + target.Length);
			}
			Debug.Log("AndroidStreamingAssetSyncLoader At: " + path);
			
			if(platformSystemClass == null){
				platformSystemClass = new AndroidJavaClass("com.talmenix.bbmodule.system.jni.PlatformSystem");
			}
			try
			{
				byte[] data = null;
				if(platformSystemClass != null){
					data = platformSystemClass.CallStatic<byte[]>("readFromAssets",path);
				}
				Debug.LogError("platformSystemClass" + platformSystemClass);
				Debug.LogError("assetsreadFromAssets" + (data == null ? 0 : data.Length));
				
				if (data == null || data.Length == 0)
				{
					data = platformSystemClass.CallStatic<byte[]>("readForApkExpansion", "assets/"+path);
					Debug.LogError("readForApkExpansion" + (data == null ? 0 : data.Length));
				}

				if (data == null || data.Length == 0)
				{
					return null;
				}
				return data;
			}
			catch (System.Exception e){
				Debug.LogError("加载assets资源的时候 LoadFile Error " + e);
			}
			
			Debug.Log("LoadFile is null");
			return null;
		}
	}
}
