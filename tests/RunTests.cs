using System.Linq;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class RunTests
{
	static Engine Engine { get { return TestHost.Find<Engine>(); } }
	static string Text(string name) { return Object.FindObjectsOfType<Text>().First(t => t.name == name).text; }

	// Starts a run with the tutorial already seen, so the in-game panel shows at once.
	static Engine Play()
	{
		PlayerPrefs.SetInt("Tutorial mobil_tutorial", 1);
		Assert.True(Host.Click("Play"));
		Host.Frames(2);
		return Engine;
	}

	// J2: the tutorial once, then the in-game panel; the aircraft flies and steers; a crash ends the
	// run with the game-over panel, the best score is saved and kept by the next start.
	[Fact]
	public void ARunFliesSteersAndEndsInGameOverWithTheBestScoreKept()
	{
		string data = TestHost.Start();
		Random.InitState(7);
		Host.Click("Play");
		Host.RunUntil(() => Host.FindActive("Tutorial mobil") != null, 2);
		Assert.NotNull(Host.FindActive("Tutorial mobil"));
		Host.Seconds(4.5f);
		Assert.NotNull(Host.FindActive("Ingame"));
		Engine e = Engine;
		Assert.True(e.startHry);
		Assert.Equal(0, PlayerPrefs.GetInt("Tutorial mobil_tutorial") - 1);

		float x = e.transform.position.x;
		Input.SetAxis("Horizontal", 1);
		Host.Seconds(0.5f);
		Input.SetAxis("Horizontal", 0);
		Assert.True(e.transform.position.x > x + 1);
		Assert.True(int.Parse(Text("Vzdalenost")) > 0);
		Assert.True(Object.FindObjectsOfType<Blok>().Max(b => b.transform.position.z) > e.transform.position.z + 40);

		Host.RunUntil(() => e.konecHry, 60);
		Assert.True(e.konecHry);
		Host.Seconds(1);
		Assert.NotNull(Host.FindActive("Konec hry"));
		Assert.Equal("YOUR SCORE\n" + e.skore, Text("Skore"));
		Assert.Equal(e.skore, EncryptedPlayerPrefs.GetInt("nejlepsiSkore"));
		Assert.Contains(Analytics.Events, ev => ev.Name == "Konec hry" && ev.Values["Skore"].Equals((float)e.skore) && ev.Values["Litatko"].Equals("Letadlo"));
		Assert.Contains("ReklamaManager: Zobrazeni | Ted se zobrazit nema", Debug.log);
		int best = e.skore;

		TestHost.Restart(data);
		Assert.Equal("YOUR BEST\n" + best, Text("Nejlepsi skore"));
		TestHost.NoErrors();
	}
}
