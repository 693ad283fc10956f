using System;
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class ScreenTests
{
	static PanelManager Panels { get { return TestHost.Find<PanelManager>(); } }
	static string[] Shown(PanelManager pm) { return pm.panely.Where(p => p.panel.activeSelf).Select(p => p.panel.name).ToArray(); }
	static string Selected { get { GameObject g = EventSystem.current.currentSelectedGameObject; return g == null ? null : g.name; } }
	static void Key(KeyCode k) { Input.SetKey(k, true); Host.Frame(); Input.SetKey(k, false); Host.Frame(); }
	static void Tap() { Input.SetTouches(new Touch { phase = TouchPhase.Began }); Host.Frame(); Input.SetTouches(); Host.Frame(); }
	static int Dialogs { get { return Object.FindObjectsOfType<DialogOkno>().Length; } }

	// A small scene of the test's own, loaded after the game started (the Init systems live on).
	static void Scene(Action build) { Host.RegisterScene("Screens", build); SceneManager.LoadScene("Screens"); Host.Frames(2); }

	// J17: the menu shows one panel at a time with its highlight and sound; Cancel presses the
	// panel's escape button, which goes back to the previous panel; nothing switches while an ad shows.
	[Fact]
	public void MenuPanelsSwitchOneAtATimeAndCancelGoesBack()
	{
		TestHost.Start();
		PanelManager pm = Panels;
		Assert.Equal(new[] { "Hlavni Panel" }, Shown(pm));
		Assert.Empty(pm.audioSource.played);
		Assert.True(Host.Click("Nastaveni tlacitko"));
		Host.Frame();
		Assert.Equal(new[] { "Nastaveni" }, Shown(pm));
		Assert.Equal("Citlivost", Selected);
		Assert.Equal(new[] { "Highlight" }, pm.audioSource.played);
		Key(KeyCode.Escape);
		Assert.Equal(new[] { "Hlavni Panel" }, Shown(pm));
		Assert.Equal("Play", Selected);

		UnityEngine.Advertisements.Advertisement.isShowing = true;
		Host.Click("Garage tlacitko");
		Host.Frame();
		Assert.Equal(new[] { "Hlavni Panel" }, Shown(pm));
		UnityEngine.Advertisements.Advertisement.isShowing = false;
		Host.Click("Garage tlacitko");
		Host.Frame();
		Assert.Equal(new[] { "Garaz" }, Shown(pm));
		TestHost.NoErrors();
	}

	// J17: a pausing panel stops the game's time and the recording; the next panel resumes both.
	[Fact]
	public void PausePanelStopsTimeAndRecordingUntilThePlayerGoesOn()
	{
		TestHost.Start();
		PlayerPrefs.SetInt("everyplay", 1);
		PlayerPrefs.SetInt("Tutorial mobil_tutorial", 1);
		Host.Click("Play");
		Host.Seconds(1);
		Assert.Equal(new[] { "Ingame" }, Shown(Panels));
		Assert.True(Everyplay.IsRecording());
		Host.Click("Pauza tlacitko");
		Host.Frame();
		Assert.Equal(0, Time.timeScale);
		Assert.True(Everyplay.IsPaused());
		Transform engine = TestHost.Find<Engine>().transform;
		float z = engine.position.z;
		Host.Seconds(0.5f);
		Assert.Equal(z, engine.position.z);
		Key(KeyCode.Escape);
		Assert.Equal(new[] { "Ingame" }, Shown(Panels));
		Assert.Equal(1, Time.timeScale);
		Assert.False(Everyplay.IsPaused());
		Host.Seconds(0.5f);
		Assert.True(engine.position.z > z);
		TestHost.NoErrors();
	}

	// J17: in VR the trigger (Cardboard viewer, or the headset's button in SyvoNo) presses the
	// escape button of a panel that says so.
	[Theory]
	[InlineData(VR_System.VR.Cardboard)]
	[InlineData(VR_System.VR.SyvoNo)]
	public void VrTriggerPressesTheEscapeButton(VR_System.VR vr)
	{
		TestHost.Start();
		VR_System._normalniVR = vr;
		PanelManager pm = null;
		GvrViewer viewer = null;
		Scene(() =>
		{
			GameScenes.Add<EventSystem>(GameScenes.Go("EventSystem"));
			viewer = GameScenes.Add<GvrViewer>(GameScenes.Go("VR Kamera"));
			Canvas c = GameScenes.UiCanvas("Canvas");
			pm = GameScenes.Add<PanelManager>(c.gameObject);
			GameObject hra = GameScenes.Go("Hra", c.transform, true), pauza = GameScenes.Go("Pauza", c.transform, true);
			Button pauzaTl = GameScenes.Btn(hra.transform, "Pauza tlacitko", "II", pm, "ZobrazPanel", pauza);
			Button dal = GameScenes.Btn(pauza.transform, "Pokracovat", ">", pm, "ZobrazPanel", hra);
			pm.prvniPanel = hra;
			pm.panely = new[]
			{
				new PanelManager.Panely { panel = hra, pauza = PanelManager.Panely.Pauza.Deaktivace, escapeButton = pauzaTl, triggerJeEscapeButton = true },
				new PanelManager.Panely { panel = pauza, pauza = PanelManager.Panely.Pauza.Aktivace, escapeButton = dal },
			};
		});
		Action trigger = () => { if (vr == VR_System.VR.SyvoNo) Merge.MergeInputCardboard.Press(Merge.Button.Left); else viewer.Triggered = true; Host.Frames(2); };
		trigger();
		Assert.Equal(new[] { "Pauza" }, Shown(pm));
		Assert.Equal(0, Time.timeScale);
		trigger();
		Assert.Equal(new[] { "Pauza" }, Shown(pm));
		TestHost.NoErrors();
	}

	// J18: a timed dialog hides by itself and is removed; an OK dialog waits for its button and
	// runs its callback; Cancel closes a dialog without leaving the panel; a key or a touch closes a
	// plain dialog after its first second; a scene load removes a dialog.
	[Fact]
	public void DialogsCloseByTimeOkKeyTouchCancelAndSceneLoad()
	{
		TestHost.Start();
		DialogManager dm = TestHost.Find<DialogManager>();
		Transform d = dm.ZobrazDialog("NO AD NOW");
		Host.Frame();
		Assert.Contains("\"NO AD NOW\"", Host.Screen());
		Host.Seconds(1.9f);
		Assert.DoesNotContain("Schovej", d.GetComponent<Animator>().triggers);
		Host.Seconds(0.2f);
		Assert.Contains("Schovej", d.GetComponent<Animator>().triggers);
		Host.Seconds(2.1f);
		Assert.True(d == null);

		int called = 0;
		Transform ok = dm.ZobrazOkDialog("YOU HAVE A NEW MACHINE NOW!", () => called++);
		Host.Seconds(3);
		Tap();
		Assert.Equal(0, called);
		Assert.True(Host.Click("OK"));
		Assert.Equal(1, called);
		Host.Seconds(2.1f);
		Assert.True(ok == null);

		Host.Click("Nastaveni tlacitko");
		Host.Frame();
		dm.ZobrazDialog("A", 0);
		Host.Frame();
		Key(KeyCode.Escape);
		Assert.Equal(new[] { "Nastaveni" }, Shown(Panels));
		Host.Seconds(2.1f);
		Assert.Equal(0, Dialogs);
		dm.ZobrazDialog("B", 0);
		Key(KeyCode.Return);
		Host.Seconds(2.1f);
		Assert.Equal(1, Dialogs);
		Key(KeyCode.Return);
		Host.Seconds(2.1f);
		Assert.Equal(0, Dialogs);
		dm.ZobrazDialog("C", 0);
		Host.Seconds(1);
		Tap();
		Host.Seconds(2.1f);
		Assert.Equal(0, Dialogs);
		dm.ZobrazDialog("D", 0);
		SceneManager.LoadScene("Menu");
		Host.Frames(2);
		Assert.Equal(0, Dialogs);
		TestHost.NoErrors();
	}

	// J18: in VR a timed dialog shows once for each eye, and an OK dialog is refused.
	[Fact]
	public void VrDialogIsShownTwiceSideBySide()
	{
		TestHost.Start();
		VR_System._normalniVR = VR_System.VR.Cardboard;
		DialogManager dm = TestHost.Find<DialogManager>();
		Assert.Null(dm.ZobrazDialog("IT IS NOT\nSUPPORTED\nWITH VR!"));
		Assert.Null(dm.ZobrazOkDialog("OK"));
		RectTransform[] twins = Object.FindObjectsOfType<DialogOkno>().Select(o => o.GetComponent<RectTransform>()).ToArray();
		Assert.Equal(new[] { -320f, 320f }, twins.Select(r => r.anchoredPosition.x).OrderBy(x => x));
		Assert.All(twins, r => { Assert.StartsWith("Dialog Okno VR", r.name); Assert.Equal(new Vector2(640, 400), r.sizeDelta); });
		Host.Seconds(4.5f);
		Assert.Equal(0, Dialogs);
	}

	// J19: the tutorial for touch shows once after the delay, with the game paused; a press before
	// its minimum time does nothing, one after it goes on to the in-game panel. With a gamepad its
	// own tutorial shows at once and closes by itself; the next run goes straight in.
	[Fact]
	public void TutorialShowsOncePerInputTypeAndThenTheInGamePanel()
	{
		string data = TestHost.Start();
		Host.Click("Play");
		Host.Seconds(0.5f);
		Assert.Equal(new[] { "Hlavni Panel" }, Shown(Panels));
		Host.Seconds(0.4f);
		Assert.Equal(new[] { "Tutorial" }, Shown(Panels));
		Assert.NotNull(Host.FindActive("Tutorial mobil"));
		Assert.Equal(0, Time.timeScale);
		Tap();
		Assert.Equal(new[] { "Tutorial" }, Shown(Panels));
		Host.Seconds(2);
		Tap();
		Assert.Equal(new[] { "Ingame" }, Shown(Panels));
		Assert.Equal(1, Time.timeScale);

		Input.joystickNames = new[] { "Gamepad" };
		SceneManager.LoadScene("Menu");
		Host.Frames(3);
		Host.Click("Play");
		Host.Frames(2);
		Assert.NotNull(Host.FindActive("Tutorial ovladac"));
		Host.Seconds(4.1f);
		Assert.Equal(new[] { "Ingame" }, Shown(Panels));

		TestHost.Restart(data);
		Host.Click("Play");
		Host.Seconds(1);
		Assert.Equal(new[] { "Ingame" }, Shown(Panels));
		TestHost.NoErrors();
	}
}
