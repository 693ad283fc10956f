using System.Linq;
using ChartboostSDK;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class GarageTests
{
	static string Current { get { return Engine.soucasneLitatko.name; } }

	static void Garage()
	{
		Assert.True(Host.Click("Garage tlacitko"));
		Host.Frame();
	}

	// A finger drag across the garage: leftwards brings the next aircraft in.
	static void Swipe(bool left)
	{
		Host.Drag(new Vector2(left ? 1300 : 600, 500), new Vector2(left ? 600 : 1300, 500), 10, "Vyber litatka");
		Host.Seconds(2);
	}

	// Drags step one aircraft each, the centred one becomes current, the position survives a
	// reload, a drag past the first does nothing, and a tap plays the centred aircraft.
	[Fact]
	public void DragsStepTheCarouselWhichAReloadKeepsAndATapPlays()
	{
		string data = TestHost.Start();
		Garage();
		Assert.Equal("Litatko Letadlo", Current);
		Swipe(true);
		Swipe(true);
		Assert.Equal("Litatko Rogalo", Current);
		Assert.Equal(2, PlayerPrefs.GetInt("posunuto"));

		TestHost.Restart(data);
		Host.Frames(2);
		Assert.Equal("Litatko Rogalo", Current);
		Garage();
		Swipe(false);
		Swipe(false);
		Swipe(false);
		Assert.Equal("Litatko Letadlo", Current);
		Assert.Equal(0, PlayerPrefs.GetInt("posunuto"));

		PlayerPrefs.SetInt("Tutorial mobil_tutorial", 1);
		Assert.True(Host.Click("Vyber litatka"));
		Host.Seconds(1);
		Assert.True(TestHost.Find<Engine>().startHry);
		Assert.True(Engine.soucasneLitatko.aktivni);
		TestHost.NoErrors();
	}

	static void Step(int n)
	{
		for (int i = 0; i < n; i++) { Input.SetKey(KeyCode.RightArrow, true); Host.Frame(); Input.SetKey(KeyCode.RightArrow, false); Host.Frame(); }
		Host.Seconds(2);
	}

	static string Dialog() { return string.Join("|", Object.FindObjectsOfType<DialogOkno>().Select(d => d.dialogText.text)); }

	// Play on a locked aircraft with a rewarded ad ready unlocks it for good and says so; with
	// no ad ready the not-available dialog shows and the aircraft stays locked.
	[Fact]
	public void PlayOnALockedAircraftAsksForARewardedAd()
	{
		string data = TestHost.Start();
		Garage();
		Step(7);
		Assert.Equal("Litatko Raketa", Current);
		Assert.NotNull(Host.FindActive("Zamek"));
		Host.Click("Play garaz");
		Host.Frame();
		Assert.Contains("rewardedVideo", Advertisement.Shown);
		Assert.Equal(1, EncryptedPlayerPrefs.GetInt("litatko_Raketa"));
		Assert.Contains("YOU HAVE A NEW MACHINE NOW!", Dialog());
		Assert.False(TestHost.Find<Engine>().startHry);
		Assert.False(Engine.soucasneLitatko.transform.Find("Zamek").gameObject.activeSelf);

		Advertisement.Ready = false;
		Step(2);
		Assert.Equal("Litatko Ufo", Current);
		Host.Click("Play garaz");
		Host.Frame();
		Assert.Contains("REWARD IS NOT AVAILABLE NOW, TRY IT LATER", Dialog());
		Assert.Equal(0, EncryptedPlayerPrefs.GetInt("litatko_Ufo"));

		TestHost.Restart(data);
		Host.Frames(2);
		Assert.True(Object.FindObjectsOfType<LitatkoKoupeni>().Single(k => k.klicLitatka == "litatko_Raketa").ziskano);
		Assert.False(Object.FindObjectsOfType<LitatkoKoupeni>().Single(k => k.klicLitatka == "litatko_Ufo").ziskano);

		// Chartboost as the reward network: a video closed early leaves the aircraft locked, a completed one unlocks it.
		TestHost.Find<ReklamaRewardManager>().rewardReklama = new[] { ReklamaRewardManager.RewardReklama.Chartboost };
		foreach (bool completes in new[] { false, true })
		{
			Chartboost.RewardedVideoCompletes = completes;
			SceneManager.LoadScene("Menu");
			Host.Frames(2);
			Garage();
			Assert.Equal("Litatko Ufo", Current);
			Host.Click("Play garaz");
			Host.Frame();
			Assert.Equal(completes ? 1 : 0, EncryptedPlayerPrefs.GetInt("litatko_Ufo"));
			Assert.Equal(completes ? "YOU HAVE A NEW MACHINE NOW!" : "", Dialog());
		}
		Assert.Equal(2, Chartboost.Shown.Count(s => s == "rewarded:Main Menu"));
		TestHost.NoErrors();
	}

	// The madness button centres the madness machine and hides itself; its run waits for the
	// music cue, speeds up without limit, spawns cars every 1.6 s with no traps, and keeps its own
	// best score apart from the normal one.
	[Fact]
	public void SpeedMadnessRunsFasterAndKeepsItsOwnBestScore()
	{
		TestHost.Start();
		EncryptedPlayerPrefs.SetInt("nejlepsiSkore", 5);
		PlayerPrefs.SetInt("Tutorial mobil_tutorial", 1);
		Garage();
		Assert.True(Host.Click("Speed Madness"));
		Host.Seconds(3);
		Assert.Equal("Litatko Madness", Current);
		Assert.True(Engine.speedMadnessAktivni);
		Assert.False(Host.FindActive("Speed Madness").GetComponent<Button>().interactable);
		Swipe(true);
		Assert.Equal(11, PlayerPrefs.GetInt("posunuto"));

		Engine e = TestHost.Find<Engine>();
		Host.Click("Play garaz");
		Host.Seconds(1.5f);
		Assert.False(e.startHry);
		Assert.Equal("Madness song", TestHost.Find<HudbaManager>().audioSource.clip.name);
		Host.Seconds(0.5f);
		Assert.True(e.startHry);
		EnemyVytvor ev = TestHost.Find<EnemyVytvor>();
		Assert.Equal(1.6f, ev.vytvareniEnemakuCas);
		Assert.Equal(0, ev.pastSance);
		float v = e.rychlostLetu;
		Host.Seconds(1);
		Assert.True(e.rychlostLetu > v + 5);

		Host.RunUntil(() => e.konecHry, 60);
		Assert.True(e.konecHry);
		Assert.Equal(e.skore, EncryptedPlayerPrefs.GetInt("nejlepsiSkoreMadness"));
		Assert.Equal(5, EncryptedPlayerPrefs.GetInt("nejlepsiSkore"));
		Assert.Equal("", PlayerPrefs.GetString("predchoziLitatka"));
		TestHost.NoErrors();
	}
}
