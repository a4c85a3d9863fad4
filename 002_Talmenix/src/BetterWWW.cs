/*
 * Wraps a WWW request as a yield instruction that keeps a coroutine suspended until the request
 * finishes or the timeout runs out. It then calls onComplete on success, or onFailed on error or
 * timeout. The failure path disposes the WWW itself; on success the caller receives the WWW and
 * must dispose it.
 */
using UnityEngine;
using System;

/// <summary>
/// 加载超时/加载失败 会返回到onFailed方法
/// NOTE: 需要配合Dispose使用
/// </summary>
public class BetterWWW : CustomYieldInstruction {
    private WWW www;
    private System.Action<WWW> onComplete;
    private Action<WWW> onFailed;
    private float timeout = 1;
    private bool failed = false;

    public BetterWWW(string url, System.Action<WWW> onComplete, Action<WWW> onFailed = null, float timeout = 1f) {
        www = new WWW(url.ToWWWUrl());
        this.onComplete = onComplete;
        this.onFailed = onFailed;
        this.timeout = timeout;
    }

    // Indicates if coroutine should be kept suspended
    public override bool keepWaiting {
        get {
            if (!www.isDone && !failed) {
                // The timeout counts down by scaled Time.deltaTime once per poll, so with
                // Time.timeScale at 0 it never expires. Once failed is set, the next poll takes
                // the failure branch even if the request is still running.
                timeout -= Time.deltaTime;
                if (timeout <= 0) {
                    failed = true;
                }
                return true;
            }
            if (www.error == null && !failed) {
                if (onComplete != null) {
                    onComplete(www);
                }
            }
            else {
                if (failed) {
                    Debug.Log("加载超时:" + www.url);
                }
                else {
                    Debug.Log(www.url + "\n" + www.error);
                }

                if (onFailed != null) {
                    onFailed(www);
                }

                www.Dispose();
            }
            return false;
        }
    }
}
