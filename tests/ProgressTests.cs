using System.Linq;
using GooglePlayGames;
using UnityEngine;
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

	// J9: a run of 100 points and five seconds without moving grants both once, with notice and sound,
	// saved encrypted; the service gets them once the achievements button has signed in, and never twice.
	[Fact]
	public void AchievementsAreGrantedOnceSavedAndReportedAfterSignIn()
	{
		string data = TestHost.Start();
		PlayerPrefs.SetInt("autologinGPlus", 0);
		TestHost.Restart(data);
		Assert.False(SkoreManager.prihlasen);
		PlayGamesPlatform.DebugLogEnabled = true;
		Engine e = Crash(Play(), 100);
		Text[] oznameni = Object.FindObjectsOfType<Text>().Where(t => t.transform.parent.name == "Achievement Oznameni(Clone)").ToArray();
		Assert.Contains(oznameni, t => t.text == "100 points");
		Assert.Contains(oznameni, t => t.text == "No move");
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
		Assert.True(SkoreManager.prihlasen, string.Join("\n", Debug.log.Skip(Debug.log.Count - 25)));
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
}
