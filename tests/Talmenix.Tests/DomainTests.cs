/*
 * Tests DomainManager, TalmenixSigner and BetterWWW against a local VendorServer, which all HTTP
 * reaches through the shared proxy. The server offers a list of two CDN bases and three copies of
 * pkg.bin whose text ("root", "a", "b") shows which base served a download. DomainManager caches
 * the list in domain.json under the persistent folder, remembers the picked base in
 * TalmenixSigner.NowStandbyDomainUrl, and downloads through PackageDownloader. Until pumps frames
 * until a condition holds. The constructor clears the signer's held list and earlier download
 * data, so each test starts from the server.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Talmenix.Automobilecity;
using Talmenix.StandIn;
using Talmenix.Uno.AssetBundleManager;
using UnityEngine;
using Xunit;

namespace Talmenix.Tests
{
	/// <summary>J14 against the vendor's server stand-in, reached only through the proxy on 127.0.0.1.</summary>
	public class DomainTests : PlayerTest, IDisposable
	{
		const string A = "http://cdn.vendor.example/a/", B = "http://cdn.vendor.example/b/";
		/// <summary>
		/// The server's list holds A then B under the key domian.
		/// </summary>
		const string List = "{\"data\":[{\"domian\":[\"" + A + "\",\"" + B + "\"]}]}";
		readonly VendorServer server;
		static string domainJson { get { return Path.Combine(Application.persistentDataPath, "domain.json"); } }
		static string package { get { return Path.Combine(Application.persistentDataPath, "pkg.bin"); } }

		public DomainTests()
		{
			var folder = Path.Combine(Root, "server");
			// Writes one copy at the server root and one under a/ and b/, each at
			// talmenix/android/pkg.bin.
			foreach (var (dir, text) in new[] { ("", "root"), ("a/", "a"), ("b/", "b") })
			{
				Directory.CreateDirectory(Path.Combine(folder, dir + "talmenix/android"));
				File.WriteAllText(Path.Combine(folder, dir + "talmenix/android/pkg.bin"), text);
			}
			server = new VendorServer(folder, List);
			server.Start();
			Proxy.Address = new Uri(server.ProxyUrl);
			TalmenixSigner.jsonData = null;
			DomainManager.ClearAllDownLoadData("pkg.bin");
		}

		/// <summary>
		/// IDisposable is listed again on this class, so this method, not the base one, runs at
		/// disposal. It stops the server before the base deletes the temp folder.
		/// </summary>
		public new void Dispose()
		{
			server.Dispose();
			base.Dispose();
		}

		/// <summary>
		/// Tries up to 1000 times, with a frame and a 5 ms sleep each, then returns the final
		/// check.
		/// </summary>
		static bool Until(Func<bool> done)
		{
			for (int i = 0; i < 1000 && !done(); i++) { Player.Frame(); Thread.Sleep(5); }
			return done();
		}

		string Download(DomainManager domains)
		{
			// Deleting the package first means its existence afterwards proves that this download
			// finished.
			File.Delete(package);
			domains.DownloadFromUrlCombine(new PackageDownloader(), "pkg.bin");
			return Until(() => File.Exists(package)) ? File.ReadAllText(package) : null;
		}

		[Fact]
		public void DomainManagerCachesTheListAndDownloadsFromTheRememberedDomain()
		{
			var domains = new GameObject("domains").AddComponent<DomainManager>();
			bool called = false;
			// GetDomainUrlJson fetches the server list and stores it verbatim in domain.json.
			DomainManager.GetDomainUrlJson(() => called = true);
			Assert.True(Until(() => called));
			Assert.Equal(List, File.ReadAllText(domainJson));

			// The cached file is reused (not the server's list); the remembered default serves this one.
			var cached = "{\"data\":[{\"domian\":[\"" + B + "\",\"" + A + "\"]}]}";
			// The cached list puts B first. The first download still comes from the root, after
			// which B is remembered, so the next download is "b". The cache file is left as
			// written.
			File.WriteAllText(domainJson, cached);
			Assert.Equal("root", Download(domains));
			Assert.Equal(B, TalmenixSigner.NowStandbyDomainUrl);
			Assert.Equal("b", Download(domains));
			Assert.Equal(B, Common.CommonBaseUrlName);
			Assert.Equal(cached, File.ReadAllText(domainJson));

			// Two requests for one file while the list is still loading: the file arrives and nothing throws.
			File.Delete(domainJson);
			Player.Logs.Clear();
			// This first request overlaps the one inside Download. The list is fetched again, and
			// success is logged once per request.
			domains.DownloadFromUrlCombine(new PackageDownloader(), "pkg.bin");
			Assert.Equal("b", Download(domains));
			Assert.True(Until(() => Player.Logs.Count(l => l.Contains("获取域名json成功")) == 2));
			Assert.DoesNotContain(Player.Logs, l => l.StartsWith("Exception: "));
		}

		[Fact]
		public void OrgDomainIsDroppedListWithoutDomainsIsFetchedAndFailedFetchFallsBackToCache()
		{
			var domains = new GameObject("domains").AddComponent<DomainManager>();
			// The cache has an empty list and the remembered base is an .org one. The download
			// then fetches the server list, picks A and rewrites domain.json with it.
			File.WriteAllText(domainJson, "{\"data\":[{\"domian\":[]}]}");
			TalmenixSigner.NowStandbyDomainUrl = "http://cdn.vendor.org/";
			Assert.Equal("a", Download(domains));
			Assert.Equal(A, TalmenixSigner.NowStandbyDomainUrl);
			Assert.Equal(List, File.ReadAllText(domainJson));
			// The forced pick stays: a list of only the remembered domain keeps it, an empty list falls back to it.
			TalmenixSigner.jsonData = new DomainJsonData("{\"data\":[{\"domian\":[\"" + A + "\"]}]}");
			Assert.Equal("a", Download(domains));
			TalmenixSigner.jsonData = new DomainJsonData("{\"data\":[{\"domian\":[]}]}");
			Assert.Equal("a", Download(domains));

			// With the server down, DownLoadDomainUrlJson still calls back and falls back to the
			// cached list, which holds only B.
			File.WriteAllText(domainJson, "{\"data\":[{\"domian\":[\"" + B + "\"]}]}");
			server.Stop();
			bool called = false;
			DomainManager.DownLoadDomainUrlJson(() => called = true);
			Assert.True(Until(() => called));
			Assert.Equal(new[] { B }, TalmenixSigner.jsonData.datas.domains);

			// SetConfig with no lines drops the download directory setting, and a new
			// DomainManager logs that downloads cannot proceed.
			SetConfig();
			new GameObject("unset").AddComponent<DomainManager>();
			Assert.Contains("Log: 尚未配置下载目录，后续下载均不能进行", Player.Logs);
		}

		[Fact]
		public void SignerGetsTheUrlOfTheSignedPathAndThrowsWhenTheServerIsGone()
		{
			// GetTrueUrl returns FileUrlBase followed by the same path, including the non-ASCII
			// character and the space.
			Assert.Equal(VendorServer.FileUrlBase + "res/中 a.zip", TalmenixSigner.GetTrueUrl("res/中 a.zip"));
			var www = TalmenixSigner.CreateWWW("res/b.zip");
			Assert.True(Until(() => www.isDone));
			// The signer's response carries the resolved address as a JSON url field.
			Assert.Contains("\"url\":\"" + VendorServer.FileUrlBase + "res/b.zip\"", www.text);

			server.Stop();
			// Once the server is gone, GetTrueUrl throws and logs the address-resolution error.
			Assert.ThrowsAny<Exception>(() => TalmenixSigner.GetTrueUrl("res/c.zip"));
			Assert.Contains(Player.Logs, l => l.StartsWith("Error: 资源地址解析出错"));
		}

		class Host : MonoBehaviour { }

		/// <summary>
		/// Yielding the BetterWWW makes the coroutine wait on it.
		/// </summary>
		static IEnumerator Wait(BetterWWW www) { yield return www; }

		[Fact]
		public void BetterWWWCompletesOrFailsOnMissingFileAndTimeout()
		{
			var host = new GameObject("host").AddComponent<Host>();
			string Load(string url, float timeout)
			{
				string got = null;
				// The success callback records "ok" plus the text, and the failure callback
				// records "failed"; Until waits for either.
				host.StartCoroutine(Wait(new BetterWWW(url, w => got = "ok " + w.text, w => got = "failed", timeout)));
				Until(() => got != null);
				return got;
			}
			File.WriteAllText(Path.Combine(Root, "f.txt"), "hi");
			Assert.Equal("ok hi", Load(Path.Combine(Root, "f.txt"), 5));
			Assert.Equal("failed", Load(Path.Combine(Root, "missing.txt"), 5));

			// The listener accepts connections through the proxy address but never answers, so the
			// request hangs until the 0.1 s timeout fails it and logs the timeout.
			var silent = new TcpListener(IPAddress.Loopback, 0);
			silent.Start();
			try
			{
				Proxy.Address = new Uri("http://127.0.0.1:" + ((IPEndPoint)silent.LocalEndpoint).Port);
				Assert.Equal("failed", Load("http://cdn.vendor.example/slow", 0.1f));
				Assert.Contains("Log: 加载超时:http://cdn.vendor.example/slow", Player.Logs);
			}
			finally { silent.Stop(); }
		}
	}
}
