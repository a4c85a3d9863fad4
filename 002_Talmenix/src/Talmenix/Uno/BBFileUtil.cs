namespace Talmenix.Uno
{
	using System.IO;

	public static class BBFileUtil
	{
		/// <summary>
		/// Writes the file, creating its folder first.
		/// </summary>
		public static void WriteAllBytes(string path, byte[] bytes)
		{
			string dir = Path.GetDirectoryName(path);
			if (!string.IsNullOrEmpty(dir))
			{
				Directory.CreateDirectory(dir);
			}
			File.WriteAllBytes(path, bytes);
		}
	}
}
