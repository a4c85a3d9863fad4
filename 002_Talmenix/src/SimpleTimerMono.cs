using UnityEngine;

/// <summary>
/// 内置一个SimpleTimer
/// </summary>
public class SimpleTimerMono : MonoBehaviour {
	/// <summary>
	/// Read-only from outside; only this component can assign Core.
	/// </summary>
	public SimpleTimer Core {get; private set;}
}
