using System;
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Example.GameScenes;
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
	static void Scene(Action build) { Host.RegisterScene("Screens", build); Reload(); }
	static void Reload() { SceneManager.LoadScene("Screens"); Host.Frames(2); }
	// What every scene with controls holds: the event system and the input-type watcher.
	static void Systems() { GameObject es = Go("EventSystem"); Add<EventSystem>(es); Add<KonfigurujJoysticky>(es, k => k.inputModul = Add<StandaloneInputModule>(es)); }
	static GameObject Ui(string name, bool active = true) { GameObject g = Go(name, null, true); g.SetActive(active); return g; }
	static bool On(string name) { return Host.FindActive(name) != null; }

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

	// J20: GUISchovejKdyz hides with OR on any condition, with AND only when the platform condition
	// and the saved value both hold; it counts scene loads, shows a tip once and pauses until a press.
	[Fact]
	public void GuiSchovejKdyzCombinesCountsShowsOnceAndPauses()
	{
		TestHost.Start();
		Scene(() =>
		{
			Systems();
			Add<GUISchovejKdyz>(Ui("Bez gamepadu OR"), k => { k.autoProvadeni = GUISchovejKdyz.AutoProvadeni.Start; k.nemamGamepad = true; k.testujPlayerPrefs = true; k.testovanyKlic = "hodnoceno"; k.testovanaHodnota = 1; });
			Add<GUISchovejKdyz>(Ui("Bez gamepadu AND"), k => { k.autoProvadeni = GUISchovejKdyz.AutoProvadeni.Start; k.kombinace = GUISchovejKdyz.Kombinace.AND; k.nemamGamepad = true; k.testujPlayerPrefs = true; k.testovanyKlic = "hodnoceno"; k.testovanaHodnota = 1; });
			Add<GUISchovejKdyz>(Ui("Pocitadlo"), k => { k.autoProvadeni = GUISchovejKdyz.AutoProvadeni.Awake; k.testujPocetNacteni = true; k.pocetNacteni = 2; });
			GameObject tip = Ui("Tip", false);
			Add<GUISchovejKdyz>(Ui("Tip spoustec"), k => { k.autoProvadeni = GUISchovejKdyz.AutoProvadeni.Start; k.nemamGamepad = true; k.zobrazGameObject = new[] { new GUISchovejKdyz.ZobrazGameObject { guiPrvek = tip, provedJednou = true, zapauzuj = true } }; });
		});
		Assert.False(On("Bez gamepadu OR"));
		Assert.True(On("Bez gamepadu AND"));
		Assert.True(On("Pocitadlo"));
		Assert.True(On("Tip"));
		Assert.Equal(0, Time.timeScale);
		Host.Seconds(0.5f);
		Assert.Equal(0, Time.timeScale);
		Tap();
		Assert.Equal(1, Time.timeScale);

		PlayerPrefs.SetInt("hodnoceno", 1);
		Reload();
		Assert.False(On("Bez gamepadu AND"));
		Assert.False(On("Pocitadlo"));
		Assert.False(On("Tip"));
		Tap();

		Input.joystickNames = new[] { "Gamepad" };
		Reload();
		Assert.True(On("Bez gamepadu AND"));
		Assert.False(On("Bez gamepadu OR"));
		TestHost.NoErrors();
	}

	// J20: GUIZobrazSchovej ORs its groups of ANDed (optionally negated) conditions, acts on the met
	// or the unmet lists, and only from the set scene load on.
	[Fact]
	public void GuiZobrazSchovejActsOnItsConditionGroupsFromTheSetLoad()
	{
		TestHost.Start();
		Scene(() =>
		{
			Systems();
			GameObject ovladac = Ui("Ovladac"), dotyk = Ui("Dotyk", false), pozde = Ui("Pozde", false);
			Button b = Add<Button>(Ui("Tlacitko"));
			Add<GUIZobrazSchovej>(Go("Podle ovladace"), z =>
			{
				z.autoProvadeni = GUIZobrazSchovej.AutoProvadeni.Start;
				z.podminky = new[]
				{
					new GUIZobrazSchovej.PodminkyKombinace { podminky = new[] { new GUIZobrazSchovej.PodminkyNegace { podminka = GUIZobrazSchovej.Podminky.Ovladac } } },
					new GUIZobrazSchovej.PodminkyKombinace { podminky = new[] { new GUIZobrazSchovej.PodminkyNegace { podminka = GUIZobrazSchovej.Podminky.TV }, new GUIZobrazSchovej.PodminkyNegace { podminka = GUIZobrazSchovej.Podminky.VR, negace = true } } },
				};
				z.zobraz.Add(ovladac); z.deinteraktivuj.Add(b);
				z.schovejNesplneno.Add(ovladac); z.zobrazNesplneno.Add(dotyk);
			});
			Add<GUIZobrazSchovej>(Go("Od druheho"), z => { z.autoProvadeni = GUIZobrazSchovej.AutoProvadeni.Start; z.testujNacteni = true; z.pocetNacteni = 2; z.zobraz.Add(pozde); });
		});
		Assert.False(On("Ovladac"));
		Assert.True(On("Dotyk"));
		Assert.True(Host.FindActive("Tlacitko").GetComponent<Button>().interactable);
		Assert.False(On("Pozde"));

		PlatformyManager._TV = true; // what Init finds on a TV
		Reload();
		Assert.True(On("Ovladac"));
		Assert.False(Host.FindActive("Tlacitko").GetComponent<Button>().interactable);
		Assert.True(On("Pozde"));
		VR_System._normalniVR = VR_System.VR.Cardboard;
		Reload();
		Assert.False(On("Ovladac"));
		Input.joystickNames = new[] { "Gamepad" };
		Reload();
		Assert.True(On("Ovladac"));
		TestHost.NoErrors();
	}

	// J20: GUIZobrazJednou shows only on the first launch: it pauses and hides helper objects until
	// a press, or hides by itself after its time; the next launch hides it at once.
	[Fact]
	public void GuiZobrazJednouShowsOnlyOnTheFirstLaunch()
	{
		string data = TestHost.Start();
		Action build = () =>
		{
			Systems();
			GameObject pozadi = Ui("Pozadi");
			Add<GUIZobrazJednou>(Ui("Napoveda"), z => { z.zapauzuj = true; z.pomocneObjekty = new[] { new GUIZobrazJednou.PomocneObjekty { priZobrazeni = GUIZobrazJednou.PomocneObjekty.Zobrazeni.Schovej, priSchovani = GUIZobrazJednou.PomocneObjekty.Zobrazeni.Zobraz, objekty = { pozadi } } }; });
			Add<GUIZobrazJednou>(Ui("Tip"), z => { z.automatickySchovej = true; z.casSchovani = 1; });
		};
		Scene(build);
		Assert.True(On("Napoveda"));
		Assert.False(On("Pozadi"));
		Assert.Equal(0, Time.timeScale);
		Host.Seconds(1.1f);
		Assert.False(On("Tip"));
		Assert.True(On("Napoveda"));
		Tap();
		Assert.False(On("Napoveda"));
		Assert.True(On("Pozadi"));
		Assert.Equal(1, Time.timeScale);

		TestHost.Restart(data);
		Scene(build);
		Assert.False(On("Napoveda"));
		Assert.False(On("Tip"));
		Assert.Equal(1, Time.timeScale);
	}

	// J20: GUITransform and GUIPozicePlatforma move, size or rotate a control only on their platform
	// (always when GUITransform has none).
	[Fact]
	public void GuiTransformAndPozicePlatformaMoveControlsOnTheirPlatform()
	{
		TestHost.Start();
		Scene(() =>
		{
			Add<GUITransform>(Ui("Vzdy"), t => { t.autoProvadeni = GUITransform.AutoProvadeni.Start; t.pozice = new Vector2(10, 20); t.sirka = 300; });
			Add<GUITransform>(Ui("TV panel"), t => { t.autoProvadeni = GUITransform.AutoProvadeni.Start; t.TV = true; t.typAnchoru = GUITransform.TypAnchoru.Stretched; t.pozice = new Vector2(20, 10); });
			Add<GUITransform>(Ui("Gamepad"), t => { t.autoProvadeni = GUITransform.AutoProvadeni.OnEnable; t.ovladac = true; t.typAnchoru = GUITransform.TypAnchoru.AbsoluteWithOffset; t.pozice = new Vector2(5, 0); });
			Add<GUIPozicePlatforma>(Ui("VR popis"), t => { t.autoProvadeni = GUIPozicePlatforma.AutoProvadeni.Start; t.platforma = GUIPozicePlatforma.Platforma.VR; t.pozice = new Vector2(0, -50); t.poziceZ = 7; t.nastavRotaci = true; t.rotace = new Vector3(0, 30, 0); });
		});
		Func<string, RectTransform> rt = n => Host.FindActive(n).GetComponent<RectTransform>();
		Assert.Equal(new Vector2(10, 20), rt("Vzdy").anchoredPosition);
		Assert.Equal(300, rt("Vzdy").sizeDelta.x);
		Assert.Equal(new Vector2(100, 100), rt("TV panel").sizeDelta);
		Assert.Equal(Vector2.zero, rt("Gamepad").anchoredPosition);
		Assert.Equal(Vector3.zero, rt("VR popis").anchoredPosition3D);

		PlatformyManager._TV = true; // what Init finds on a TV (its gamepad is forced)
		KonfigurujJoystickyNastaveni.gamepad = true;
		VR_System._normalniVR = VR_System.VR.Cardboard;
		Reload();
		Assert.Equal(new Vector2(-40, -20), rt("TV panel").sizeDelta);
		Assert.Equal(new Vector2(5, 0), rt("Gamepad").anchoredPosition);
		GameObject gamepad = Host.FindActive("Gamepad");
		gamepad.SetActive(false);
		gamepad.SetActive(true);
		Assert.Equal(new Vector2(10, 0), rt("Gamepad").anchoredPosition);
		Assert.Equal(new Vector3(0, -50, 7), rt("VR popis").anchoredPosition3D);
		Assert.Equal(30, rt("VR popis").eulerAngles.y, 3);
		TestHost.NoErrors();
	}
}
