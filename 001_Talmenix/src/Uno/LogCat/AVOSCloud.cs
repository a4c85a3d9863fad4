/*
 * A component with one method taking a log message, stack trace and LogType.
 */
using UnityEngine;

namespace Talmenix.Uno.LogCat
{
    public class AVOSCloud : MonoBehaviour
    {
        public void AddLogToAVOSCloud(string logString, string stackTrace, LogType type)
        {
        }

    }
}
