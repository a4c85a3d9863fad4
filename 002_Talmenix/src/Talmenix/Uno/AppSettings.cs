namespace Talmenix.Uno
{
	/// <summary>
	/// The app's settings, kept in PlayerPrefs.
	/// </summary>
	public static class AppSettings
	{
		public static IAppSettingsProvider Current { get; } = new PlayerPrefsDataStorage();
	}
}
