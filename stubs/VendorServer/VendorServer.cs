// Stand-in for the vendor's servers (domain list, signed file URL, CDN): a small HTTP/1.1 server on
// 127.0.0.1 that clients reach by pointing the http proxy at it.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Talmenix.StandIn
{
	/// <summary>
	/// Answers every host alike, requests coming in absolute form through the proxy setting:
	/// the domain list path gives the JSON it was given, a POST of the signed file-URL request
	/// gives the URL of the resource path read back out of its Signature field (FileUrlBase + path),
	/// and any other request gives the file at its path under the folder, or 404.
	/// </summary>
	public sealed class VendorServer : IDisposable
	{
		public const string DomainListPath = "/apijson/3d/resourse_2_0.json";
		public const string FileUrlPath = "/api.php/v3/get_file_url";
		public const string FileUrlBase = "http://cdn.vendor.example/";

		readonly string folder;
		readonly string domainListJson;
		readonly TcpListener listener;

		/// <summary>The port listened on, known after Start.</summary>
		public int Port { get; private set; }

		/// <summary>The proxy address clients use, e.g. for HttpClient.DefaultProxy.</summary>
		public string ProxyUrl { get { return "http://127.0.0.1:" + Port; } }

		public VendorServer(string folder, string domainListJson)
		{
			this.folder = folder;
			this.domainListJson = domainListJson;
			listener = new TcpListener(IPAddress.Loopback, 0);
		}

		public void Start()
		{
			listener.Start();
			Port = ((IPEndPoint)listener.LocalEndpoint).Port;
			Task.Run(Accept);
		}

		public void Stop() { listener.Stop(); }

		public void Dispose() { Stop(); }

		async Task Accept()
		{
			while (true)
			{
				TcpClient client;
				try { client = await listener.AcceptTcpClientAsync(); }
				catch (Exception) { return; } // stopped
				_ = Task.Run(() => Serve(client));
			}
		}

		void Serve(TcpClient client)
		{
			using (client)
			using (NetworkStream stream = client.GetStream())
			{
				stream.ReadTimeout = stream.WriteTimeout = 10000;
				string[] request = ReadLine(stream).Split(' ');
				int length = 0;
				for (string line = ReadLine(stream); line != ""; line = ReadLine(stream))
					if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
						length = int.Parse(line.Substring(15).Trim());
				byte[] body = new byte[length];
				stream.ReadExactly(body, 0, length);

				string status = "200 OK";
				byte[] content;
				try
				{
					content = Answer(request[0], new Uri(new Uri("http://localhost"), request[1]).AbsolutePath, Encoding.UTF8.GetString(body));
				}
				catch (Exception e) { status = "400 Bad Request"; content = Encoding.UTF8.GetBytes(e.Message); }
				if (content == null) { status = "404 Not Found"; content = new byte[0]; }
				byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Length: " + content.Length + "\r\nConnection: close\r\n\r\n");
				stream.Write(head, 0, head.Length);
				stream.Write(content, 0, content.Length);
			}
		}

		byte[] Answer(string method, string path, string body)
		{
			if (method == "POST" && path == FileUrlPath)
			{
				string url = FileUrlBase + ResourcePath(body);
				return Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(new { data = new[] { new { url } } }));
			}
			if (path == DomainListPath)
			{
				return Encoding.UTF8.GetBytes(domainListJson);
			}
			string file = Path.Combine(folder, Uri.UnescapeDataString(path).TrimStart('/'));
			return File.Exists(file) ? File.ReadAllBytes(file) : null;
		}

		/// <summary>
		/// Reads the resource path back out of the posted Signature field, as TalmenixSigner's
		/// Decrypt does: the last 3 digits count the swaps, before them each swap's two 3-digit
		/// positions; undoing them last first gives "19700101|expires|escaped path|key".
		/// </summary>
		static string ResourcePath(string form)
		{
			string signature = null;
			foreach (string field in form.Split('&'))
				if (field.StartsWith("Signature="))
					signature = WebUtility.UrlDecode(field.Substring("Signature=".Length));
			int swaps = int.Parse(signature.Substring(signature.Length - 3));
			int start = signature.Length - 3 - swaps * 6;
			StringBuilder text = new StringBuilder(signature.Substring(0, start));
			for (int i = swaps - 1; i >= 0; i--)
			{
				int k = int.Parse(signature.Substring(start + 6 * i, 3));
				int m = int.Parse(signature.Substring(start + 6 * i + 3, 3));
				(text[k], text[m]) = (text[m], text[k]);
			}
			return Uri.UnescapeDataString(text.ToString().Split('|')[2]);
		}

		static string ReadLine(Stream stream)
		{
			StringBuilder line = new StringBuilder();
			for (int b = stream.ReadByte(); b != '\n'; b = stream.ReadByte())
			{
				if (b < 0) throw new EndOfStreamException();
				if (b != '\r') line.Append((char)b);
			}
			return line.ToString();
		}
	}
}
