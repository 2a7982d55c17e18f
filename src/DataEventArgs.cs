/*
 * Event arguments that carry one value, set once at construction.
 */
using System;

namespace KeyConfig
{
	public class DataEventArgs<T> : EventArgs
	{
		public DataEventArgs(T value)
		{
			Value	= value;
		}
		
		public T Value
		{
			get;
			private set;
		}
	}
}
