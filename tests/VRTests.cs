using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class VRTests
{
	static Engine Engine { get { return TestHost.Find<Engine>(); } }
	static Canvas MenuCanvas { get { return TestHost.Find<PanelManager>().GetComponent<Canvas>(); } }

	// Chooses a VR type in the VR menu; a switch reloads the scene at the end of the next frame.
	static void Choose(string button)
	{
		Assert.True(Host.Click("VR tlacitko"));
		Assert.True(Host.Click(button));
		Host.Seconds(0.5f);
	}

	// A start with a VR type saved, as the VR menu leaves it.
	static string StartInVR(int typ, bool bezTlacitek = false)
	{
		string data = TestHost.Start();
		PlayerPrefs.SetInt("VRSystem", typ);
		if (bezTlacitek) PlayerPrefs.SetInt("vrBezTlacitek", 1);
		TestHost.Restart(data);
		return data;
	}

	// A new launch on the same data, on a device set after the host's reset; Init is built, not run.
	static void Launch(string data, System.Action device = null)
	{
		PlayerPrefs.Save();
		NactiScenuInit.init = false;
		Host.Reset(data);
		GameScenes.Register();
		device?.Invoke();
		Host.StartGame();
	}

	// On a device with a gyroscope in landscape-left the VR menu switches to Cardboard, saves it
	// and reloads the scene; the VR icon turns red; the menu button hides on a Shield.
	[Fact]
	public void VrMenuSwitchesToCardboardSavesItAndReloads()
	{
		string data = TestHost.Start();
		Assert.Equal(Color.white, TestHost.Find<VR_Menu>().VRIkonka.color);
		VR_Menu before = TestHost.Find<VR_Menu>();
		Assert.True(Host.Click("VR tlacitko"));
		Assert.NotNull(Host.FindActive("VR Panel"));
		Assert.True(Host.Click("Cardboard"));
		Assert.NotNull(Host.FindActive("VR Nacitani"));
		Host.Seconds(0.5f);
		Assert.NotSame(before, TestHost.Find<VR_Menu>());
		Assert.Equal(VR_System.VR.Cardboard, VR_System.VratVR());
		Assert.Equal(1, PlayerPrefs.GetInt("VRSystem"));
		Assert.False(PlayerPrefs.HasKey("vrBezTlacitek"));
		Assert.Equal(Color.red, TestHost.Find<VR_Menu>().VRIkonka.color);
		Assert.NotNull(Host.FindActive("VR tlacitko"));
		TestHost.NoErrors();

		Launch(data, () => Input.joystickNames = new[] { "NVIDIA Controller v01.04" });
		Host.Seconds(0.5f);
		Assert.Null(Host.FindActive("VR tlacitko"));
	}

	// In VR the scene's camera and event system give way to the rig, the GUI goes to world space
	// at its "Menu" position, the cursor shows, scores stop loading, orientation is locked; Init shows
	// its VR texts. A run left from its pause panel leaves one GUI. Switching VR off in the menu
	// restores all of it.
	[Fact]
	public void VrSceneGivesWayToTheRigAndOffRestoresIt()
	{
		string data = TestHost.Start();
		PlayerPrefs.SetInt("VRSystem", 1);
		Launch(data);
		Assert.NotNull(Host.FindActive("Nacitani VR"));
		Assert.Null(Host.FindActive("Nacitani"));
		Host.Seconds(0.5f);

		Assert.Equal("Head", Camera.main.transform.parent.name);
		Assert.Null(Host.FindActive("EventSystem"));
		Assert.Equal("VR EventSystem(Clone)", UnityEngine.EventSystems.EventSystem.current.name);
		Canvas canvas = MenuCanvas;
		Assert.Equal(RenderMode.WorldSpace, canvas.renderMode);
		Assert.Same(Camera.main, canvas.worldCamera);
		Assert.Equal("VR", canvas.transform.parent.name);
		Assert.Equal(new Vector3(0, 3.15f, -3), canvas.transform.localPosition);
		Assert.Equal(0.003f, canvas.transform.localScale.x, 5);
		Assert.True(TestHost.Find<GvrReticle>().GetComponent<MeshRenderer>().enabled);
		Assert.Contains("SM: deaktivuji", Debug.log);
		Assert.Equal(1, GvrViewer.RecenterCount);
		Input.deviceOrientation = DeviceOrientation.LandscapeRight;
		Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);
		Assert.False(Screen.autorotateToLandscapeRight);
		Assert.Contains("Hlavni Panel", Host.Screen());

		// A run left from the pause panel takes its GUI with its scene, twice.
		PlayerPrefs.SetInt("Tutorial VR_tutorial", 1);
		for (int i = 0; i < 2; i++)
		{
			Assert.True(Host.Click("Play"));
			Host.Seconds(2);
			Assert.True(Host.Click("Pauza tlacitko"));
			Assert.True(Host.Click("Menu tlacitko"));
			Host.Seconds(1);
			Assert.Single(Object.FindObjectsOfType<PanelManager>());
			Assert.NotNull(Host.FindActive("Hlavni Panel"));
		}

		Assert.True(Host.Click("VR tlacitko"));
		Host.Seconds(0.5f);
		Assert.False(VR_System.MamVR());
		Assert.Equal(0, PlayerPrefs.GetInt("VRSystem"));
		Assert.Null(TestHost.Find<GvrViewer>());
		Assert.Equal("Kamera", Camera.main.transform.parent.name);
		Assert.Equal("EventSystem", UnityEngine.EventSystems.EventSystem.current.name);
		Assert.Equal(RenderMode.ScreenSpaceOverlay, MenuCanvas.renderMode);
		Assert.True(Screen.autorotateToLandscapeRight);
		Assert.Equal(ScreenOrientation.LandscapeRight, Screen.orientation);
		TestHost.NoErrors();
	}

	// In VR the landscape warning shows while the device is not in landscape-left, until a
	// touch; in a run, the head turned left steers the aircraft left and the GUI rides with the Engine.
	[Fact]
	public void HeadTurnedLeftSteersLeftAndTheLandscapeWarningShowsUntilATouch()
	{
		StartInVR(1);
		Input.acceleration = new Vector3(0, 0.6f, -0.8f);
		Host.Seconds(3.2f);
		Assert.NotNull(Host.FindActive("Varovani"));
		Input.SetTouches(new Touch { phase = TouchPhase.Began });
		Host.Frame();
		Input.SetTouches();
		Host.Seconds(0.5f);
		Assert.Null(Host.FindActive("Varovani"));

		PlayerPrefs.SetInt("Tutorial VR_tutorial", 1);
		Assert.True(Host.Click("Play"));
		Host.Frames(2);
		Assert.True(Engine.startHry);
		Assert.Equal("Engine", MenuCanvas.transform.parent.name);
		float x = Engine.transform.position.x;
		Host.Seconds(0.3f);
		Assert.Equal(x, Engine.transform.position.x, 1);
		Input.gyro.attitude = Quaternion.Euler(0, 30, 0);
		Host.Seconds(0.5f);
		Assert.True(TestHost.Find<VR_Ovladani>().vysledekEuler.x < -0.9f);
		Assert.True(Engine.transform.position.x < x - 1);
		TestHost.NoErrors();
	}

	// In no-buttons VR, looking at Play for its time (2 s, its own) fills its image and starts
	// the run.
	[Fact]
	public void GazeClicksAControlAfterItsTimeWithAFill()
	{
		StartInVR(1, true);
		Image fill = TestHost.Find<VR_Selectable>().image;
		Assert.True(Host.Pointer("Play", true));
		Host.Seconds(1.5f);
		Assert.InRange(fill.fillAmount, 0.7f, 0.8f);
		Assert.False(Engine.startHry);
		Host.Seconds(0.6f);
		Assert.True(Engine.startHry);
		Assert.Equal(0, fill.fillAmount);
		TestHost.NoErrors();
	}

	// The first failing check shows its dialog and stops: gyroscope, then the gamepad when required,
	// then landscape-left (a device in landscape-right is told to rotate); nothing is saved or reloaded.
	[Fact]
	public void TheFirstFailingCheckShowsItsDialogAndNothingChanges()
	{
		TestHost.Start();
		VR_Menu menu = TestHost.Find<VR_Menu>();
		SystemInfo.supportsGyroscope = false;
		Input.deviceOrientation = DeviceOrientation.LandscapeRight;
		Choose("Cardboard");
		Assert.Contains("YOU NEED DEVICE WITH GYROSCOPE!", Host.Screen());
		Assert.DoesNotContain("LANDSCAPE", Host.Screen());

		SystemInfo.supportsGyroscope = true;
		menu.vyzadujeOvladac = true;
		Assert.True(Host.Click("VR bez tlacitek"));
		Assert.Contains("YOU NEED A GAMEPAD!", Host.Screen());
		menu.vyzadujeOvladac = false;
		Assert.True(Host.Click("SyvoNo"));
		Host.Seconds(0.5f);
		Assert.Contains("(ROTATE 180°)", Host.Screen());
		Assert.Same(menu, TestHost.Find<VR_Menu>());
		Assert.False(VR_System.MamVR());
		Assert.False(PlayerPrefs.HasKey("VRSystem"));
	}

	// The VR type is saved as its number in the enum and read back so by the next start; a type
	// chosen with buttons clears the no-buttons flag.
	[Fact]
	public void TheVrTypeIsKeptAsItsNumber()
	{
		string data = StartInVR(0, true);
		Choose("SyvoNo");
		Assert.Equal(2, PlayerPrefs.GetInt("VRSystem"));
		Assert.False(PlayerPrefs.HasKey("vrBezTlacitek"));
		TestHost.Restart(data);
		Assert.Equal(VR_System.VR.SyvoNo, VR_System.VratVR());
	}

	// Gaze does nothing with buttons; in no-buttons VR a control marked off takes no gaze click (the
	// pause button), or no gaze at all (Speed Madness, no raycast target).
	[Fact]
	public void GazeIgnoresTheButtonsModeAndControlsMarkedOff()
	{
		StartInVR(1);
		Host.Pointer("Play", true);
		Host.Seconds(3.2f);
		Assert.False(Engine.startHry);

		StartInVR(1, true);
		Assert.True(Host.Click("Garage tlacitko"));
		Host.Frame();
		Assert.False(Host.Pointer("Speed Madness", true));
		PlayerPrefs.SetInt("Tutorial VR_tutorial", 1);
		Assert.True(Host.Click("Play garaz"));
		Host.Frames(2);
		Assert.False(Host.FindActive("Pauza tlacitko").GetComponent<Button>().enabled);
		Assert.True(Host.Pointer("Pauza tlacitko", true));
		Host.Seconds(3.2f);
		Assert.Null(Host.FindActive("Pauza"));
	}

	// A gazed slider steps by a tenth of its range and wraps from its maximum to its minimum; looking
	// off and back starts the next step.
	[Fact]
	public void AGazedSliderStepsByATenthAndWrapsAtItsMaximum()
	{
		string data = TestHost.Start();
		PlayerPrefs.SetFloat("Citlivost", 2);
		PlayerPrefs.SetInt("VRSystem", 1);
		PlayerPrefs.SetInt("vrBezTlacitek", 1);
		TestHost.Restart(data);
		Host.Pointer("Nastaveni tlacitko", true);
		Host.Seconds(3.1f);
		Slider slider = TestHost.Find<Slider>();
		Assert.Equal(2, slider.value);
		Host.Pointer("Citlivost", true);
		Host.Seconds(3.1f);
		Assert.Equal(0.2f, slider.value, 4);
		Host.Pointer("Citlivost", false);
		Host.Pointer("Citlivost", true);
		Host.Seconds(3.1f);
		Assert.Equal(0.38f, slider.value, 4);
		Assert.Equal(0.38f, PlayerPrefs.GetFloat("Citlivost"), 4);
	}
}
