/*
 * Holds one captured log entry. ToString prints the time, message and stack trace on separate
 * lines, leaving out type and color.
 */
using System;
using UnityEngine;

namespace Talmenix.Uno.LogCat
{
    public class AutoLog
    {
        public string LogString;
        public string StackTrace;
        public DateTime time;
        public LogType type;
        
        public Color color;

        public override string ToString()
        {
            return time + "\n" + LogString + "\n" + StackTrace;
        }
    }
}
