namespace Talmenix.Uno
{
	/// <summary>
	/// How the welcome scene ends (obsolete: nothing reads it).
	/// </summary>
	public interface IEndWelcomeSettings
	{
	}

	/// <summary>
	/// The welcome scene destroys itself when it ends.
	/// </summary>
	public class EndWelcomeSettingsSelfDestroy : IEndWelcomeSettings
	{
	}

	/// <summary>
	/// A step run after a scene's init (obsolete: nothing runs it).
	/// </summary>
	public interface IAfterSceneInitSequence
	{
	}
}
