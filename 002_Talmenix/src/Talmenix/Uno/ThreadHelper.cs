/*
 * Lets code on any thread hand work to Unity's main thread. The first ThreadHelper to Awake
 * records its thread as main and survives scene loads, while later instances remove themselves.
 * Update copies and clears a locked static list of actions each frame and then runs them.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

namespace Talmenix.Uno
{
    public class ThreadHelper:MonoBehaviour
    {
        static List<Action> actions=new List<Action>();
        static Thread mainThread;
        public ThreadHelper()
        {
        }
        public static bool IsMainThread()
        {
            // Until some Awake records a thread, every caller counts as main, so queued actions
            // run immediately on whatever thread queues them.
            return mainThread ==null ? true :Thread.CurrentThread==mainThread;
        }
        void Awake()
        {
            if(mainThread!=null)
            {
                // Destroys only this component; its GameObject stays.
                Destroy(this);
                return;
            }
            mainThread=Thread.CurrentThread;
            DontDestroyOnLoad(this.gameObject);
        }
        void Update()
        {
            List<Action> actionCopy=new List<Action>();
            lock(actions)
            {
                actionCopy.AddRange(actions);
                foreach(var action in actionCopy)
                {
                    actions.Remove(action);
                }
            }
            // The actions run after the lock is released, so worker threads can keep queueing
            // while they execute.
            foreach(var action in actionCopy)
            {
                if(action!=null)
                    action();
            }
        }
        public static void QueueOnMainThread(Action action)
        {
            if(action==null)
                return;
            if(IsMainThread())
            {
                action();
                return;
            }
            lock(actions)
            {
                actions.Add(action);
            }
        }
        public static void QueueOnThreadPool(WaitCallback callBack,object state=null)
        {
            if(callBack==null)
                return;
            ThreadPool.QueueUserWorkItem(callBack,state);
        }
    }
}
