// Stand-in for the Android device's Java side (UnityEngine): every Java call is recorded on the host's side and answered by a run's own handler.
using System;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>One call that reached the Java side: the class or object, the method or field, the arguments.</summary>
	public sealed class JavaCall
	{
		public string Class;
		public string Method;
		public object[] Args;
		public override string ToString() { return Class + "." + Method + "(" + string.Join(", ", Args) + ")"; }
	}

	public delegate void AndroidJavaRunnable();

	public class AndroidJavaObject : IDisposable
	{
		public string ClassName { get; private set; }

		public AndroidJavaObject(string className, params object[] args)
		{
			ClassName = className;
		}

		/// <summary>
		/// Records the call, runs at once a runnable handed to it (the UI thread), and answers what
		/// the run's handler says, else the default of the type (a Java object for AndroidJavaObject).
		/// </summary>
		protected T Answer<T>(string method, object[] args)
		{
			var call = new JavaCall { Class = ClassName, Method = method, Args = args ?? new object[0] };
			lock (Player.JavaCalls) Player.JavaCalls.Add(call);
			foreach (var a in call.Args)
			{
				if (a is AndroidJavaRunnable r) r();
			}
			object answer = Player.JavaHandler != null ? Player.JavaHandler(call) : null;
			if (answer != null) return (T)answer;
			if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(ClassName + "." + method);
			return default(T);
		}

		public void Call(string methodName, params object[] args) { Answer<object>(methodName, args); }
		public T Call<T>(string methodName, params object[] args) { return Answer<T>(methodName, args); }
		public void CallStatic(string methodName, params object[] args) { Answer<object>(methodName, args); }
		public T CallStatic<T>(string methodName, params object[] args) { return Answer<T>(methodName, args); }
		public T GetStatic<T>(string fieldName) { return Answer<T>(fieldName, null); }
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}

	/// <summary>A C# object that implements a Java interface: the Java side calls Invoke.</summary>
	public class AndroidJavaProxy
	{
		public readonly string javaInterfaceName;

		public AndroidJavaProxy(string javaInterface) { javaInterfaceName = javaInterface; }

		/// <summary>Calls the C# method of that name, as the Java side does.</summary>
		public virtual object Invoke(string methodName, object[] args)
		{
			var m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return m.Invoke(this, args);
		}
	}
}
