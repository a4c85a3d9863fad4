namespace Talmenix.Uno
{
	/// <summary>
	/// Values of uno.cfg's [keyvaluelist] section.
	/// </summary>
	public static class KeyValueList
	{
		public static string GetValue(string key, string defaultValue)
		{
			var section = new UnoCfg.ConfClass(UnoCfg.RawFile, "keyvaluelist");
			return section.Has(key) ? section.GetString(key) : defaultValue;
		}
	}
}
