/*
 * A stopwatch whose result is printed only when its config switch is present.
 */
namespace Talmenix.Uno.Internal
{
	using UnityEngine;

	/// <summary>
	/// BB版本的Uno运行时秒表
	/// </summary>
	public class BBRealtimeStopwatch : RealtimeStopwatch
	{
		private string _sectionName;
		private string _switchName;

		public BBRealtimeStopwatch(string description, string sectionName = null, string switchName = null)
			: base(description)
		{
			_sectionName = sectionName;
			_switchName = switchName;
		}

		protected override void DisplayResult()
		{
			// Without both names the result always prints; with them it prints only if the section
			// exists and the looked-up value is non-null.
			if (string.IsNullOrEmpty(_sectionName) || string.IsNullOrEmpty(_switchName))
			{
				base.DisplayResult();
				return;
			}

			if (UnoCfg.RawFile.Sections.ContainsSection(_sectionName))
			{
				var value = UnoCfg.RawFile.Sections[_sectionName][_switchName];
				if (value != null)
				{
					base.DisplayResult();
				}
			}
		}
	}
}
