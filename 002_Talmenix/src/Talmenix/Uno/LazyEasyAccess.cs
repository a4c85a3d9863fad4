/*
 * Creates one T per closed generic type on the first read of Ins, then reuses it.
 */
namespace Talmenix.Uno
{
	public class LazyEasyAccess<T> where T : new()
	{
		private static T _ins;

		public static T Ins
		{
			get
			{
				if (LazyEasyAccess<T>._ins == null)
				{
					LazyEasyAccess<T>._ins = new T();
				}
				return LazyEasyAccess<T>._ins;
			}
		}
	}
}
