/*
 * Event data whose handlers may set Canceled to flag cancellation.
 */
using System;

public class CancelableEventArgs : EventArgs
{
	public bool Canceled { get; set; }
}
