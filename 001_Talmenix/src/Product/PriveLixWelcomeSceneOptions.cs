/*
 * Holds welcome-scene settings as settable values: two actions, a start delay, an end-settings
 * object and after-init sequences. The type is marked obsolete.
 */
namespace Talmenix.Product
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;
	using Talmenix.Uno;

	[Obsolete("This class has no use anymore")]
	public class PriveLixWelcomeSceneOptions
	{
		public PriveLixWelcomeSceneOptions ()
		{
			// Only EndSettings gets a non-default starting value.
			EndSettings = new EndWelcomeSettingsSelfDestroy ();
		}

		public Action AppStartTriggerAction { get; set; }

		public Action AfterWelcomeSceneInit{ get; set; }

		public float StartDelay{ get; set; }

		public IEndWelcomeSettings EndSettings{ get; set;}

		public IEnumerable<IAfterSceneInitSequence> AfterInitSequences{ get; set;}
	}
}
