namespace Talmenix.Uno.Internal
{
	using System.Linq;

	/// <summary>
	/// Channel names, as uno.cfg's [app] channel gives them.
	/// </summary>
	public class BabyChannel
	{
		public static string HUAWEI = "huawei";
		public static string ALL_IN_ONE = "all_in_one";
	}

	public static class BabyChannelHelper
	{
		/// <summary>
		/// The channel is listed in [app] pure_package_channels.
		/// </summary>
		public static bool IsPurePackeageChannel(string channel)
		{
			return IsListed("pure_package_channels", channel);
		}

		/// <summary>
		/// The channel is one of the comma-separated names of the [app] key listKey.
		/// </summary>
		internal static bool IsListed(string listKey, string channel)
		{
			string list = UnoCfg.App.GetString(listKey);
			if (string.IsNullOrEmpty(list) || string.IsNullOrEmpty(channel))
			{
				return false;
			}
			return list.Split(',').Any(item => item.Trim() == channel);
		}
	}
}
