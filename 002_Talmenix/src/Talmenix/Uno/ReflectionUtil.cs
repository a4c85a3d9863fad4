namespace Talmenix.Uno
{
	using System;
	using System.Linq;
	using System.Reflection;

	public static class ReflectionUtil
	{
		/// <summary>
		/// The concrete types assignable to T in the loaded assemblies; an assembly whose types
		/// cannot be loaded is skipped.
		/// </summary>
		public static Type[] FindSubTypesInAllAssemblies<T>()
		{
			return AppDomain.CurrentDomain.GetAssemblies()
				.SelectMany(GetTypes)
				.Where(t => !t.IsAbstract && typeof(T).IsAssignableFrom(t))
				.ToArray();
		}

		static Type[] GetTypes(Assembly assembly)
		{
			try
			{
				return assembly.GetTypes();
			}
			catch (Exception)
			{
				return Type.EmptyTypes;
			}
		}
	}
}
