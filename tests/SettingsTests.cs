using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class SettingsTests
{
	static T Get<T>(string name) where T : Component { return Host.FindActive(name).GetComponent<T>(); }
	static void Settings() { Assert.True(Host.Click("Nastaveni tlacitko")); Host.Frame(); }
	static Transform Aircraft { get { return Object.FindObjectsOfType<Litatko>().First(l => l.CompareTag("Player")).transform; } }
	static AudioSource Music { get { return TestHost.Find<HudbaManager>().audioSource; } }

	// Starts a run from the main panel with the tutorial already seen.
	static Engine Play()
	{
		PlayerPrefs.SetInt("Tutorial mobil_tutorial", 1);
		Assert.True(Host.Click("Play"));
		Host.Frames(2);
		return TestHost.Find<Engine>();
	}

	// How far the aircraft moves sideways in 0.5 s of full right input.
	static float Steer()
	{
		Engine e = Play();
		float x = e.transform.position.x;
		Input.SetAxis("Horizontal", 1);
		Host.Seconds(0.5f);
		Input.SetAxis("Horizontal", 0);
		return e.transform.position.x - x;
	}

	// The sensitivity slider is saved, kept by a restart and scales the steering.
	[Fact]
	public void SensitivityIsSavedAndScalesTheSteering()
	{
		TestHost.Start();
		float full = Steer();
		string data = TestHost.Start();
		Settings();
		Get<Slider>("Citlivost").value = 0.5f;
		Assert.Equal("50%", Get<Text>("Citlivost text").text);
		TestHost.Restart(data);
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("Citlivost"));
		Assert.InRange(Steer() / full, 0.49f, 0.51f);
		TestHost.NoErrors();
	}

	// The cockpit toggle puts the camera at the aircraft's camera point; the gyro toggle turns
	// tilt steering on at once and from the next start.
	[Fact]
	public void CockpitAndGyroTogglesTakeEffect()
	{
		string data = TestHost.Start();
		Settings();
		Host.Click("Kabina");
		Host.Click("Gyro");
		Assert.True(TestHost.Find<OvladaniGyro>().aktivni);
		Assert.Equal(1, PlayerPrefs.GetInt("kameraKabina"));
		TestHost.Restart(data);
		Assert.True(TestHost.Find<OvladaniGyro>().aktivni);
		Engine e = Play();
		float x = e.transform.position.x;
		Input.acceleration = new Vector3(0, -0.5f, -0.8f);
		Host.Seconds(0.5f);
		Assert.True(e.transform.position.x > x + 1);
		Transform litatko = Aircraft;
		Assert.InRange(Vector3.Distance(litatko.position + litatko.GetComponent<Litatko>().kameraPozice.localPosition, TestHost.Find<ChovaniKamery>().transform.position), 0, 0.01f);
		TestHost.NoErrors();
	}

	// Recording follows the toggle in the next run; an unsupported device gets a dialog and the
	// toggle keeps its state.
	[Fact]
	public void RecordingToggleDecidesTheNextRun()
	{
		TestHost.Start();
		Settings();
		Host.Click("Everyplay");
		Assert.Equal(1, PlayerPrefs.GetInt("everyplay"));
		Host.Click("Zpet nastaveni");
		Play();
		Assert.True(Everyplay.IsRecording());

		SceneManager.LoadScene("Menu");
		Host.Frames(2);
		Settings();
		Host.Click("Everyplay");
		Assert.Equal(0, PlayerPrefs.GetInt("everyplay"));
		Host.Click("Zpet nastaveni");
		Everyplay.Reset();
		Play();
		Assert.False(Everyplay.IsRecording());

		Everyplay.Supported = false;
		SceneManager.LoadScene("Menu");
		Host.Frames(2);
		Settings();
		Host.Click("Everyplay");
		Host.Frame();
		Assert.False(Get<Toggle>("Everyplay").isOn);
		Assert.Equal(0, PlayerPrefs.GetInt("everyplay"));
		Assert.Contains(Object.FindObjectsOfType<DialogOkno>(), d => d.dialogText.text == "IT IS NOT COMPATIBLE WITH YOUR DEVICE :(");
		TestHost.NoErrors();
	}

	// The menu's collection plays; volume 0 stops it, a raise starts it again; a collection of
	// several tracks goes on to the next one after the clip's length.
	[Fact]
	public void MusicFollowsItsTriggerAndTheVolume()
	{
		TestHost.Start();
		Assert.True(Music.isPlaying);
		Assert.Equal("Menu song", Music.clip.name);
		Settings();
		Slider hudba = Get<Slider>("Hlasitost hudby");
		Assert.Equal(1, hudba.value);
		hudba.value = 0;
		Assert.False(Music.isPlaying);
		hudba.value = 0.5f;
		Assert.True(Music.isPlaying);
		Assert.Equal(0.5f, Music.volume);
		Assert.Equal("50%", Get<Text>("Hlasitost text").text);

		TestHost.Find<Engine>().hudbaSpoustec.Proved("Pisnicka");
		AudioClip first = Music.clip;
		Assert.StartsWith("Song", first.name);
		Host.Seconds(first.length + 0.5f);
		Assert.True(Music.isPlaying);
		Assert.Equal(first.name, Music.played[^2]);
		Assert.StartsWith("Song", Music.played[^1]);
		TestHost.NoErrors();
	}

	// Lowering the quality sets Unity's level and antialiasing, stops the level's effects, hides
	// the objects that need more and swaps their materials; raising it brings them back.
	[Fact]
	public void QualityButtonsSetLevelEffectsObjectsAndMaterials()
	{
		TestHost.Start();
		GameObject oblaka = Host.FindActive("Oblaka");
		Renderer mesto = Host.FindActive("Mesto v dalce").GetComponent<Renderer>();
		Assert.Equal(1, QualitySettings.GetQualityLevel());
		Assert.Equal(2, QualitySettings.antiAliasing);
		Assert.True(oblaka.GetComponent<AnimaceTransform>().enabled);
		Settings();
		Host.Click("Kvalita dolu");
		Assert.Equal(0, PlayerPrefs.GetInt("grafika"));
		Assert.Equal("0", Get<Text>("Kvalita text").text);
		Assert.Equal(0, QualitySettings.GetQualityLevel());
		Assert.Equal(0, QualitySettings.antiAliasing);
		Assert.False(oblaka.GetComponent<AnimaceTransform>().enabled);
		Assert.False(oblaka.activeSelf);
		Assert.Equal("Mesto jednoduche", mesto.sharedMaterial.name);
		Host.Click("Kvalita nahoru");
		Host.Click("Kvalita nahoru");
		Host.Click("Kvalita nahoru");
		Assert.Equal(2, PlayerPrefs.GetInt("grafika"));
		Assert.Equal(4, QualitySettings.antiAliasing);
		Assert.True(oblaka.activeSelf);
		Assert.True(oblaka.GetComponent<AnimaceTransform>().enabled);
		TestHost.NoErrors();

		// A desktop build (first level 2) takes the level's desktop effects and antialiasing.
		TestHost.Start(setup: () => Application.platform = RuntimePlatform.WindowsPlayer);
		Assert.Equal(8, QualitySettings.antiAliasing);
		Assert.True(Host.FindActive("Oblaka").GetComponent<AnimaceTransform>().enabled);
	}

	// No controller removes the highlights and the last input picks key or touch mode; a
	// joystick named with NVIDIA is a Shield and keeps key mode and highlights; keys press buttons
	// (an arrow steps the garage, Space on the game-over panel plays again).
	[Fact]
	public void ControllersKeyModeHighlightsAndShortcuts()
	{
		TestHost.Start();
		Button play = Get<Button>("Play");
		Assert.Equal(play.colors.normalColor, play.colors.highlightedColor);
		Host.Click("Garage tlacitko");
		Button playGaraz = Get<Button>("Play garaz");
		Assert.Equal(playGaraz.colors.normalColor, playGaraz.colors.highlightedColor);
		StandaloneInputModule modul = TestHost.Find<StandaloneInputModule>();
		Assert.False(KonfigurujJoystickyNastaveni.MamKlavesoveOvladani());
		Input.SetAxis("Vertical", -1);
		Host.Frame();
		Input.SetAxis("Vertical", 0);
		Assert.True(KonfigurujJoystickyNastaveni.MamKlavesoveOvladani());
		Assert.True(modul.forceModuleActive);
		Input.SetTouches(new Touch { position = new Vector2(100, 100), phase = TouchPhase.Began });
		Host.Frame();
		Input.SetTouches();
		Assert.False(KonfigurujJoystickyNastaveni.MamKlavesoveOvladani());

		Input.joystickNames = new[] { "NVIDIA Controller v01.04" };
		SceneManager.LoadScene("Menu");
		Host.Frames(2);
		Assert.True(KonfigurujJoystickyNastaveni.shield);
		Assert.True(KonfigurujJoystickyNastaveni.MamKlavesoveOvladani());
		Assert.True(TestHost.Find<StandaloneInputModule>().forceModuleActive);
		play = Get<Button>("Play");
		Assert.NotEqual(play.colors.normalColor, play.colors.highlightedColor);

		Host.Click("Garage tlacitko");
		Host.Frame();
		playGaraz = Get<Button>("Play garaz");
		Assert.NotEqual(playGaraz.colors.normalColor, playGaraz.colors.highlightedColor);
		int posunuto = PlayerPrefs.GetInt("posunuto");
		Input.SetKey(KeyCode.RightArrow, true);
		Host.Frame();
		Input.SetKey(KeyCode.RightArrow, false);
		Assert.Equal(posunuto + 1, PlayerPrefs.GetInt("posunuto"));

		PlayerPrefs.SetInt("Tutorial ovladac_tutorial", 1);
		foreach (string panel in new[] { "Konec hry", "Hlavni Panel", "Konec hry" }) { TestHost.Find<PanelManager>().ZobrazPanel(panel); Host.Frame(); }
		Input.SetKey(KeyCode.Space, true);
		Host.Frame();
		Input.SetKey(KeyCode.Space, false);
		Host.Frames(3);
		Assert.True(TestHost.Find<Engine>().startHry);
		TestHost.NoErrors();
	}

	static void Cancel() { Input.SetKey(KeyCode.Escape, true); Host.Frame(); Input.SetKey(KeyCode.Escape, false); Host.Frame(); }

	// Cancel on the main panel opens the quit dialog with its cancel button selected (the Cancel
	// that returns from the garage does not); cancel closes it and restores the selection, confirm quits.
	[Fact]
	public void CancelOpensTheQuitDialog()
	{
		TestHost.Start();
		Host.Click("Garage tlacitko");
		Host.Frame();
		Cancel();
		Assert.NotNull(Host.FindActive("Hlavni Panel"));
		Assert.Null(Host.FindActive("Vypnuti dialog"));
		GameObject vybrane = EventSystem.current.currentSelectedGameObject;
		Assert.Equal("Play", vybrane.name);
		Cancel();
		Assert.NotNull(Host.FindActive("Vypnuti dialog"));
		Assert.Equal("Ne", EventSystem.current.currentSelectedGameObject.name);
		Host.Click("Ne");
		Assert.Null(Host.FindActive("Vypnuti dialog"));
		Assert.Equal(vybrane, EventSystem.current.currentSelectedGameObject);
		Cancel();
		Host.Click("Ano");
		Assert.True(Application.isQuitting);
		TestHost.NoErrors();
	}

	// The canvas scaler and the camera angle follow the screen orientation.
	[Fact]
	public void CanvasAndCameraFollowTheOrientation()
	{
		TestHost.Start();
		CanvasScaler scaler = TestHost.Find<GUIZmenaOrientace>().GetComponent<CanvasScaler>();
		Screen.orientation = ScreenOrientation.Portrait;
		Host.Seconds(1);
		Assert.Equal(0, scaler.matchWidthOrHeight);
		Assert.Equal(75, Camera.main.fieldOfView);
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		Host.Seconds(1);
		Assert.Equal(1, scaler.matchWidthOrHeight);
		Assert.Equal(60, Camera.main.fieldOfView);

		// In the first scene loaded (no level load yet) the camera follows too.
		TestHost.Start(scenes: () => Host.RegisterScene("Orientace", () => { Example.GameScenes.Add<Camera>(Example.GameScenes.Go("Kamera")).tag = "MainCamera"; Example.GameScenes.Add<GUIZmenaOrientace>(Example.GameScenes.UiCanvas("Canvas").gameObject, o => o.portraitFOV = 75); }));
		Screen.orientation = ScreenOrientation.Portrait;
		Host.Seconds(1);
		Assert.Equal(75, Camera.main.fieldOfView);
	}

	// Loading a saved state into a control does not act as the player's change: a recording toggle
	// saved on shows on at the next load of an unsupported device, with no dialog and the state kept.
	[Fact]
	public void LoadingTheSavedStateIsNotSavedBack()
	{
		TestHost.Start();
		PlayerPrefs.SetInt("everyplay", 1);
		Everyplay.Supported = false;
		SceneManager.LoadScene("Menu");
		Host.Frames(2);
		Settings();
		Assert.True(Get<Toggle>("Everyplay").isOn);
		Assert.Equal(1, PlayerPrefs.GetInt("everyplay"));
		Assert.Empty(Object.FindObjectsOfType<DialogOkno>());
		TestHost.NoErrors();
	}

	// Volume steps stay within 0..1 and 0 stops the music; a quality slider takes its range from the
	// levels and sets the level; quality steps stay within the levels.
	[Fact]
	public void VolumeAndQualityStepsAreClamped()
	{
		TestHost.Start();
		GameObject g = new GameObject("Ovladani");
		g.SetActive(false);
		HudbaOvladani hudba = g.AddComponent<HudbaOvladani>();
		hudba.tlacitkoveNastaveni = true;
		hudba.tlacitkoveNastaveniZmena = 0.25f;
		hudba.hudbaSpoustec = TestHost.Find<HudbaSpoustec>();
		Slider slider = g.AddComponent<Slider>();
		KvalitaOvladani kvalita = g.AddComponent<KvalitaOvladani>();
		kvalita.sliderNastaveni = true;
		kvalita.kvalitaSlider = slider;
		slider.onValueChanged.AddPersistentListener(kvalita, "ProvedSlider");
		g.SetActive(true);

		hudba.ProvedTlacitkoNahoru();
		Assert.Equal(1f, PlayerPrefs.GetFloat("hudbaHlasitost"));
		for (int i = 0; i < 5; i++) hudba.ProvedTlacitkoDolu();
		Assert.Equal(0f, PlayerPrefs.GetFloat("hudbaHlasitost"));
		Assert.False(Music.isPlaying);
		hudba.ProvedTlacitkoNahoru();
		Assert.True(Music.isPlaying);
		Assert.Equal(0.25f, Music.volume);

		Assert.Equal(2, slider.maxValue);
		Assert.Equal(1, slider.value);
		slider.value = 2;
		Assert.Equal(2, PlayerPrefs.GetInt("grafika"));
		Assert.Equal(4, QualitySettings.antiAliasing);
		Settings();
		Host.Click("Kvalita nahoru");
		Assert.Equal(2, PlayerPrefs.GetInt("grafika"));
		for (int i = 0; i < 3; i++) Host.Click("Kvalita dolu");
		Assert.Equal(0, PlayerPrefs.GetInt("grafika"));

		// A quality toggle switched on stores the top level and shows on when it opens again.
		g.SetActive(false);
		Toggle toggle = g.AddComponent<Toggle>();
		KvalitaOvladani kvalitaToggle = g.AddComponent<KvalitaOvladani>();
		kvalitaToggle.toggleNastaveni = true;
		kvalitaToggle.kvalitaToggle = toggle;
		toggle.onValueChanged.AddPersistentListener(kvalitaToggle, "ProvedToggle");
		g.SetActive(true);
		toggle.isOn = true;
		Assert.Equal(2, PlayerPrefs.GetInt("grafika"));
		g.SetActive(false);
		g.SetActive(true);
		Assert.True(toggle.isOn);
		TestHost.NoErrors();
	}

	// The first-launch level is the last entry whose CPU and memory minimums (inclusive) the device
	// meets, in order; a Shield gets the top level; a later launch keeps the saved level. In VR the
	// lowest level, which has no effects, renders directly.
	[Fact]
	public void FirstLaunchLevelFollowsTheHardware()
	{
		TestHost.Start();
		KvalitaSystem init = TestHost.Find<KvalitaSystem>();
		int Level(int cpu, int ram, bool prvni = true)
		{
			if (prvni) PlayerPrefs.DeleteKey("prvniSpusteni_grafika");
			SystemInfo.processorFrequency = cpu;
			SystemInfo.systemMemorySize = ram;
			KvalitaSystem k = new GameObject("Kvalita").AddComponent<KvalitaSystem>();
			k.pocetStupnuGrafiky = init.pocetStupnuGrafiky;
			k.defaultniGrafika = init.defaultniGrafika;
			Host.Frame();
			Object.Destroy(k.gameObject);
			return PlayerPrefs.GetInt("grafika");
		}
		Assert.Equal(0, Level(999, 4000));
		Assert.Equal(0, Level(1399, 4000));
		Assert.Equal(1, Level(1400, 1500));
		Assert.Equal(1, Level(4000, 1999));
		Assert.Equal(2, Level(2000, 2000));
		Assert.Equal(2, Level(500, 500, false));
		Input.joystickNames = new[] { "NVIDIA Controller v01.04" };
		KonfigurujJoystickyNastaveni.NajdiJoysticky();
		Assert.Equal(2, Level(500, 500));

		StereoController stereo = new GameObject("Stereo").AddComponent<StereoController>();
		VR_System._normalniVR = VR_System.VR.Cardboard;
		Settings();
		Host.Click("Kvalita dolu");
		Host.Click("Kvalita dolu");
		Assert.True(stereo.directRender);
		Host.Click("Kvalita nahoru");
		Assert.False(stereo.directRender);
		VR_System._normalniVR = VR_System.VR.Vypnuto;
		TestHost.NoErrors();
	}
}
