using System.Linq;
using Example;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class ProgressTests
{
	static Engine Engine { get { return TestHost.Find<Engine>(); } }

	// Starts a run with the tutorial seen and the traffic thinned to one car in line, which the climb
	// at the start avoids, so that the run goes on while the aircraft flies straight.
	static Engine Play()
	{
		PlayerPrefs.SetInt("Tutorial mobil_tutorial", 1);
		TestHost.Find<EnemyVytvor>().vytvareniEnemakuCas = 30;
		foreach (EnemyVytvorBocniho b in Object.FindObjectsOfType<EnemyVytvorBocniho>()) b.gameObject.SetActive(false);
		Assert.True(Host.Click("Play"));
		Input.SetAxis("Vertical", 1);
		Host.Seconds(1);
		Input.SetAxis("Vertical", 0);
		return Engine;
	}

	// Flies straight to the score, then steers down into the buildings at the side.
	static Engine Crash(Engine e, int score = 0)
	{
		Host.RunUntil(() => e.skore >= score, 40);
		Input.SetAxis("Horizontal", 1);
		Input.SetAxis("Vertical", -1);
		Host.RunUntil(() => e.konecHry, 20);
		Input.SetAxis("Horizontal", 0);
		Input.SetAxis("Vertical", 0);
		Assert.True(e.konecHry);
		Host.Seconds(1);
		return e;
	}

	static int Reports(string id) { return Debug.log.Count(l => l.StartsWith("PlayGames: ReportProgress " + id + " 100: True")); }

	// Aircraft flown before, as the game keeps them: all but the first and the madness machine.
	static void Flown(int count)
	{
		PlayerPrefs.SetString("predchoziLitatka", string.Concat(GameScenes.Aircraft.Skip(1).Take(count).Select(a => "Litatko " + a + ";")));
	}

	// A run of 100 points and five seconds without moving grants both once, with notice and sound,
	// saved encrypted; the service gets them once the achievements button has signed in, and never twice.
	// The run with the last plane but the madness machine grants "Play with all planes".
	[Fact]
	public void AchievementsAreGrantedOnceSavedAndReportedAfterSignIn()
	{
		string data = TestHost.Start();
		PlayerPrefs.SetInt("autologinGPlus", 0);
		TestHost.Restart(data);
		Assert.False(SkoreManager.prihlasen);
		PlayGamesPlatform.DebugLogEnabled = true;
		Flown(10);
		Engine e = Crash(Play(), 100);
		string screen = Host.Screen();
		Assert.Contains("\"100 points\"", screen);
		Assert.Contains("\"No move\"", screen);
		Assert.Contains("\"Play with all planes\"", screen);
		Assert.Contains("Achievement", TestHost.Find<AchievementyManager>().audioSource.played);
		Assert.Equal(1, EncryptedPlayerPrefs.GetInt("100 POINTS"));
		Assert.False(PlayerPrefs.HasKey("100 POINTS"));
		Assert.Equal(0, Reports(VoxelFly.GPGSIds.achievement_100_points));

		Host.Click("Garage");
		Host.Seconds(1);
		Host.Click("Zpet garaz");
		Host.Frame();
		Assert.True(Host.Click("Achievementy tlacitko"));
		Host.Seconds(1);
		Assert.True(SkoreManager.prihlasen);
		Assert.Contains("achievements", PlayGamesPlatform.ShownUI);
		Assert.Equal(100.0, PlayGamesPlatform.AchievementProgress[VoxelFly.GPGSIds.achievement_100_points]);
		Assert.Equal(100.0, PlayGamesPlatform.AchievementProgress[VoxelFly.GPGSIds.achievement_no_move]);

		Assert.Equal(1, Reports(VoxelFly.GPGSIds.achievement_100_points));
		Assert.Equal(1, EncryptedPlayerPrefs.GetInt(VoxelFly.GPGSIds.achievement_100_points));

		// The next start knows both: nothing granted or reported again.
		TestHost.Restart(data);
		Assert.True(SkoreManager.prihlasen);
		Assert.False(TestHost.Find<AchievementyManager>().AchievementSplnen("100 POINTS"));
		Host.Seconds(1);
		Assert.DoesNotContain(Object.FindObjectsOfType<Text>(), t => t.text == "100 points");
		Assert.Empty(PlayGamesPlatform.AchievementProgress);
		TestHost.NoErrors();
	}

	// Sign-in on the first launch and then automatically; a new best is uploaded on the next Menu
	// load, a lower one is not; the score buttons show all tables or one.
	[Fact]
	public void BestScoresAreUploadedAndTheBoardsShown()
	{
		string data = TestHost.Start();
		Assert.True(SkoreManager.prihlasen);
		Assert.True(Host.Click("Zebricek"));
		Host.Frame();
		Assert.Contains("leaderboards", PlayGamesPlatform.ShownUI);
		int best = Crash(Play(), 60).skore;
		Assert.True(Host.Click("Zebricek konec"));
		Host.Frame();
		Assert.Contains("leaderboard:" + VoxelFly.GPGSIds.leaderboard_highscore, PlayGamesPlatform.ShownUI);

		Host.Click("Play Again");
		Host.Seconds(1);
		int lower = Crash(Engine).skore;
		Assert.True(lower < best);
		Host.Click("Play Again");
		Host.Seconds(1);
		Assert.Equal(new long[] { best }, PlayGamesPlatform.ReportedScores[VoxelFly.GPGSIds.leaderboard_highscore].Distinct());

		TestHost.Restart(data);
		Assert.True(SkoreManager.prihlasen);
		Assert.Equal(1, PlayGamesPlatform.AuthenticateCalls);

		// On an iPhone the board opens under the iPhone id that the scores go to.
		TestHost.Restart(data, setup: () => Application.platform = RuntimePlatform.IPhonePlayer);
		TestHost.Find<SkoreManager>().nejlepsiSkore[0].idTabulkyIphone = "highscore iphone";
		Crash(Play(), 60);
		Assert.True(Host.Click("Zebricek konec"));
		Host.Frame();
		Assert.Contains("leaderboard:highscore iphone", PlayGamesPlatform.ShownUI);
		TestHost.NoErrors();
	}

	// The launch event once per scene, a button's click, the game-over event with the plane and the
	// score, the counted loads; on Android nothing goes to the web portals.
	[Fact]
	public void AnalyticsEventsCarryTheirValues()
	{
		string data = TestHost.Start();
		Assert.Single(Analytics.Events, ev => ev.Name == "Spusteni Sceny" && ev.Values["Jednou"].Equals("Menu"));
		Host.Click("Zebricek");
		Assert.Contains(Analytics.Events, ev => ev.Name == "OnClickTlacitko" && ev.Values["Zebricek"].Equals("Kliknuto"));
		Engine e = Crash(Play());
		Assert.Contains(Analytics.Events, ev => ev.Name == "Konec hry" && ev.Values["Litatko"].Equals("Letadlo") && ev.Values["Skore"].Equals((float)e.skore));
		Assert.Null(Host.FindActive("IdNet prihlaseni"));
		Assert.Empty(WebPortal.IdNet.Submitted);
		Assert.Empty(WebPortal.Kongregate.Submitted);
		Host.Click("Garage");
		Host.Seconds(1);
		Assert.Equal(2, PlayerPrefs.GetInt("Menu_udalostLevelSplnen"));
		TestHost.Restart(data);
		Assert.DoesNotContain(Analytics.Events, ev => ev.Name == "Spusteni Sceny");
	}

	// On the IDNet platform the game-over score reaches the portal and its board shows, and an
	// achievement earned (the fifth plane) goes to the portal once, with no Play Games sign-in; the login
	// button logs in, shows the name and sends the kept score, and logs out; the other buttons show theirs.
	[Fact]
	public void OnIdNetTheScoreAndButtonsGoToThePortal()
	{
		GameScenes.platforma = PlatformyManager.Platforma.IDNet;
		try
		{
			TestHost.Start();
			Assert.True(WebPortal.IdNet.Loaded);
			Flown(4);
			Engine e = Play();
			Assert.Null(WebPortal.IdNet.Screen);
			Crash(e, 30);
			Assert.Equal(new[] { "Best score:" + e.skore }, WebPortal.IdNet.Submitted);
			Assert.Equal("board:Best score", WebPortal.IdNet.Screen);

			Host.Click("Garage");
			Host.Seconds(1);
			Host.Click("Zpet garaz");
			Host.Frame();
			Assert.True(Host.Click("IdNet prihlaseni"));
			Text jmeno = Host.FindActive("IdNet jmeno").GetComponent<Text>();
			Assert.Equal("Player", jmeno.text);
			Assert.Equal(46, jmeno.fontSize);
			Assert.Equal(2, WebPortal.IdNet.Submitted.Count);
			Host.Click("IdNet prihlaseni");
			Assert.False(WebPortal.IdNet.LoggedIn);
			Assert.Equal("", jmeno.text);
			foreach (string tl in new[] { "IdNet tabulka", "IdNet achievementy", "IdNet branding" }) Assert.True(Host.Click(tl));
			Assert.Equal(new[] { "board:Best score", "board:Best score", "achievements", "branding:MoreGames" }, WebPortal.IdNet.Shown);
			Assert.Empty(WebPortal.Kongregate.Submitted);
			Assert.Single(WebPortal.IdNet.Achievements, a => a == "Play with 5 planes");
			Assert.False(SkoreManager.prihlasen);
			Assert.Equal(0, PlayGamesPlatform.AuthenticateCalls);
			TestHost.NoErrors();
		}
		finally { GameScenes.platforma = PlatformyManager.Platforma.Vypnuto; }
	}

	// On Kongregate the API loads at the start and the game-over score goes as its statistic.
	[Fact]
	public void OnKongregateTheScoreGoesAsAStatistic()
	{
		GameScenes.platforma = PlatformyManager.Platforma.Kongregate;
		try
		{
			TestHost.Start();
			Assert.Contains("Kongregate: API nacteno 0|Guest|", Debug.log);
			Engine e = Crash(Play(), 30);
			Assert.Equal(e.skore, WebPortal.Kongregate.Boards["Best score"]);
			Assert.Empty(WebPortal.IdNet.Submitted);
		}
		finally { GameScenes.platforma = PlatformyManager.Platforma.Vypnuto; }
	}

	// A report the service refuses stays unconfirmed and goes again with the next send; a name not
	// configured grants nothing.
	[Fact]
	public void AFailedAchievementReportIsRetried()
	{
		TestHost.Start();
		AchievementyManager am = TestHost.Find<AchievementyManager>();
		Assert.False(am.AchievementSplnen("Unknown"));
		Assert.True(am.AchievementSplnen("Get the trap"));
		PlayGamesPlatform.ReportsSucceed = false;
		am.PosliAchievementyNaServer();
		Host.Frame();
		Assert.Equal(0, EncryptedPlayerPrefs.GetInt(VoxelFly.GPGSIds.achievement_get_the_trap));
		PlayGamesPlatform.ReportsSucceed = true;
		am.PosliAchievementyNaServer();
		Host.Frame();
		Assert.Equal(1, EncryptedPlayerPrefs.GetInt(VoxelFly.GPGSIds.achievement_get_the_trap));
		Assert.Equal(100.0, PlayGamesPlatform.AchievementProgress[VoxelFly.GPGSIds.achievement_get_the_trap]);
	}

	// The upload scales each table's best by its decimals (truncated), skips a table over its cap and
	// clears the trigger only once the last table has gone.
	[Fact]
	public void ScoresAreScaledCappedAndTheTriggerClearedAfterTheLastTable()
	{
		TestHost.Start();
		Host.Seconds(1);
		SkoreManager sm = TestHost.Find<SkoreManager>();
		SkoreManager.NejlepsiSkore highscore = sm.nejlepsiSkore[0], madness = sm.nejlepsiSkore[1];
		highscore.pocetDesetinnychMist = SkoreManager.NejlepsiSkore.PocetDesetinnychMist.Dve;
		madness.pocetDesetinnychMist = SkoreManager.NejlepsiSkore.PocetDesetinnychMist.Jedno;
		madness.maximalniSkore = 100;
		EncryptedPlayerPrefs.SetFloat(highscore.encryptedPlayerPrefsSkore, 12.345f);
		EncryptedPlayerPrefs.SetFloat(madness.encryptedPlayerPrefsSkore, 12.5f);
		PlayerPrefs.SetInt("nejlepsiSkore_odesli", 1);
		sm.PosliSkore();
		Host.Seconds(2);
		Assert.Equal(new long[] { 1234 }, PlayGamesPlatform.ReportedScores[highscore.idTabulkyAndroid]);
		Assert.False(PlayGamesPlatform.ReportedScores.ContainsKey(madness.idTabulkyAndroid));
		Assert.Equal(1, PlayerPrefs.GetInt("nejlepsiSkore_odesli"));

		madness.maximalniSkore = 0;
		sm.PosliSkore();
		Host.Seconds(2);
		Assert.Equal(new long[] { 125 }, PlayGamesPlatform.ReportedScores[madness.idTabulkyAndroid]);
		Assert.Equal(0, PlayerPrefs.GetInt("nejlepsiSkore_odesli"));
		sm.PosliSkore();
		Host.Seconds(2);
		Assert.Single(PlayGamesPlatform.ReportedScores[madness.idTabulkyAndroid]);
	}
}
