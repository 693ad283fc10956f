using System;
using System.IO;
using System.Linq;
using Example;
using StandInServer;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// Against the server stand-in, started in-process on a free port over a temp folder.
public class WebTests : IDisposable
{
	readonly string root = Path.Combine(Path.GetTempPath(), "merge-web", Guid.NewGuid().ToString("N"));
	readonly Server server;

	public WebTests()
	{
		Directory.CreateDirectory(Path.Combine(root, "selfpromo"));
		Icon("a", 64, 64);
		Icon("b", 32, 48);
		server = new Server(root);
	}
	public void Dispose() { server.Dispose(); }

	// A PNG's signature and header: what the texture reads its size from.
	public static byte[] Png(int w, int h)
	{
		return new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10, 0, 0, 0, 13, (byte)'I', (byte)'H', (byte)'D', (byte)'R', 0, 0, 0, (byte)w, 0, 0, 0, (byte)h, 8, 6, 0, 0, 0 };
	}
	void Icon(string name, int w, int h) { File.WriteAllBytes(Path.Combine(root, "selfpromo", name + ".png"), Png(w, h)); }
	void List(params string[] rows) { File.WriteAllText(Path.Combine(root, "selfpromo", "selfpromo.txt"), string.Join("\n", rows) + "\n"); }
	static string Row(string icon, string title, int page) { return "http://www.sample-studio.example/selfpromo/" + icon + ".png;" + title + ";About " + title + ";https://store.example/app" + page; }
	static string Loading() { return Object.FindObjectsOfType<Text>().First(t => t.name == "Nacitani").text; }

	// The list and icons come from the server, a row with fewer than four fields and the
	// excluded game are skipped, and an entry opens its page.
	[Fact]
	public void OtherGamesListsValidRowsWithIconsAndAnEntryOpensItsPage()
	{
		List(Row("a", "Sky Racer", 1), "bad row;two fields", Row("b", "Ninja Warrior Temple", 2), Row("b", "Deep Diver", 3));
		TestHost.Start(null, server.Url);
		Assert.True(Host.Click("Other games"));
		Host.Seconds(1.5f);
		string[] shown = Host.Screen().Split('\n').Where(l => l.Contains("SelfPromo ikonka")).Select(l => l.Trim()).ToArray();
		Assert.Equal(new[]
		{
			"SelfPromo ikonka(Clone) [button] \"<size=30>SKY RACER</size> / <size=20>About Sky Racer</size>\" [image 64x64]",
			"SelfPromo ikonka(Clone) [button] \"<size=30>DEEP DIVER</size> / <size=20>About Deep Diver</size>\" [image 32x48]",
		}, shown);
		Assert.Null(Host.FindActive("Nacitani"));
		Assert.True(Host.Click("SelfPromo ikonka(Clone)"));
		Assert.Equal("https://store.example/app1", Application.openedURLs.Last());
		TestHost.NoErrors();
	}

	// New games are flagged only when the list grows since the last start; opening the list clears it.
	[Fact]
	public void NewGamesAreFlaggedOnlyWhenTheListGrows()
	{
		List(Row("a", "Sky Racer", 1), Row("b", "Deep Diver", 2));
		string data = TestHost.Start(null, server.Url);
		Assert.Null(Host.FindActive("Nova hra"));
		TestHost.Restart(data, server.Url);
		Assert.Null(Host.FindActive("Nova hra"));
		List(Row("a", "Sky Racer", 1), Row("b", "Deep Diver", 2), Row("a", "Cave Flyer", 3));
		TestHost.Restart(data, server.Url);
		Assert.NotNull(Host.FindActive("Nova hra"));
		Host.Click("Other games");
		TestHost.Restart(data, server.Url);
		Assert.Null(Host.FindActive("Nova hra"));
	}

	// The list's error paths: the server down, then no internet connection.
	[Fact]
	public void WithoutServerOrInternetTheListSaysSo()
	{
		List(Row("a", "Sky Racer", 1));
		server.Dispose();
		TestHost.Start(null, server.Url);
		Host.Click("Other games");
		Host.Seconds(1.5f);
		Assert.Equal("SERVER IS UNAVAILABLE", Loading());
		Assert.NotNull(Host.FindActive("Nacitani"));

		TestHost.Start();
		Application.internetReachability = NetworkReachability.NotReachable;
		Host.Click("Other games");
		Host.Seconds(1.5f);
		Assert.Equal("NO INTERNET CONNECTION", Loading());
	}

	// The rate button opens the store page and, as set, hides for good.
	[Fact]
	public void RateButtonOpensTheStorePageAndHidesForGood()
	{
		string data = TestHost.Start();
		Assert.True(Host.Click("Rate"));
		Assert.Equal(new GUIOtevriWeb().webAndroid, Application.openedURLs.Last());
		Host.Frame();
		Assert.Null(Host.FindActive("Rate"));
		TestHost.Restart(data);
		Assert.Null(Host.FindActive("Rate"));
		Assert.NotNull(Host.FindActive("Other games"));
	}

	static void Page(string method, int? arg = null)
	{
		GameScenes.Page(arg == null ? new[] { "page", method } : new[] { "page", method, arg.ToString() });
	}

	// The page's commands mute, pause, focus and limit content; an ad call sends its command.
	[Fact]
	public void PageCommandsMutePauseFocusLimitAndCallAnAd()
	{
		TestHost.Start();
		Page("apiMnger", 0);
		Assert.True(AudioListener.pause);
		Page("apiMnger", 1);
		Assert.False(AudioListener.pause);
		Page("apiMnger", 2);
		Assert.Equal(0f, Time.timeScale);
		Page("apiMnger", 3);
		Assert.Equal(1f, Time.timeScale);
		Page("apiMnger", 4);
		Assert.True(Cursor.lockState == CursorLockMode.Locked && !Cursor.visible);
		Page("callAd");
		Assert.Equal("midrollSurprise (110)", Application.externalEvals.Last());
		Page("apiMnger", 5);
		Assert.True(Cursor.lockState == CursorLockMode.None && Cursor.visible);
		Page("apiMnger", 6);
		Page("callAd", 1);
		Assert.Equal("midrollSurprise (211)", Application.externalEvals.Last());
		Page("apiMnger", 7);
		Assert.True(garter.contentLimitation);
	}

	// The site lock stays in force: the page's unknown host pauses the game, the message names it
	// and scene 0 loads.
	[Fact]
	public void TheSiteLockRefusesAnUnknownHost()
	{
		TestHost.Start();
		string shown = GameScenes.Page(new[] { "page", "protection" });
		Assert.Contains("message \"unlisted-portal.example has published this game illegally.", shown);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
		Assert.Contains("apiManager(3)", Application.externalEvals);
	}
}
