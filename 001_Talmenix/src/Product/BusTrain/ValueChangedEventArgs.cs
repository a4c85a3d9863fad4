/*
 * Carries the previous and new value of a changed value of any type.
 */
namespace Talmenix.Product.BusTrain
{
	using System;
	
	public class ValueChangedEventArgs<T> : EventArgs
	{
		public ValueChangedEventArgs(T oldVal, T newVal)
		{
			OldVal = oldVal;
			NewVal = newVal;
		}

		public T OldVal { get; private set; }
		public T NewVal { get; private set; }
	}

}
