// Scene loaders and levels. The game's own scenes hold no level menu, so these tests
// compose the scenes a level game's host registers after the game's: a level menu ("Levely") and
// its levels (Level1..Level3, last in build order), and small scenes holding the loaders.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;
using static Example.GameScenes;

public class LevelTests
{
	static readonly Texture zamek = new Texture { name = "zamek" }, splnen = new Texture { name = "splnen" };

	static string Active { get { return SceneManager.GetActiveScene().name; } }
	static string Text(string name) { return Host.FindActive(name).GetComponent<Text>().text; }
	static string Dialog() { return string.Join("|", Object.FindObjectsOfType<DialogOkno>().Select(d => d.dialogText.text)); }

	static void Load(string scene, float seconds = 0.1f)
	{
		SceneManager.LoadScene(scene);
		Host.Seconds(seconds);
	}

	static void Canvas()
	{
		GameObject es = Go("EventSystem");
		Add<EventSystem>(es);
		Add<StandaloneInputModule>(es);
		UiCanvas("Canvas");
	}

	static NactiScenu Loader(string name, Action<NactiScenu> set)
	{
		return Add<NactiScenu>(Go(name), n => { n.scenaNactena = new string[0]; set(n); });
	}

	// ---- scene loaders ----

	// An automatic, once-per-session, delayed NactiScenu loads only the first time; one that
	// loads only when missing adds its scene additively, and does nothing where the object is.
	[Fact]
	public void NactiScenuLoadsOncePerSessionDelayedAndOnlyWhenMissing()
	{
		TestHost.Start();
		Host.RegisterScene("Start", () => Loader("Nacitani", n => { n.autoProvadeni = NactiScenu.AutoProvadeni.Start; n.provedPouzeJednou = true; n.provedSeSpozdenim = true; n.casSpozdeni = 1; n.scenaNactena = new[] { "Cil" }; }));
		Host.RegisterScene("Cil", () => Go("Obsah cile"));
		Action chybi = () => Loader("Pridani", n => { n.autoProvadeni = NactiScenu.AutoProvadeni.Awake; n.provedPouzeKdyzChybi = true; n.hledanyObjekt = "Obsah cile"; n.scenaPridana = new[] { "Cil" }; });
		Host.RegisterScene("Chybi", chybi);
		Host.RegisterScene("Nechybi", () => { chybi(); Go("Obsah cile"); });

		Load("Start", 0.5f);
		Assert.Equal("Start", Active);
		Host.Seconds(0.6f);
		Assert.Equal("Cil", Active);
		Load("Start", 2);
		Assert.Equal("Start", Active);

		Load("Chybi");
		Assert.Equal("Chybi", Active);
		Assert.NotNull(GameObject.Find("Pridani"));
		Assert.NotNull(GameObject.Find("Obsah cile"));
		Load("Nechybi");
		Assert.Single(Object.FindObjectsOfType<Transform>(), t => t.name == "Obsah cile");
		TestHost.NoErrors();
	}

	// NactiScenuManager runs its loaders; the one-time scene loads on the first time only,
	// then the next scene by build index, and the last scene falls back to posledniScena.
	[Fact]
	public void NactiScenuManagerLoadsTheOneTimeSceneThenTheNextAndTheLastFallsBack()
	{
		TestHost.Start();
		Host.RegisterScene("Uvod", () =>
		{
			NactiScenu n = Loader("Nacitani", x => { x.nactiDalsiScenu = true; x.akceJednou = NactiScenu.AkceJednou.NactiScenu; x.nactenaScenaJednou = "Jednou"; });
			Add<NactiScenuManager>(n.gameObject, m => { m.autoProvadeni = NactiScenuManager.AutoProvadeni.Start; m.nactiScenu = new[] { n }; });
		});
		Host.RegisterScene("Dalsi", () => Go("Obsah"));
		Host.RegisterScene("Jednou", () =>
		{
			UiCanvas("Canvas");
			Btn(GameObject.Find("Canvas").transform, "Zpet", null, Loader("Nacitani", n => n.nactiDalsiScenu = true), "Proved");
		});

		Load("Uvod");
		Assert.Equal("Jednou", Active);
		Assert.Equal(1, PlayerPrefs.GetInt("Uvod_Nacitani"));
		Assert.True(Host.Click("Zpet"));
		Host.Frames(2);
		Assert.Equal("Menu", Active);
		Load("Uvod");
		Assert.Equal("Dalsi", Active);
		TestHost.NoErrors();
	}

	// NactiScenuInit runs its one-time first-launch action (here a scene) and afterwards loads
	// the normal scene.
	[Fact]
	public void NactiScenuInitRunsItsOneTimeActionOnTheFirstLaunchOnly()
	{
		string data = null;
		for (int launch = 0; launch < 2; launch++)
		{
			data = TestHost.Start(data);
			NactiScenuInit.init = false; // the game's own Init just ran it: start again as a fresh process
			Host.Reset(data);
			Host.RegisterScene("Init", () =>
			{
				BuildInit();
				NactiScenuInit n = GameObject.Find("SYSTEM").GetComponent<NactiScenuInit>();
				n.akceJednou = NactiScenuInit.AkceJednou.NactiScenu;
				n.nactenaScenaJednou = "Uvod VR";
			});
			Host.RegisterScene("Menu", BuildMenu);
			Host.RegisterScene("Uvod VR", () => Go("Obsah"));
			Host.StartGame();
			Host.Seconds(0.2f);
			Assert.Equal(launch == 0 ? "Uvod VR" : "Menu", Active);
			PlayerPrefs.Save();
		}
		TestHost.NoErrors();
	}

	// ---- the level menu and the levels ----
	static void RegisterLevels()
	{
		Host.RegisterScene("Levely", () =>
		{
			Canvas();
			Transform ct = GameObject.Find("Canvas").transform;
			LevelManager lm = Add<LevelManager>(Go("Levely"), l => l.textCelkoveSkore = Label(ct, "Celkovy cas", ""));
			lm.levelSpousteni = new LevelSpousteni[3];
			for (int i = 0; i < 3; i++)
			{
				Button b = Btn(ct, "Level " + (i + 1), null, null, null);
				lm.levelSpousteni[i] = Add<LevelSpousteni>(b.gameObject, l =>
				{
					l.zamek = zamek; l.splnen = splnen;
					l.cisloLevelu = Label(b.transform, "Cislo", "");
					l.skoreText = Label(b.transform, "Skore " + (i + 1), "");
					l.statusImage = Add<RawImage>(Go("Status " + (i + 1), b.transform, true));
				});
				b.onClick.AddPersistentListener(lm.levelSpousteni[i], "Proved");
			}
		});
		for (int i = 1; i <= 3; i++)
			Host.RegisterScene("Level" + i, () =>
			{
				Canvas();
				Transform ct = GameObject.Find("Canvas").transform;
				GameObject g = Go("Level");
				LevelSpousteniIngame l = Add<LevelSpousteniIngame>(g, x => { x.menuScena = "Levely"; x.offsetLevelIndex = 1 - SceneManager.GetSceneByName("Level1").buildIndex; });
				Add<NejlepsiSkoreManager>(g, n => { n.nejlepsiSkoreTyp = NejlepsiSkoreManager.NejlepsiSkoreTyp.MensiJeLepsi; n.pocetDesetinnychMist = 1; n.automatickyPlayerPrefs = true; });
				Btn(ct, "Splneno", null, l, "LevelSplnen");
				Btn(ct, "Dalsi level", null, l, "DalsiLevel");
				Btn(ct, "Restart", null, l, "RestartLevelu");
				Btn(ct, "Do menu", null, l, "DoMenu");
			});
	}

	static void StartLevels()
	{
		TestHost.Start();
		RegisterLevels();
		Load("Levely");
	}

	// A level finished in the given time, as its own gameplay reports it.
	static void Finish(float time)
	{
		TestHost.Find<NejlepsiSkoreManager>().PorovnejNejlepsiSkore(time);
		Assert.True(Host.Click("Splneno"));
	}

	static void Play(int level)
	{
		Assert.True(Host.Click("Level " + level));
		Host.Seconds(0.1f);
		Assert.Equal("Level" + level, Active);
	}

	static bool Locked(int level) { return Host.FindActive("Status " + level)?.GetComponent<RawImage>().texture == zamek; }

	// On the first start Level1 is unlocked and the others locked; completing Level1 shows it
	// completed with its time and Level2 unlocked; restart reloads the level.
	[Fact]
	public void CompletingALevelUnlocksTheNextInTheMenu()
	{
		StartLevels();
		Assert.Null(Host.FindActive("Status 1"));
		Assert.True(Locked(2));
		Assert.True(Locked(3));
		Assert.Equal("1", Host.FindActive("Level 1").transform.Find("Cislo").GetComponent<Text>().text);

		Play(1);
		LevelSpousteniIngame level = TestHost.Find<LevelSpousteniIngame>();
		Assert.True(Host.Click("Restart"));
		Host.Frames(2);
		Assert.Equal("Level1", Active);
		Assert.NotSame(level, TestHost.Find<LevelSpousteniIngame>());
		Finish(12.37f);
		Assert.Equal(1, EncryptedPlayerPrefs.GetInt("Level1"));
		Assert.Equal(-1, EncryptedPlayerPrefs.GetInt("Level2"));
		Assert.True(Host.Click("Do menu"));
		Host.Frames(2);
		Assert.Equal("Levely", Active);
		Assert.Equal(splnen, Host.FindActive("Status 1").GetComponent<RawImage>().texture);
		Assert.Equal("12.3", Text("Skore 1"));
		Assert.Null(Host.FindActive("Status 2"));
		Assert.True(Locked(3));
		Assert.Equal("", Text("Celkovy cas"));
		TestHost.NoErrors();
	}

	// A locked level asks for a rewarded ad, inside a level from a fresh start (the next level
	// unlocks and OK starts it) and in the menu (the level unlocks and the OK dialog says so).
	[Fact]
	public void ARewardedAdUnlocksALockedLevelInALevelAndInTheMenu()
	{
		StartLevels();
		Play(1);
		Assert.True(Host.Click("Dalsi level"));
		Host.Frame();
		Assert.Equal(-1, EncryptedPlayerPrefs.GetInt("Level2"));
		Assert.Contains("NEXT LEVEL IS\nUNLOCKED NOW", Dialog());
		TestHost.NoErrors();
		Assert.True(Host.Click("OK"));
		Host.Seconds(0.5f);
		Assert.Equal("Level2", Active);

		Assert.True(Host.Click("Do menu"));
		Host.Seconds(0.1f);
		Assert.True(Host.Click("Level 3"));
		Host.Frame();
		Assert.Equal(-1, EncryptedPlayerPrefs.GetInt("Level3"));
		Assert.Contains("LEVEL IS\nUNLOCKED NOW", Dialog());
		Assert.Null(Host.FindActive("Status 3"));
	}

	// With all levels done the total time shows their sum; "next" in the last level goes
	// back to the menu; replaying a level never turns a completed next level back to unlocked.
	[Fact]
	public void AllLevelsDoneShowTheTotalTimeAndTheLastLevelReturnsToTheMenu()
	{
		StartLevels();
		float[] times = { 10.5f, 20.2f, 7.9f };
		Play(1);
		foreach (string next in new[] { "Level2", "Level3", "Levely" })
		{
			Finish(times[Active[5] - '1']);
			Assert.True(Host.Click("Dalsi level"));
			Host.Seconds(0.1f);
			Assert.Equal(next, Active);
		}
		Assert.Equal("<color=#AAAAAA>TOTAL TIME IS</color> <color=#FFFFFF>38</color> <color=#AAAAAA>SECONDS</color>", Text("Celkovy cas"));
		Assert.Equal(38, EncryptedPlayerPrefs.GetInt("celkovyCas"));

		Play(1);
		Finish(9);
		Assert.Equal(1, EncryptedPlayerPrefs.GetInt("Level2"));
		TestHost.NoErrors();
	}

	// A completed previous level unlocks the next for the display only, and the total
	// time is dropped while any level is not done.
	[Fact]
	public void APreviousCompletionUnlocksTheDisplayOnlyAndNoTotalTimeUntilAllAreDone()
	{
		TestHost.Start();
		RegisterLevels();
		PlayerPrefs.SetInt("prvniLevelOdemknut", 1);
		EncryptedPlayerPrefs.SetInt("Level1", 1);
		EncryptedPlayerPrefs.SetInt("celkovyCas", 99);
		Load("Levely");
		Assert.Null(Host.FindActive("Status 2"));
		Assert.True(Locked(3));
		Assert.Equal(0, EncryptedPlayerPrefs.GetInt("Level2"));
		Assert.False(EncryptedPlayerPrefs.HasKey("celkovyCas"));
		Assert.Equal("", Text("Celkovy cas"));
	}
}
