/*
 * Converts objects to and from XML with XmlSerializer: from bytes, strings, nodes or files, and
 * back to strings or files. Failures are logged and turn into default(T) or a null string, and
 * file writes happen only when serialization succeeded.
 */
namespace Talmenix.Uno
{
	using System.IO;
	using System.Xml;
	using System.Xml.Serialization;
	using UnityEngine;

    public class Utf8StringWriter : StringWriter
    {
		/// <summary>
		/// StringWriter otherwise reports UTF-16, which XmlSerializer copies into the XML
		/// declaration; reporting UTF-8 makes the declaration say utf-8.
		/// </summary>
		public override System.Text.Encoding Encoding
		{
		 	// 此处修改解决输出中文乱码问题
		 	get { return System.Text.Encoding.UTF8; }
		 }
	}

	public class XmlUtility
	{
		/// <summary>
		/// 将XML二进制流反序列化为对象
		/// </summary>
		public static T DeserializeXml<T>(byte[] bytes)
		{
			T obj = default(T);
			try
			{
				XmlSerializer serializer = new XmlSerializer(typeof(T));
				using (var ms = new MemoryStream(bytes))
				{
					// StreamReader picks the encoding from a byte order mark and falls back to
					// UTF-8.
					TextReader reader = new StreamReader(ms);
					obj = (T)(serializer.Deserialize(reader));
					reader.Close();
				}
			}
			catch (System.Exception exception)
			{
				Debug.LogException(exception);
			}
			return obj;
		}


		/// <summary>
		/// 将XML字符串反序列化为对象
		/// </summary>
		public static T DeserializeXml<T>(string text)
		{
			T obj = default(T);
			try
			{
				XmlSerializer serializer = new XmlSerializer(typeof(T));
				StringReader reader = new StringReader(text);
				obj = (T)(serializer.Deserialize(reader));
				reader.Close();
			}
			catch (System.Exception exception)
			{
				Debug.LogException(exception);
			}
			return obj;
		}

		/// <summary>
		/// 将XML节点反序列化为对象
		/// </summary>
		public static T DeserializeXml<T>(XmlNode node)
		{
			T obj = default(T);
			try
			{
				XmlSerializer serializer = new XmlSerializer(typeof(T));
				XmlNodeReader reader = new XmlNodeReader(node);
				obj = (T)(serializer.Deserialize(reader));
				reader.Close();
			}
			catch (System.Exception exception)
			{
				Debug.LogException(exception);
			}
			return obj;
		}

		/// <summary>
		/// 从文件加载，并反序列化为对象
		/// </summary>
		public static T DeserializeXmlFromFile<T>(string path)
		{
			// A missing file gives default(T) without logging.
			if (!File.Exists(path))
			{
				return default(T);
			}

			string text = File.ReadAllText(path);
			return DeserializeXml<T>(text);
		}

		/// <summary>
		/// 将对象序列化为XML字符串
		/// </summary>
		public static string SerializeXml(object o)
		{
			string xmlString = null;
			try
			{
				// A null object throws here and, since the exception is caught, yields a null
				// string.
				XmlSerializer serializer = new XmlSerializer(o.GetType());

                using (StringWriter writer = new Utf8StringWriter())
                {
                    serializer.Serialize(writer, o);
                    xmlString = writer.ToString();
                }
			}
			catch (System.Exception exception)
			{
				Debug.LogException(exception);
			}
			return xmlString;
		}

		/// <summary>
		/// 将对象序列化为XML并写入文件
		/// </summary>
		public static void SerializeXmlToFile(string path, object o)
		{
			if (string.IsNullOrEmpty(path))
			{
				return;
			}

			var xmlString = SerializeXml(o);
			// A failed serialization leaves any existing file untouched.
			if (xmlString != null)
			{
				// Replaces the file, writing UTF-8 without a byte order mark.
				File.WriteAllText(path, xmlString);
			}
		}
	}
}
