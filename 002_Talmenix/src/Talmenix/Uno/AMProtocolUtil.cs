using System.Text.RegularExpressions;

namespace Talmenix.Uno
{
	public static class AMProtocolUtil
	{
		public static bool TryResolveProtocol(string protocol, out string codeName, out string bundleName, out string fileName)
		{
			Match match = Regex.Match(protocol, AudioAssetBundleUtil.AM2_PROTOCOL_MATCHING_PATTERN);
			if (match.Success)
			{
				codeName = match.Groups[1].Value;
				bundleName = match.Groups[2].Value;
				fileName = match.Groups[3].Value;
				return true;
			}
			// Reached only when the key has one slash after the scheme. The module is then left
			// null for the caller to fill.
			match = Regex.Match(protocol, AudioAssetBundleUtil.AM_PROTOCOL_MATCHING_PATTERN);
			if (match.Success)
			{
				codeName = null;
				bundleName = match.Groups[1].Value;
				fileName = match.Groups[2].Value;
				return true;
			}
			codeName = null;
			bundleName = null;
			fileName = null;
			return false;
		}
	}
}
