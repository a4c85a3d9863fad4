/*
 * Owns a SimpleTimer created in Awake and advances it by calling its Update once per frame.
 */
using UnityEngine;
using Talmenix.Uno;

/// <summary>
/// 内置一个SimpleTimer
/// </summary>
public class SimpleTimerMono : MonoBehaviour {
	public SimpleTimer Core {get; private set;}

	void Awake(){
		Core = new SimpleTimer();
	}

	void Update(){
		Core.Update();
	}
}
