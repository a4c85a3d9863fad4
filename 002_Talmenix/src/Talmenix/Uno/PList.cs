namespace Talmenix.Uno
{
	using System.Collections.Generic;
	using Claunia.PropertyList;

	/// <summary>
	/// A property list's top dictionary, its values as plain .NET objects.
	/// </summary>
	public class PList : Dictionary<string, object>
	{
		public void Load(byte[] bytes)
		{
			var dict = (NSDictionary)PropertyListParser.Parse(bytes);
			foreach (var item in dict)
			{
				this[item.Key] = item.Value.ToObject();
			}
		}
	}
}
