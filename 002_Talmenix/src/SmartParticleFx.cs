/*
 * Shows and hides a particle effect taken from the same GameObject in Awake. Play activates the
 * object and plays the system with its children. Hide stops emission and lets existing particles
 * finish, and Update deactivates the object once nothing is alive. AutoHide applies the same
 * deactivation whenever the effect has finished.
 */
using UnityEngine;

/// <summary>
/// 粒子特效：带有粒子效果的淡出
/// </summary>
public class SmartParticleFx : MonoBehaviour {
	public bool AutoHide = false;

    private bool _isHiding = false;
    
    private ParticleSystem _par;

    void Awake(){
        _par = GetComponent<ParticleSystem>();
    }

    /// <summary>
    /// 播放效果；同时会激活游戏物体
    /// </summary>
    public void Play(){
        gameObject.SetActive(true);
        _par.Play(true);
    }

    /// <summary>
    /// 隐藏效果
    /// </summary>
    public void Hide(){
        // Only a playing system is stopped and marked for hiding; calling Hide on a stopped one
        // leaves the object active unless AutoHide is on.
        if(_par.isPlaying) {
            _par.Stop(true);
            _isHiding = true;
        }
    }

    /// <summary>
    /// 自动隐藏物体
    /// </summary>
    void Update(){
        if (_isHiding || AutoHide){
            if(!_par.IsAlive(true)){
                _isHiding = false;
                gameObject.SetActive(false);
            }
        }
    }
}
