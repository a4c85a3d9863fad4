/*
 * Converts objects to and from BinaryFormatter byte streams, in memory or through files. Failures
 * are logged rather than thrown: reads give default(T) and in-memory writes give null.
 */
namespace Talmenix.Uno
{
	using System.IO;
	using System.Runtime.Serialization.Formatters.Binary;
	using System.Xml.Serialization;
	using UnityEngine;

	public class BinaryUtility
	{
		/// <summary>
		/// 将二进制流反序列化为对象
		/// </summary>
		public static T DeserializeBinary<T>(byte[] bytes)
		{
			// A null array, a stream that is not a BinaryFormatter payload or a cast to the wrong
			// T all land in the catch and give default(T).
			try
			{
				var formatter = new BinaryFormatter();
				using (var ms = new MemoryStream(bytes))
				{
					return (T)(formatter.Deserialize(ms));
				}
			}
			catch (System.Exception exception)
			{
				Debug.LogException(exception);
			}
			return default(T);
		}


		/// <summary>
		/// 从文件读取二进制流并反序列化为对象
		/// </summary>
		public static T DeserializeBinary<T>(string path)
		{
			// A missing file gives default(T) without logging.
			if (!File.Exists(path))
			{
				return default(T);
			}

			var bytes = File.ReadAllBytes(path);
			return DeserializeBinary<T>(bytes);
		}

		/// <summary>
		/// 将对象序列化为二进制流
		/// </summary>
		public static void SerializeBinary(string path, object o)
		{
			if (string.IsNullOrEmpty(path))
			{
				return;
			}

			var bytes = SerializeBinary(o);
			BBFileUtil.WriteAllBytes(path, bytes);
		}

		/// <summary>
		/// 将对象序列化为二进制流
		/// </summary>
		public static byte[] SerializeBinary(object o)
		{
			// Fails, and returns null, for example when the object graph holds a type not marked
			// [Serializable].
			try
			{
				var formatter = new BinaryFormatter();
				using (var memory = new MemoryStream())
				{
					formatter.Serialize(memory, o);

					var bytes = memory.ToArray();
					return bytes;
				}
			}
			catch (System.Exception exception)
			{
				Debug.LogException(exception);
			}
			return null;
		}
	}
}
