/*
 * Four log levels numbered 0 to 3 in declared order; Info is the default.
 */
using UnityEngine;

namespace Talmenix.Uno
{
    public enum LogLevel {
	    Info,
	    Debug,
	    Warning,
	    Error,
    }
}
