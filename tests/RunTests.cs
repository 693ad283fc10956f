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
		Host.RunUntil(() => Host.FindActive("Ingame") != null, 2);
		return Engine;
	}

	// The tutorial once, then the in-game panel; the aircraft flies and steers; a crash ends the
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
		Assert.Equal(1, PlayerPrefs.GetInt("Tutorial mobil_tutorial"));

		float x = e.transform.position.x;
		Input.SetAxis("Horizontal", 1);
		Host.Seconds(0.5f);
		Input.SetAxis("Horizontal", 0);
		Assert.True(e.transform.position.x > x + 1);
		Assert.True(int.Parse(Text("Vzdalenost")) > 0);
		Assert.True(Object.FindObjectsOfType<Blok>().Max(b => b.transform.position.z) > e.transform.position.z + 40);
		// The keys' sensitivity multiplier scales the input, and released keys return to the centre.
		OvladaniJoystickKlavesy klavesy = TestHost.Find<OvladaniJoystickKlavesy>();
		klavesy.vysledekNasobic = 2;
		Input.SetAxis("Horizontal", -1);
		Host.Seconds(1);
		Assert.InRange(klavesy.vysledekJoysticku.x, -2, -1.9f);
		Input.SetAxis("Horizontal", 0);
		Host.Seconds(2);
		Assert.Equal(0, klavesy.vysledekJoysticku.x);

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

	static Transform Aircraft { get { return Engine.soucasneLitatko.transform; } }

	// Stops the car spawners and removes the cars, so a test controls what the aircraft meets.
	static void NoCars()
	{
		TestHost.Find<EnemyVytvor>().VytvarejEnemyKonec();
		foreach (EnemyVytvorBocniho b in Object.FindObjectsOfType<EnemyVytvorBocniho>()) b.VytvarejBocnihoKonec();
		foreach (Enemy car in Object.FindObjectsOfType<Enemy>()) Object.Destroy(car.gameObject);
		Host.Frame();
	}

	static void Ahead(Transform prefab, float distance)
	{
		Object.Instantiate(prefab, Aircraft.position + new Vector3(0, 0, distance), Quaternion.identity);
	}

	// A bonus adds its points once; a trap starts one handicap for 5 s with its icon and counts.
	[Fact]
	public void ABonusCountsOnceAndATrapRunsOneHandicapForFiveSeconds()
	{
		TestHost.Start();
		Engine e = Play();
		NoCars();
		EnemyVytvor vytvor = TestHost.Find<EnemyVytvor>();
		Ahead(vytvor.body, 2);
		Host.Seconds(1);
		Assert.Equal(100, e.bonusoveBody);
		Assert.InRange(e.skore - 100, (int)e.transform.position.z - 1, (int)e.transform.position.z);
		Host.Seconds(1);
		Assert.Equal(100, e.bonusoveBody);

		Pasti pasti = e.GetComponent<Pasti>();
		Image ikonka = pasti.pastIkonka;
		Ahead(vytvor.past, 2);
		Host.Seconds(1);
		bool[] flags = { pasti.pretocJoystickHorizontalne, pasti.pretocJoystickVertikalne, pasti.zoom, pasti.lebka, pasti.rychlyLet };
		Assert.InRange(flags.Count(f => f), 1, 2);
		Assert.Equal(1, e.engineAchievementy.pocetPasti);
		Assert.InRange(ikonka.fillAmount, 0.7f, 0.9f);
		Host.Seconds(4.5f);
		Assert.False(pasti.pretocJoystickHorizontalne || pasti.pretocJoystickVertikalne || pasti.zoom || pasti.lebka || pasti.rychlyLet);
		Assert.Equal(0, ikonka.fillAmount);
		Assert.False(e.konecHry);
	}

	// The steering trap reverses sideways steering; height stays within -10..10.
	[Fact]
	public void TrapReversesSteeringAndHeightIsClamped()
	{
		TestHost.Start();
		Engine e = Play();
		NoCars();
		Pasti pasti = e.GetComponent<Pasti>();
		int seed = Enumerable.Range(0, 100).First(n => { Random.InitState(n); return Random.Range(0, 6) == 0; });
		Random.InitState(seed);
		pasti.AktivujNahodnouPast();
		Assert.True(pasti.pretocJoystickHorizontalne && !pasti.pretocJoystickVertikalne);
		float x = e.transform.position.x;
		Input.SetAxis("Horizontal", 1);
		Input.SetAxis("Vertical", 1);
		Host.Seconds(1.5f);
		Assert.True(e.transform.position.x < x - 1);
		Host.Seconds(4f);
		Assert.False(pasti.pretocJoystickHorizontalne);
		Assert.InRange(e.transform.position.y, 9.5f, 10.5f);
	}

	// As the run goes on, new cars get their lights and new blocks the rain; a new run starts clear.
	[Fact]
	public void TheEnvironmentChangesAsTheRunGoesOn()
	{
		TestHost.Start();
		Engine e = Play();
		NoCars();
		e.transform.position = new Vector3(0, 0, 210);
		Host.Frames(10);
		Assert.True(ZmenaProstredi.svetlaAut);
		Assert.False(ZmenaProstredi.dest);
		Ahead(TestHost.Find<EnemyVytvor>().enemy[0], 60);
		Host.Frames(2);
		Assert.True(Object.FindObjectOfType<Enemy>().svetla.activeSelf);
		e.transform.position = new Vector3(0, 0, 410);
		Host.Frames(10);
		Assert.True(ZmenaProstredi.dest);
		Blok novy = Object.FindObjectsOfType<Blok>().OrderBy(b => b.transform.position.z).Last();
		Assert.True(novy.dest.activeSelf);

		Assert.True(Host.Click("Pauza tlacitko"));
		Host.Frame();
		Assert.True(Host.Click("Menu tlacitko"));
		Host.Frames(3);
		Assert.False(ZmenaProstredi.svetlaAut || ZmenaProstredi.dest);
	}

	// Play Again starts a new run at once; Garage reloads into the garage panel. A crash counts once.
	[Fact]
	public void PlayAgainAndGarageAfterACrashThatCountsOnce()
	{
		TestHost.Start();
		Engine e = Play();
		NoCars();
		Ahead(TestHost.Find<EnemyVytvor>().enemy[0], 1.5f);
		Host.RunUntil(() => e.konecHry, 3);
		Ahead(TestHost.Find<EnemyVytvor>().enemy[1], 0);
		Host.Seconds(1);
		Assert.Single(Analytics.Events, ev => ev.Name == "Konec hry");

		Host.Click("Play Again");
		Host.Seconds(0.5f);
		Assert.NotNull(Host.FindActive("Ingame"));
		Assert.True(Engine.startHry);
		NoCars();
		Ahead(TestHost.Find<EnemyVytvor>().enemy[0], 1.5f);
		Host.RunUntil(() => Engine.konecHry, 3);
		Host.Click("Garage");
		Host.Seconds(0.5f);
		Assert.NotNull(Host.FindActive("Garaz"));
		Assert.False(Engine.startHry);
		TestHost.NoErrors();
	}

	// Touch joystick, mouse and accelerometer each steer the aircraft (keys: see the run test).
	[Fact]
	public void TouchMouseAndTiltEachSteer()
	{
		TestHost.Start();
		Engine e = Play();
		NoCars();
		float x = e.transform.position.x;
		Input.SetTouches(new Touch { position = new Vector2(960, 300), phase = TouchPhase.Began });
		Host.Frame();
		Input.SetTouches(new Touch { position = new Vector2(1160, 300), phase = TouchPhase.Moved });
		Host.Seconds(0.5f);
		Input.SetTouches();
		Assert.True(e.transform.position.x > x + 0.5f, "touch");
		Host.Seconds(1);

		x = e.transform.position.x;
		Input.mousePosition = new Vector3(200, 540);
		Input.SetAxis("Mouse X", 1);
		Host.Seconds(0.5f);
		Input.SetAxis("Mouse X", 0);
		Assert.True(e.transform.position.x < x - 0.5f, "mouse");
		Host.Seconds(3);

		x = e.transform.position.x;
		PlayerPrefs.SetInt("ovladanigyro", 1);
		Input.acceleration = new Vector3(0, -0.6f, 0);
		Host.Seconds(0.5f);
		Assert.True(e.transform.position.x > x + 0.5f, "tilt");
	}
}
