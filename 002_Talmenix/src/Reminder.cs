/*
 * Shows targetObj after a countdown. StartReminder arms it with InitDelay, Update counts down and
 * activates the object when it reaches zero, and Suppress hides it and restarts the countdown with
 * ActivateDelay.
 */
using UnityEngine;

public class Reminder : MonoBehaviour {
    public GameObject targetObj;

    public float ActivateDelay;
    public float InitDelay;

    private float _currentTime;

    private bool _started;

    void Awake(){
        targetObj.SetActive(false);
    }

    public void StartReminder(){
        _started = true;
        // The extra 0.001 keeps the value above zero, so Update still fires when InitDelay is 0.
        _currentTime = InitDelay + 0.001f;
    }

    public void StopReminder(){
        _started = false;
        targetObj.SetActive(false);
    }

    public void Suppress(){
        targetObj.SetActive(false);
        // With ActivateDelay at 0 or less the countdown does not run again, so the object stays
        // hidden until StartReminder.
        _currentTime = ActivateDelay;
    }

    void Update(){
        if (!_started){
            return;
        }

        if(_currentTime > 0){
            _currentTime -= Time.deltaTime;
            if (_currentTime <= 0){
                targetObj.SetActive(true);
            }
        }
    }
}
