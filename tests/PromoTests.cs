/*
 * Tests the promo module against an HTTP server run by the fixture. xUnit builds a new PromoTests
 * for each test, so each test gets its own listener on a free loopback port, its own file map and
 * a fresh player. LETTERS_WWW_REDIRECT points at that server, so store page and icon requests
 * arrive under paths that f_Serve fills in ml_files. Results come back two ways: OnDataReceived
 * announcements, collected with their times, and the callback used by f_Fetch. Dispose restores
 * the variable, the platform and receive_app_name, which the tests change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

/// <summary>The promo module; store pages and icons come from a server of the test on a loopback port.</summary>
public class PromoTests : IDisposable
{
	readonly HttpListener m_server = new HttpListener();
	/// <summary>
	/// Maps the path and query, as RawUrl gives them, to the body to serve. It is locked because
	/// f_Listen reads it on a pool thread while tests write it.
	/// </summary>
	readonly Dictionary<string, byte[]> ml_files = new Dictionary<string, byte[]>();
	/// <summary>
	/// Filled by f_Received in announcement order; ml_times holds Time.time for each entry, for the
	/// spacing checks.
	/// </summary>
	readonly List<PackageData> ml_got = new List<PackageData>();
	readonly List<float> ml_times = new List<float>();
	/// <summary>
	/// Values from before this test, put back by Dispose.
	/// </summary>
	readonly string m_redirect = Environment.GetEnvironmentVariable("LETTERS_WWW_REDIRECT");
	readonly RuntimePlatform m_platform = Application.platform;

	// Store page paths (through the redirect) and pages of Android, iOS, Windows Phone: {0} the name, {1} the icon link.
	static readonly string[] ms_paths = { "/play.google.com/store/apps/details?id=", "/itunes.apple.com/app/", "/www.microsoft.com/store/phoneappid/" };
	/// <summary>
	/// Format strings where {0} becomes the app name and {1} the icon host and path without a
	/// scheme. The iOS page has an extra icon before the app lockup whose path the server never
	/// serves, so reading that one gives no icon.
	/// </summary>
	static readonly string[] ms_pages =
	{
		"<div class=\"id-app-title\" tabindex=\"0\">{0}</div><img class=\"cover-image\" src=\"//{1}=w300-rw\" alt>",
		"<img src-swap-high-dpi=\"http://other.example/x.png\"><div class=\"lockup product application\"><h1 itemprop=\"name\">{0}</h1><img src-swap-high-dpi=\"http://{1}\"></div>",
		"<h1 id=\"page-title\" class=\"header-small m-v-n srv_title srv_microdata\" itemprop=\"name\">{0}</h1><meta property=\"og:image\" content=\"//{1}?w=150&amp;h=150&amp;q=60\">",
	};

	public PromoTests()
	{
		// Binding to port 0 makes the system pick a free port. It is read and freed, then given to
		// HttpListener.
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		string url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		m_server.Prefixes.Add(url + "/");
		m_server.Start();
		// f_Listen runs on the thread pool and stops once GetContextAsync throws, as it does after
		// Close.
		Task.Run(f_Listen);
		// The redirect and the handler are in place before Game.f_Start, which loads the promo
		// module.
		Environment.SetEnvironmentVariable("LETTERS_WWW_REDIRECT", url);
		MarketBridge.OnDataReceived += f_Received;
		Game.f_Start();
	}

	public void Dispose()
	{
		// Unhooked first, because OnDataReceived is static and would otherwise keep feeding this
		// instance.
		MarketBridge.OnDataReceived -= f_Received;
		Environment.SetEnvironmentVariable("LETTERS_WWW_REDIRECT", m_redirect);
		Application.platform = m_platform;
		PrimarySettings.receive_app_name = false;
		m_server.Close();
	}

	void f_Received(string bundle, PackageData data)
	{
		ml_got.Add(data);
		ml_times.Add(Time.time);
	}

	async Task f_Listen()
	{
		while (m_server.IsListening)
		{
			HttpListenerContext c;
			// Any failure to get a request ends the loop.
			try { c = await m_server.GetContextAsync(); } catch { return; }
			byte[] body;
			// Unknown paths, such as icons that were not served, get 404 with no body.
			lock (ml_files) ml_files.TryGetValue(c.Request.RawUrl, out body);
			c.Response.StatusCode = body == null ? 404 : 200;
			if (body != null) c.Response.OutputStream.Write(body, 0, body.Length);
			c.Response.Close();
		}
	}

	void f_Put(string path, byte[] body) { lock (ml_files) ml_files[path] = body; }

	/// <summary>A PNG header of that width and height.</summary>
	static byte[] f_Png(int size)
	{
		// The size is written as two bytes, high then low, at offsets 18–19 and 22–23 after the
		// copied prefix. For example, 300 stores 1 and 44 in each pair; sizes above 65535 lose
		// their high bits.
		var b = new byte[24];
		new byte[] { 0x89, 80, 78, 71, 13, 10, 26, 10, 0, 0, 0, 13, 73, 72, 68, 82 }.CopyTo(b, 0);
		b[18] = b[22] = (byte)(size >> 8);
		b[19] = b[23] = (byte)size;
		return b;
	}

	/// <summary>Serves the app's store page (the platform's, or the given text) and an icon of that width.</summary>
	void f_Serve(string alias, int platform, string page = null, int icon = 128, string locale = "")
	{
		string path = ms_paths[platform];
		// Android appends the alias and then the locale as given, such as &hl=ru. The others put
		// the locale before app/ or store/ and the alias after, so ru/ turns /store/ into
		// /ru/store/.
		path = platform == 0 ? path + alias + locale : path.Replace("/app/", "/" + locale + "app/").Replace("/store/", "/" + locale + "store/") + alias;
		f_Put(path, Encoding.UTF8.GetBytes(page ?? string.Format(ms_pages[platform], "Name " + alias, "icons.example/" + alias + ".png")));
		// The Android icon is served with =w300 appended, matching the suffix its page carries;
		// the other platforms use the bare link.
		f_Put("/icons.example/" + alias + ".png" + (platform == 0 ? "=w300" : ""), f_Png(icon));
	}

	[Theory]
	[InlineData(RuntimePlatform.Android, "market://search?q=pub:", "Android")]
	[InlineData(RuntimePlatform.IPhonePlayer, "itms-apps://itunes.apple.com/developer/", "iOS")]
	[InlineData(RuntimePlatform.WP8Player, "ms-windows-store:search?publisher=", "WindowsPhone")]
	public void MoreGamesOpensThePublishersStoreSearchAndLogsIt(RuntimePlatform platform, string store, string name)
	{
		Application.platform = platform;
		Assert.True(Host.f_Send("MoreGames", "Action"));
		// The url line must be second to last and the analytics line last.
		Assert.Equal("url: " + store + PrimarySettings.default_acc, Engine.ml_log[Engine.ml_log.Count - 2]);
		Assert.Equal("analytics: OpenURL " + name + ": MoreGames | Promo | ver_1.0", Engine.ml_log.Last());
	}

	[Fact]
	public void StoreDataOfEachPromoAppIsFetchedAndAnnouncedATenthOfASecondApart()
	{
		// Names are read from pages, and every app in primary_set is served first so each fetch
		// finds its page.
		PrimarySettings.receive_app_name = true;
		PackageInfo[] apps = PrimarySettings.primary_set.ToArray();
		foreach (PackageInfo app in apps) f_Serve(app.app_alias, 0);
		// EnqueItems takes them all at once. The 0.1 s spacing is checked over the first three, so
		// primary_set must hold at least three apps.
		Game.f_Find("MoreGames").GetComponent<MarketBridge>().EnqueItems(apps);
		Host.f_Wait(0.5f);
		Assert.Equal(apps.Select(a => a.app_bundle), ml_got.Select(d => d.app_bundle));
		Assert.Equal(apps.Select(a => "Name " + a.app_alias), ml_got.Select(d => d.app_name));
		Assert.All(ml_got, d => Assert.Equal(128, d.app_icon.width));
		Assert.Equal(0.1f, ml_times[1] - ml_times[0], 3);
		Assert.Equal(0.1f, ml_times[2] - ml_times[1], 3);
	}

	[Fact]
	public void PanelTakesItsContentsSizeAfterTheFrameCappedAndMovesByItsHeight()
	{
		var panel = (RectTransform)Game.f_Find("PromoPanel").transform;
		// Before any resize the panel is 65x315, the max_size the next test overrides, and sits
		// its height below, at -315.
		Assert.Equal(new Vector2(65, 315), panel.sizeDelta);
		Assert.Equal(-315, panel.localPosition.y);
		((RectTransform)Game.f_Find("PromoContent").transform).sizeDelta = new Vector2(40, 120);
		// ResizePannel changes nothing in its own frame; after one 0.02 s frame, content of 40x120
		// gives 50x130 and y follows to -130.
		Host.f_Send("PromoPanel", "ResizePannel");
		Assert.Equal(new Vector2(65, 315), panel.sizeDelta);
		Host.f_Wait(0.02f);
		Assert.Equal(new Vector2(50, 130), panel.sizeDelta);
		Assert.Equal(-130, panel.localPosition.y);
	}

	/// <summary>A zero in max_size leaves that side; content no bigger than its padding collapses it; a panel on its anchor stays, one above moves up.</summary>
	[Theory]
	[InlineData(0, 315, 60, 20, 0, 7, 0, 0)]
	[InlineData(0, 315, 60, 120, 0, 7, 130, 0)]
	[InlineData(65, 0, 40, 120, 20, 50, 9, 9)]
	public void PanelSizingRules(float maxX, float maxY, float contentX, float contentY, float y, float width, float height, float newY)
	{
		// In rows one and two a max x of 0 keeps width 7; content height 20 gives 0 and 120 gives
		// 130, and y stays 0. In row three a max y of 0 keeps height 9, width 40 gives 50, and y
		// goes from 20 to 9.
		var panel = (RectTransform)Game.f_Find("PromoPanel").transform;
		panel.GetComponent<PannelResizer>().max_size = new Vector2(maxX, maxY);
		panel.sizeDelta = new Vector2(7, 9);
		panel.localPosition = new Vector3(0, y, 0);
		((RectTransform)Game.f_Find("PromoContent").transform).sizeDelta = new Vector2(contentX, contentY);
		Host.f_Send("PromoPanel", "ResizePannel");
		Host.f_Wait(0.02f);
		Assert.Equal(new Vector2(width, height), panel.sizeDelta);
		Assert.Equal(newY, panel.localPosition.y);
	}

	/// <summary>Each platform's store URL (with the locale when asked) and its own tags for the name and the icon; the EditorAction hears it.</summary>
	[Theory]
	[InlineData(RuntimePlatform.Android, 0, "&hl=ru")]
	[InlineData(RuntimePlatform.IPhonePlayer, 1, "")]
	[InlineData(RuntimePlatform.WP8Player, 2, "ru/")]
	public void EachPlatformsStorePageGivesTheNameAndIcon(RuntimePlatform platform, int index, string locale)
	{
		Application.platform = platform;
		PrimarySettings.receive_app_name = true;
		// Russian is the system language during the fetch, and the served paths carry the locale
		// expected for it when locale is asked for. It is restored right after the fetch.
		SystemLanguage language = Application.systemLanguage;
		Application.systemLanguage = SystemLanguage.Russian;
		f_Serve("app.one", index, null, 100, locale);
		PackageData got = f_Fetch(locale.Length > 0);
		Application.systemLanguage = language;
		Assert.Equal("Name app.one", got.app_name);
		Assert.Equal(100, got.app_icon.width);
	}

	/// <summary>A page without the tags, a small icon, names not asked for, a failed request (no page): still heard, without them.</summary>
	[Theory]
	[InlineData(0, "<p>no store markup</p>", 128, true, "", false)]
	[InlineData(1, "<p>no store markup</p>", 128, true, "", false)]
	[InlineData(2, "<p>no store markup</p>", 128, true, "", false)]
	[InlineData(0, null, 99, true, "Name app.one", false)]
	[InlineData(0, null, 128, false, "", true)]
	[InlineData(0, null, 128, true, null, false)]
	public void MissingPartsAreLeftEmpty(int index, string page, int icon, bool named, string name, bool hasIcon)
	{
		// A null name marks the row where nothing is served, so both requests get 404. In row four
		// a 99-wide icon is dropped but the name kept; in row five names are not asked for, so
		// only the icon comes back.
		Application.platform = new[] { RuntimePlatform.Android, RuntimePlatform.IPhonePlayer, RuntimePlatform.WP8Player }[index];
		PrimarySettings.receive_app_name = named;
		if (name != null) f_Serve("app.one", index, page, icon);
		PackageData got = f_Fetch(false);
		Assert.Equal(name ?? "", got.app_name);
		Assert.Equal(hasIcon, got.app_icon != null);
		Assert.Empty(Engine.ml_errors);
	}

	/// <summary>One package fetched as an editor call would: heard through the EditorAction, not announced.</summary>
	PackageData f_Fetch(bool locale)
	{
		// GetPackageDataOneShot runs as a coroutine with heard.Add as its callback. After 0.1 s
		// exactly one result must be heard and none announced.
		MarketBridge bridge = Game.f_Find("MoreGames").GetComponent<MarketBridge>();
		var heard = new List<PackageData>();
		bridge.StartCoroutine(bridge.GetPackageDataOneShot(new PackageInfo("app.one", "app.one"), heard.Add, false, locale));
		Host.f_Wait(0.1f);
		Assert.Empty(ml_got);
		return Assert.Single(heard);
	}
}
