/*
 * Tests that drive the game's screens and UI components through a simulated host. Each one starts
 * the game with TestHost.Start and may load a small scene built in code through Scene. It then
 * advances frames or seconds with Host, injects keys, touches and clicks, and asserts on shown
 * panels, active objects, selection, time scale and component fields. The helpers at the top read
 * state as comma-joined text, so one Assert.Equal checks several objects at once, and they turn
 * each input into a press on one frame and a release on the next. Several tests set static globals
 * (VR_System._normalniVR, PlatformyManager._TV, Input.joystickNames, Application.platform) before
 * a Reload or scene load, so the freshly built components read them.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Example.GameScenes;
using Object = UnityEngine.Object;
using Pauza = PanelManager.Panely.Pauza;
using ZS = GUIZobrazSchovej;

/// <summary>
/// The tests keep no shared fields: each calls TestHost.Start first and fetches managers through
/// TestHost.Find, so no reference outlives the test that took it.
/// </summary>
public class ScreenTests
{
	// The panels shown, and which of the named objects are active, as text.
	static string Shown(PanelManager pm = null) { return string.Join(",", (pm ?? TestHost.Find<PanelManager>()).panely.Where(p => p.panel.activeSelf).Select(p => p.panel.name)); }
	/// <summary>
	/// Only the names found active are kept, in argument order, so an expected string must list
	/// names in the same order they are passed; for example "AND,Pocet,Tip" out of six names means
	/// the other three are off.
	/// </summary>
	static string Active(params string[] names) { return string.Join(",", names.Where(On)); }
	/// <summary>
	/// An object counts as on only when Host.FindActive returns it, so hidden and destroyed objects
	/// both read as off.
	/// </summary>
	static bool On(string name) { return Host.FindActive(name) != null; }
	/// <summary>
	/// Gives null when nothing is selected, so a lost selection makes the Assert.Equal fail instead
	/// of throwing.
	/// </summary>
	static string Selected { get { GameObject g = EventSystem.current.currentSelectedGameObject; return g == null ? null : g.name; } }
	/// <summary>
	/// Tests use a count of 0 after a dialog's timeout to show that every dialog object was
	/// removed, not merely hidden.
	/// </summary>
	static int Dialogs { get { return Object.FindObjectsOfType<DialogOkno>().Length; } }
	/// <summary>
	/// The extra frame after the asserted click lets the handler's panel switch and selection
	/// change take effect before the next assertion.
	/// </summary>
	static void Click(string name) { Assert.True(Host.Click(name)); Host.Frame(); }
	/// <summary>
	/// The key is held for exactly one frame, so a component that reacts to the press sees it once;
	/// each call costs two frames.
	/// </summary>
	static void Key(KeyCode k) { Input.SetKey(k, true); Host.Frame(); Input.SetKey(k, false); Host.Frame(); }
	/// <summary>
	/// A single Began touch lasts one frame and is then cleared, so one Tap is one press; each call
	/// also costs two frames.
	/// </summary>
	static void Tap() { Input.SetTouches(new Touch { phase = TouchPhase.Began }); Host.Frame(); Input.SetTouches(); Host.Frame(); }
	/// <summary>
	/// Used only on objects the test expects to be shown; for an inactive one the lookup finds
	/// nothing and GetComponent throws.
	/// </summary>
	static RectTransform Rt(string name) { return Host.FindActive(name).GetComponent<RectTransform>(); }

	// A small scene of the test's own, loaded after the game started (the Init systems live on),
	// with what every scene with controls holds: the event system and the input-type watcher.
	static void Scene(Action build) { Host.RegisterScene("Screens", () => { GameObject es = Go("EventSystem"); Add<EventSystem>(es); Add<KonfigurujJoysticky>(es, k => k.inputModul = Add<StandaloneInputModule>(es)); build(); }); Reload(); }
	/// <summary>
	/// Two frames after the load give the new objects time to run Awake and Start, including their
	/// Start-time actions, before anything is asserted.
	/// </summary>
	static void Reload() { SceneManager.LoadScene("Screens"); Host.Frames(2); }
	/// <summary>
	/// Every UI object goes through Go with true as its third argument; it can be left inactive, so
	/// a component under test has something to show later.
	/// </summary>
	static GameObject Ui(string name, bool active = true, Transform parent = null) { GameObject g = Go(name, parent, true); g.SetActive(active); return g; }
	/// <summary>
	/// Aktivace makes the panel stop game time and Deaktivace resumes it, as the pause tests show
	/// through timeScale. esc is the button that Cancel presses, and trigger lets the VR trigger
	/// press it too.
	/// </summary>
	static PanelManager.Panely P(GameObject g, Pauza p, Button esc = null, bool trigger = false) { return new PanelManager.Panely { panel = g, pauza = p, escapeButton = esc, triggerJeEscapeButton = trigger }; }
	static ZS.PodminkyKombinace All(params ZS.PodminkyNegace[] p) { return new ZS.PodminkyKombinace { podminky = p }; }
	/// <summary>
	/// A group holds only when each of its conditions holds, after negation; for example
	/// All(Is(TV), Is(VR, true)) holds on a TV with VR off.
	/// </summary>
	static ZS.PodminkyNegace Is(ZS.Podminky p, bool not = false) { return new ZS.PodminkyNegace { podminka = p, negace = not }; }

	// One panel at a time with its highlight and sound; Cancel presses the panel's escape
	// button, which goes back to the previous panel; nothing switches while an ad shows.
	[Fact]
	public void MenuPanelsSwitchOneAtATimeAndCancelGoesBack()
	{
		TestHost.Start();
		PanelManager pm = TestHost.Find<PanelManager>();
		Assert.Equal("Hlavni Panel", Shown(pm));
		// The first panel shown at start plays no highlight sound; the switch to Nastaveni adds
		// exactly one "Highlight".
		Assert.Empty(pm.audioSource.played);
		Click("Nastaveni tlacitko");
		Assert.Equal("Nastaveni", Shown(pm));
		// Opening Nastaveni selects its first control, so keyboard and gamepad navigation starts
		// on the Citlivost slider.
		Assert.Equal("Citlivost", Selected);
		Assert.Equal(new[] { "Highlight" }, pm.audioSource.played);
		// Escape presses the Nastaveni panel's escape button, which returns to Hlavni Panel with
		// Play selected again.
		Key(KeyCode.Escape);
		Assert.Equal("Hlavni Panel", Shown(pm));
		Assert.Equal("Play", Selected);
		// While Advertisement.isShowing is true, the Garage click changes nothing; once the flag
		// is cleared, the same click switches panels.
		UnityEngine.Advertisements.Advertisement.isShowing = true;
		Click("Garage tlacitko");
		Assert.Equal("Hlavni Panel", Shown(pm));
		UnityEngine.Advertisements.Advertisement.isShowing = false;
		Click("Garage tlacitko");
		Assert.Equal("Garaz", Shown(pm));
		TestHost.NoErrors();
	}

	// A pausing panel stops the game's time and the recording; the next panel resumes both.
	[Fact]
	public void PausePanelStopsTimeAndRecordingUntilThePlayerGoesOn()
	{
		TestHost.Start();
		// Recording is turned on for the run, and the touch tutorial is marked as seen, so Play
		// goes straight into the game.
		PlayerPrefs.SetInt("everyplay", 1);
		PlayerPrefs.SetInt("Tutorial mobil_tutorial", 1);
		// This is the plain Host.Click without the helper's frame; the following second lets the
		// run start and recording begin.
		Host.Click("Play");
		Host.Seconds(1);
		Assert.True(Everyplay.IsRecording());
		Click("Pauza tlacitko");
		// The pause panel sets timeScale to exactly 0 and pauses recording at the same time.
		Assert.Equal(0, Time.timeScale);
		Assert.True(Everyplay.IsPaused());
		Transform engine = TestHost.Find<Engine>().transform;
		// The engine's z is compared after half a second to show that the aircraft does not move
		// while time is stopped.
		float z = engine.position.z;
		Host.Seconds(0.5f);
		Assert.Equal(z, engine.position.z);
		// Escape on the pause panel goes on to Ingame, which puts timeScale back to 1 and resumes
		// recording; after another half second z has grown.
		Key(KeyCode.Escape);
		Assert.Equal("Ingame", Shown());
		Assert.Equal(1, Time.timeScale);
		Assert.False(Everyplay.IsPaused());
		Host.Seconds(0.5f);
		Assert.True(engine.position.z > z);
	}

	// In VR the trigger (the Cardboard viewer's, or the headset's button in SyvoNo) closes
	// the VR tutorial after its minimum time, then presses the escape button of a panel that says so.
	[Theory]
	[InlineData(VR_System.VR.Cardboard, "Tutorial VR")]
	[InlineData(VR_System.VR.SyvoNo, "Tutorial SyvoNo")]
	public void VrTriggerClosesTheTutorialAndPressesTheEscapeButton(VR_System.VR vr, string tutorial)
	{
		TestHost.Start();
		// The VR system is set before Scene, so the tutorial and panel components read it when
		// they start.
		VR_System._normalniVR = vr;
		PanelManager pm = null;
		GvrViewer viewer = null;
		Scene(() =>
		{
			viewer = Add<GvrViewer>(Go("VR Kamera"));
			Canvas c = UiCanvas("Canvas");
			pm = Add<PanelManager>(c.gameObject);
			GameObject tut = Go("Tutorial", c.transform, true), hra = Go("Hra", c.transform, true), pauza = Go("Pauza", c.transform, true);
			// The manager knows the tutorial panel, the panel shown after it, and one hidden child
			// per VR system; the vr parameter decides which child Play shows.
			TutorialManager tm = Add<TutorialManager>(Go("Systemy"), t => { t.panelManager = pm; t.panelTutorial = tut; t.panelPoTutorialu = hra; t.VR = Ui("Tutorial VR", false, tut.transform); t.syvoNo = Ui("Tutorial SyvoNo", false, tut.transform); });
			Add<TutorialVypnuti>(tut, v => v.tutorialManager = tm);
			Btn(hra.transform, "Play", "PLAY", tm, "SpustTutorial");
			pm.prvniPanel = hra;
			// The tutorial panel pauses; Hra resumes, and its "II" button (open Pauza) is also the
			// trigger's button; Pauza pauses again, and its ">" button is not tied to the trigger.
			pm.panely = new[] { P(tut, Pauza.Aktivace), P(hra, Pauza.Deaktivace, Btn(hra.transform, "II", "II", pm, "ZobrazPanel", pauza), true), P(pauza, Pauza.Aktivace, Btn(pauza.transform, ">", ">", pm, "ZobrazPanel", hra)) };
		});
		// SyvoNo presses the headset's left button and Cardboard holds mouse button 0 for one
		// frame; both paths release the mouse and run two frames.
		Action trigger = () => { if (vr == VR_System.VR.SyvoNo) Merge.MergeInputCardboard.Press(Merge.Button.Left); else Input.SetMouseButton(0, true); Host.Frame(); Input.SetMouseButton(0, false); Host.Frame(); };
		// Play calls SpustTutorial, which shows the child for the chosen VR system.
		Click("Play");
		Assert.True(On(tutorial));
		// A trigger right away is ignored because the tutorial's minimum time has not passed;
		// after two more seconds the same trigger closes it and shows Hra.
		trigger();
		Assert.Equal("Tutorial", Shown(pm));
		Host.Seconds(2);
		trigger();
		Assert.Equal("Hra", Shown(pm));
		// On Hra the trigger presses "II", because that entry has trigger set, so Pauza shows and
		// time stops.
		trigger();
		Assert.Equal("Pauza", Shown(pm));
		Assert.Equal(0, Time.timeScale);
		// On Pauza the trigger does nothing, because that entry leaves triggerJeEscapeButton
		// false.
		trigger();
		Assert.Equal("Pauza", Shown(pm));
		TestHost.NoErrors();
	}

	// A timed dialog hides by itself and is removed; an OK dialog waits for its button and
	// runs its callback; Cancel closes a dialog but not the panel; a key or a touch closes a plain
	// dialog after its first second; a scene load removes a dialog.
	[Fact]
	public void DialogsCloseByTimeOkKeyTouchCancelAndSceneLoad()
	{
		TestHost.Start();
		DialogManager dm = TestHost.Find<DialogManager>();
		Transform d = dm.ZobrazDialog("NO AD NOW");
		Host.Frame();
		Assert.Contains("\"NO AD NOW\"", Host.Screen());
		// The hide trigger "Schovej" is absent at 1.9 s and set by 2.1 s, so a plain timed dialog
		// starts hiding at about two seconds.
		Host.Seconds(1.9f);
		Assert.DoesNotContain("Schovej", d.GetComponent<Animator>().triggers);
		Host.Seconds(0.2f);
		Assert.Contains("Schovej", d.GetComponent<Animator>().triggers);
		Host.Seconds(2.1f);
		// Another 2.1 s later the object is destroyed, which Unity's overloaded == reports as
		// null.
		Assert.True(d == null);

		int called = 0;
		dm.ZobrazOkDialog("YOU HAVE A NEW MACHINE NOW!", () => called++);
		// After three seconds and a touch the OK dialog is still waiting: only its OK button runs
		// the callback, and only once.
		Host.Seconds(3);
		Tap();
		Assert.Equal(0, called);
		Click("OK");
		Assert.Equal(1, called);

		Click("Nastaveni tlacitko");
		dm.ZobrazDialog("A", 0);
		// Escape closes only dialog A; Nastaveni stays shown, and A is gone 2.1 s later.
		Key(KeyCode.Escape);
		Assert.Equal("Nastaveni", Shown());
		Host.Seconds(2.1f);
		Assert.Equal(0, Dialogs);
		dm.ZobrazDialog("B", 0);
		// Return right after B opens is ignored, and with 0 as the second argument B does not hide
		// by itself within 2.1 s, so one dialog remains; the second Return, seconds later, closes
		// it.
		Key(KeyCode.Return);
		Host.Seconds(2.1f);
		Assert.Equal(1, Dialogs);
		Key(KeyCode.Return);
		Tap();
		dm.ZobrazDialog("C", 0);
		// C gets its tap after exactly one second, which already counts as past its first second,
		// so it closes.
		Host.Seconds(1);
		Tap();
		Host.Seconds(2.1f);
		Assert.Equal(0, Dialogs);
		dm.ZobrazDialog("D", 0);
		// Loading a scene removes dialog D even though nothing closed it.
		SceneManager.LoadScene("Menu");
		Host.Frames(2);
		Assert.Equal(0, Dialogs);
		TestHost.NoErrors();
	}

	// In VR a timed dialog shows once for each eye, and an OK dialog is refused.
	[Fact]
	public void VrDialogIsShownTwiceSideBySide()
	{
		TestHost.Start();
		VR_System._normalniVR = VR_System.VR.Cardboard;
		DialogManager dm = TestHost.Find<DialogManager>();
		// In Cardboard mode both calls return null. The timed dialog still appears as two copies,
		// and the OK dialog adds none, since exactly two DialogOkno are found.
		Assert.Null(dm.ZobrazDialog("IT IS NOT\nSUPPORTED\nWITH VR!"));
		Assert.Null(dm.ZobrazOkDialog("OK"));
		RectTransform[] twins = Object.FindObjectsOfType<DialogOkno>().Select(o => o.GetComponent<RectTransform>()).ToArray();
		// The copies sit at x -320 and 320, each 640 by 400 and named "Dialog Okno VR...", one per
		// eye.
		Assert.Equal(new[] { -320f, 320f }, twins.Select(r => r.anchoredPosition.x).OrderBy(x => x));
		Assert.All(twins, r => { Assert.StartsWith("Dialog Okno VR", r.name); Assert.Equal(new Vector2(640, 400), r.sizeDelta); });
		// By 4.5 s both copies are gone.
		Host.Seconds(4.5f);
		Assert.Equal(0, Dialogs);
	}

	// The touch tutorial shows after the delay with the game paused; a press before its
	// minimum time does nothing, one after it goes on to the in-game panel. With a gamepad its own
	// tutorial shows at once and closes by itself; the next launch goes straight in.
	[Fact]
	public void TutorialShowsOncePerInputTypeAndThenTheInGamePanel()
	{
		// The returned data feeds the later Restart, which stands for the next launch.
		string data = TestHost.Start();
		Host.Click("Play");
		// The touch tutorial appears between 0.5 s and 0.9 s after Play; at 0.5 s the main panel
		// still shows.
		Host.Seconds(0.5f);
		Assert.Equal("Hlavni Panel", Shown());
		Host.Seconds(0.4f);
		Assert.Equal("Tutorial", Shown());
		Assert.True(On("Tutorial mobil"));
		Assert.Equal(0, Time.timeScale);
		// A tap at once keeps Tutorial; two seconds later a tap goes on to Ingame and restores
		// time.
		Tap();
		Assert.Equal("Tutorial", Shown());
		Host.Seconds(2);
		Tap();
		Assert.Equal("Ingame", Shown());
		Assert.Equal(1, Time.timeScale);

		// Setting joystickNames before loading Menu makes the new scene detect a gamepad.
		Input.joystickNames = new[] { "Gamepad" };
		SceneManager.LoadScene("Menu");
		Host.Frames(3);
		// Forcing the desktop child on proves that showing the gamepad tutorial also hides the
		// desktop one.
		TestHost.Find<TutorialManager>().desktop.SetActive(true); // as a scene may leave it on
		Click("Play");
		Assert.True(On("Tutorial ovladac"));
		Assert.False(On("Tutorial desktop"));
		// With no input the gamepad tutorial closes by itself within 4.1 s.
		Host.Seconds(4.1f);
		Assert.Equal("Ingame", Shown());

		// After the restart, Play reaches Ingame within a second, so the seen tutorial is not
		// shown again.
		TestHost.Restart(data);
		Host.Click("Play");
		Host.Seconds(1);
		Assert.Equal("Ingame", Shown());

		// A TutorialSpust zone shows the seen tutorial again once the aircraft has stayed in it.
		GameObject zona = Go("Zona tutorialu");
		// The zone is centred on the current aircraft, with a trigger box 1000 deep along z that
		// keeps the aircraft inside as it flies; cekani 1 is passed by 1.2 s, when the tutorial
		// shows.
		zona.transform.position = Engine.soucasneLitatko.transform.position;
		Add<BoxCollider>(zona, b => { b.isTrigger = true; b.size = new Vector3(50, 50, 1000); });
		Add<TutorialSpust>(zona, t => { t.tutorialManager = TestHost.Find<TutorialManager>(); t.cekani = 1; });
		Host.Seconds(1.2f);
		Assert.Equal("Tutorial", Shown());
		Assert.True(On("Tutorial mobil"));
		TestHost.NoErrors();
	}

	// GUISchovejKdyz hides with OR on any condition, with AND only when the platform condition
	// and the saved value both hold; it counts scene loads, shows a tip once and pauses until a press.
	[Fact]
	public void GuiSchovejKdyzCombinesCountsShowsOnceAndPauses()
	{
		TestHost.Start();
		Scene(() =>
		{
			// OR and AND each test two conditions: no gamepad, and PlayerPrefs "hodnoceno" equal
			// to 1.
			foreach (var k in new[] { GUISchovejKdyz.Kombinace.OR, GUISchovejKdyz.Kombinace.AND })
				Add<GUISchovejKdyz>(Ui(k.ToString()), s => { s.autoProvadeni = GUISchovejKdyz.AutoProvadeni.Start; s.kombinace = k; s.nemamGamepad = s.testujPlayerPrefs = true; s.testovanyKlic = "hodnoceno"; s.testovanaHodnota = 1; });
			Add<GUISchovejKdyz>(Ui("Pocet"), s => { s.autoProvadeni = GUISchovejKdyz.AutoProvadeni.Awake; s.testujPocetNacteni = true; s.pocetNacteni = 2; });
			var tip = new GUISchovejKdyz.ZobrazGameObject { guiPrvek = Ui("Tip", false), provedJednou = true, zapauzuj = true };
			Add<GUISchovejKdyz>(Go("Tip spoustec"), s => { s.autoProvadeni = GUISchovejKdyz.AutoProvadeni.Start; s.nemamGamepad = true; s.zobrazGameObject = new[] { tip }; });
			Add<GUISchovejKdyz>(Ui("Mobil"), s => { s.autoProvadeni = GUISchovejKdyz.AutoProvadeni.Start; s.jeToMobil = true; });
			Add<GUISchovejKdyz>(Ui("Android"), s => { s.autoProvadeni = GUISchovejKdyz.AutoProvadeni.Start; s.jeToAndroid = true; });
		});
		// On this load there is no gamepad and hodnoceno is unset, so OR (either condition) hides
		// and AND (both) stays. The Tip shows and pauses, and Pocet still shows. Mobil and Android
		// both hide here, while on IPhonePlayer only Mobil does.
		Assert.Equal("AND,Pocet,Tip", Active("OR", "AND", "Pocet", "Tip", "Mobil", "Android"));
		Assert.Equal(0, Time.timeScale);
		// Time stays stopped for half a second, until a tap closes the Tip.
		Host.Seconds(0.5f);
		Assert.Equal(0, Time.timeScale);
		Tap();
		Assert.Equal(1, Time.timeScale);

		PlayerPrefs.SetInt("hodnoceno", 1);
		// With hodnoceno 1 and still no gamepad, both OR and AND hide. Pocet hides on this next
		// load, and the Tip does not return because provedJednou is set, so time is not paused.
		Reload();
		Assert.Equal("", Active("OR", "AND", "Pocet", "Tip"));
		Assert.Equal(1, Time.timeScale);
		Input.joystickNames = new[] { "Gamepad" };
		Application.platform = RuntimePlatform.IPhonePlayer;
		// With a gamepad and hodnoceno still 1, OR hides on the saved value, while AND shows
		// because its gamepad condition fails.
		Reload();
		Assert.Equal("AND,Android", Active("OR", "AND", "Mobil", "Android"));
		TestHost.NoErrors();
	}

	// GUIZobrazSchovej ORs its groups of ANDed (optionally negated) conditions, acts on the met
	// or the unmet lists, and only from the set scene load on.
	[Fact]
	public void GuiZobrazSchovejActsOnItsConditionGroupsFromTheSetLoad()
	{
		TestHost.Start();
		Button b = null;
		Scene(() =>
		{
			GameObject ovladac = Ui("Ovladac");
			b = Add<Button>(Ui("Tlacitko"));
			Add<ZS>(Go("Podle ovladace"), z =>
			{
				z.autoProvadeni = ZS.AutoProvadeni.Start;
				z.podminky = new[] { All(Is(ZS.Podminky.Ovladac)), All(Is(ZS.Podminky.TV), Is(ZS.Podminky.VR, true)) };
				// When a group is met, Ovladac shows and the button is made non-interactable; when
				// none is, Ovladac hides and Dotyk shows.
				z.zobraz.Add(ovladac); z.deinteraktivuj.Add(b); z.schovejNesplneno.Add(ovladac); z.zobrazNesplneno.Add(Ui("Dotyk", false));
			});
			Add<ZS>(Go("Od druheho"), z => { z.autoProvadeni = ZS.AutoProvadeni.Start; z.testujNacteni = true; z.pocetNacteni = 2; z.zobraz.Add(Ui("Pozde", false)); });
		});
		// On the touch setup neither group holds, so only the unmet lists act.
		Assert.Equal("Dotyk", Active("Ovladac", "Dotyk", "Pozde"));
		Assert.True(b.interactable);
		PlatformyManager._TV = true; // what Init finds on a TV
		// On a TV without VR the second group holds, and Pozde shows too because this is the load
		// count that "Od druheho" waits for.
		Reload();
		Assert.Equal("Ovladac,Pozde", Active("Ovladac", "Pozde"));
		Assert.False(b.interactable);
		VR_System._normalniVR = VR_System.VR.Cardboard;
		// Cardboard breaks the negated VR condition and there is no gamepad, so Ovladac hides
		// again.
		Reload();
		Assert.False(On("Ovladac"));
		Input.joystickNames = new[] { "Gamepad" };
		// A gamepad meets the first group whatever the VR state.
		Reload();
		Assert.True(On("Ovladac"));
		TestHost.NoErrors();
	}

	// GUIZobrazJednou shows only on the first launch: it pauses and hides helper objects until
	// a press, or hides by itself after its time; the next launch hides it at once.
	[Fact]
	public void GuiZobrazJednouShowsOnlyOnTheFirstLaunch()
	{
		string data = TestHost.Start();
		// build is kept in a variable so the same scene can be rebuilt after the restart.
		Action build = () =>
		{
			// Pozadi is hidden while Napoveda shows and comes back once Napoveda closes.
			var pozadi = new GUIZobrazJednou.PomocneObjekty { priZobrazeni = GUIZobrazJednou.PomocneObjekty.Zobrazeni.Schovej, objekty = { Ui("Pozadi") } };
			Add<GUIZobrazJednou>(Ui("Napoveda"), z => { z.zapauzuj = true; z.pomocneObjekty = new[] { pozadi }; });
			Add<GUIZobrazJednou>(Ui("Tip"), z => { z.automatickySchovej = true; z.casSchovani = 1; });
		};
		Scene(build);
		Assert.Equal("Napoveda,Tip", Active("Napoveda", "Tip", "Pozadi"));
		Assert.Equal(0, Time.timeScale);
		// Tip hides itself after casSchovani even while time is stopped; Napoveda has no automatic
		// hide and waits for the tap.
		Host.Seconds(1.1f);
		Assert.Equal("Napoveda", Active("Napoveda", "Tip"));
		Tap();
		Assert.Equal("Pozadi", Active("Napoveda", "Pozadi"));
		Assert.Equal(1, Time.timeScale);

		TestHost.Restart(data);
		Scene(build);
		// On the later launch both hide at once, Pozadi stays shown and time is not stopped.
		Assert.Equal("Pozadi", Active("Napoveda", "Tip", "Pozadi"));
		Assert.Equal(1, Time.timeScale);
	}

	// GUITransform and GUIPozicePlatforma move, size or rotate a control only on their platform
	// (GUITransform always when it names none).
	[Fact]
	public void GuiTransformAndPozicePlatformaMoveControlsOnTheirPlatform()
	{
		TestHost.Start();
		Scene(() =>
		{
			Add<GUITransform>(Ui("Vzdy"), t => { t.autoProvadeni = GUITransform.AutoProvadeni.Start; t.pozice = new Vector2(10, 20); t.sirka = 300; });
			Add<GUITransform>(Ui("TV"), t => { t.autoProvadeni = GUITransform.AutoProvadeni.Start; t.TV = true; t.typAnchoru = GUITransform.TypAnchoru.Stretched; t.pozice = new Vector2(20, 10); });
			Add<GUITransform>(Ui("Gamepad"), t => { t.autoProvadeni = GUITransform.AutoProvadeni.OnEnable; t.ovladac = true; t.typAnchoru = GUITransform.TypAnchoru.AbsoluteWithOffset; t.pozice = new Vector2(5, 0); });
			Add<GUIPozicePlatforma>(Ui("TV offset"), t => { t.platforma = GUIPozicePlatforma.Platforma.TV; t.typAnchoru = GUIPozicePlatforma.TypAnchoru.AbsoluteWithOffset; t.pozice = new Vector2(0, 3); });
			Add<GUIPozicePlatforma>(Ui("VR"), t => { t.autoProvadeni = GUIPozicePlatforma.AutoProvadeni.Start; t.platforma = GUIPozicePlatforma.Platforma.VR; t.pozice = new Vector2(0, -50); t.poziceZ = 7; t.nastavRotaci = true; t.rotace = new Vector3(0, 30, 0); });
		});
		// Only Vzdy, which names no platform, changes on this load; TV keeps the default 100 by
		// 100 size, and Gamepad and VR stay at zero.
		Assert.Equal(new Vector2(10, 20), Rt("Vzdy").anchoredPosition);
		Assert.Equal(300, Rt("Vzdy").sizeDelta.x);
		Assert.Equal(new Vector2(100, 100), Rt("TV").sizeDelta);
		Assert.Equal(Vector2.zero, Rt("Gamepad").anchoredPosition);
		Assert.Equal(Vector3.zero, Rt("VR").anchoredPosition3D);

		// TV, gamepad and Cardboard are set before the Reload, so every platform condition now
		// holds.
		PlatformyManager._TV = KonfigurujJoystickyNastaveni.gamepad = true; // what Init finds on a TV
		VR_System._normalniVR = VR_System.VR.Cardboard;
		Reload();
		// With stretched anchors, pozice (20, 10) becomes sizeDelta (-40, -20): each offset is
		// taken from both sides.
		Assert.Equal(new Vector2(-40, -20), Rt("TV").sizeDelta);
		// Both objects are turned off and on, so components that act on enable run again with the
		// new globals.
		foreach (string n in new[] { "Gamepad", "TV offset" }) { GameObject g = Host.FindActive(n); g.SetActive(false); g.SetActive(true); }
		Assert.Equal(new Vector2(5, 0), Rt("Gamepad").anchoredPosition);
		Assert.Equal(new Vector2(0, 3), Rt("TV offset").anchoredPosition);
		// The VR control takes its z from poziceZ and turns to 30 degrees about y.
		Assert.Equal(new Vector3(0, -50, 7), Rt("VR").anchoredPosition3D);
		Assert.Equal(30, Rt("VR").eulerAngles.y, 3);
		TestHost.NoErrors();
	}

	// The animating, following, counting and copying components move and write what their
	// fields say, frame by frame.
	[Fact]
	public void SmallComponentsAnimateFollowCountAndCopy()
	{
		TestHost.Start();
		Transform vudce = null;
		Text zdroj = null, cil = null;
		Scene(() =>
		{
			Add<GUIAnimace>(Ui("Sipka"), a => { a.rozsahAnimace = 10; a.vratTranslate = true; });
			Add<GUIAnimaceTransform>(Ui("Rekord"), a => { a.typAnimace = GUIAnimaceTransform.TypAnimace.Scale; a.rychlostAnimace = 2; a.rozsahAnimace = 0.5f; a.offsetAnimace = 1; });
			Add<AnimaceTransform>(Go("Mrak"), a => { a.typPosunu = AnimaceTransform.TypPosunu.PingPong; a.rychlostPosunu = 0.5f; a.poziceB = new Vector3(10, 0, 0); a.prubehPozice = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1)); a.rychlostOtaceni = 90; a.rotY = true; });
			vudce = Go("Vudce").transform;
			vudce.tag = "Player";
			vudce.position = new Vector3(1, 2, 3);
			vudce.rotation = Quaternion.Euler(0, 45, 0);
			Add<KopirujTransform>(Go("Stin"), k => { k.aktivni = true; k.najdiRidiciObjekt = true; });
			Add<KopirujTransformaci>(Go("Kamera VR"), k => { k.aktivni = k.lerp = true; k.lerpRychlost = 30; k.ridiciObjekt = vudce; });
			Btn(null, "Start", "GO", Add<GUIOdpocet>(Go("Odpocet"), o => o.text = Label(null, "Cislo", "")), "Proved", 3f);
			zdroj = Label(null, "Zdroj", "A");
			cil = Label(null, "Cil", "");
			Add<GUIKopirujText>(Go("Kopie"), k => { k.aktualizaceTextu = GUIKopirujText.AktualizaceTextu.Update; k.zdrojovyText = zdroj; k.cilovyText = cil; });
		});
		Host.Seconds(1);
		// The expected x is sin(t*6)*10, with 10 being the range set here and 6 a rate not set by
		// the test.
		Assert.Equal(Mathf.Sin(Time.time * 6) * 10, Rt("Sipka").anchoredPosition.x, 3);
		// Scale is 1 + sin(t*2+1)*0.5 from the speed, offset and range set above; at t = 1 that is
		// about 1.071.
		Assert.Equal(1 + Mathf.Sin(Time.time * 2 + 1) * 0.5f, Rt("Rekord").localScale.x, 3);
		Host.FindActive("Sipka").GetComponent<GUIAnimace>().animuj = false;
		Transform mrak = Host.FindActive("Mrak").transform;
		// Moving at 0.5 per second along a linear curve, Mrak is about halfway to x 10 after one
		// second and has turned about 90 degrees at 90 per second.
		Assert.InRange(mrak.position.x, 5, 5.2f);
		Assert.InRange(mrak.eulerAngles.y, 90, 92);
		Host.Seconds(1);
		// With animuj off and vratTranslate set, Sipka returns to x 0, while Mrak reaches x 10 by
		// two seconds.
		Assert.Equal(0, Rt("Sipka").anchoredPosition.x);
		Assert.Equal(10, mrak.position.x, 0);
		Transform stin = Host.FindActive("Stin").transform;
		// Stin found the object tagged Player and copies its position and rotation each frame,
		// following the move to x 11 within one frame.
		Assert.Equal(new Vector3(1, 2, 3), stin.position);
		Assert.Equal(45, stin.eulerAngles.y, 3);
		vudce.position = new Vector3(11, 2, 3);
		Host.Frame();
		Assert.Equal(11, stin.position.x, 3);
		// Kamera VR lerps at rate 30, and the test expects it about halfway, near x 6, one frame
		// after the leader jumps from 1 to 11.
		Assert.Equal(6, Host.FindActive("Kamera VR").transform.position.x, 2);

		Assert.Equal("A", cil.text);
		GameObject kopie = Host.FindActive("Kopie");
		kopie.SetActive(false);
		kopie.SetActive(true);
		zdroj.text = "B";
		Host.Frame();
		// Kopie is cycled off and on, and then in Update mode it copies the source text every
		// frame.
		Assert.Equal("B", cil.text);
		// With time stopped the countdown still reads "2" after 1.1 s and is gone after 3 s, so it
		// counts in real time.
		Time.timeScale = 0;
		Host.Click("Start");
		Host.Seconds(1.1f);
		Assert.Equal("2", Host.FindActive("Cislo").GetComponent<Text>().text);
		Host.Seconds(2);
		Assert.False(On("Cislo"));
		TestHost.NoErrors();
	}

	// Highlights (in real or game time), objects set by name, tag, touch or mirroring, random
	// sounds and colours, the cube map capture and the port's textures do what their fields say.
	[Fact]
	public void SmallComponentsSelectSetPlayAndColour()
	{
		TestHost.Start();
		GameObject zpet = null, dalsi = null, stin = null, panel = null;
		AudioSource zvuk = null, nahodny = null, zpozdeny = null;
		Renderer auto = null, blok = null;
		MeshRenderer port = null;
		RawImage obrazek = null;
		// The materials have no shader; they only carry the colours and textures that are checked.
		Material sdileny = new Material((Shader)null), barevny = new Material((Shader)null), cihly = new Material((Shader)null);
		Camera kamera = null;
		Cubemap cubemap = new Cubemap();
		Texture[] textury = { new Texture2D(2, 2), new Texture2D(2, 2) };
		Scene(() =>
		{
			zpet = Ui("Zpet", false);
			Add<GUIHighlight>(zpet, h => { h.highlightSoucasnemuObjektu = true; h.cekani = 1; });
			dalsi = Ui("Dalsi", false);
			Add<GUIJoystickHighlight>(dalsi, h => { h.highlightSoucasnemuObjektu = true; h.cekani = 1; });
			Ui("Lampa");
			Add<NastavGameobject>(Go("Vypinac"), n => { n.autoProvadeni = NastavGameobject.AutoProvadeni.Dotykem; n.nastaveni = NastavGameobject.Nastav.Prepni; n.nastavPodleJmena.Add("Lampa"); n.casProvedeni = 0.5f; });
			Ui("Svetlo");
			Add<NastavGameobject>(Go("Spinac"), n => { n.autoProvadeni = NastavGameobject.AutoProvadeni.OnEnable; n.nastaveni = NastavGameobject.Nastav.Prepni; n.nastavPodleJmena.Add("Svetlo"); });
			GameObject zarovka = Ui("Zarovka");
			Add<NastavGameobject>(Go("Zhasnuti"), n => { n.autoProvadeni = NastavGameobject.AutoProvadeni.OnDisable; n.nastaveni = NastavGameobject.Nastav.Deaktivuj; n.nastavGameObject.Add(zarovka); n.casProvedeni = 0.5f; });
			Go("Vrak").tag = "Enemy";
			Add<NastavGameobject>(Go("Uklid"), n => { n.autoProvadeni = NastavGameobject.AutoProvadeni.Start; n.nastaveni = NastavGameobject.Nastav.Destroy; n.nastavPodleTagu.Add("Enemy"); });
			stin = Go("Stin panelu");
			panel = Go("Panel");
			Add<SynchronizujGameobject>(panel, z => { z.opacneChovani = true; z.objekt = new[] { stin }; });
			zvuk = Add<AudioSource>(Go("Zvuk"));
			Add<Zvuk>(zvuk.gameObject, z => { z.autoProvadeni = Zvuk.AutoProvadeni.Start; z.zvuk = new[] { Clip("Klik", 0.2f) }; z.audioSource = zvuk; });
			zpozdeny = Add<AudioSource>(Go("Zpozdeny"));
			Add<Zvuk>(zpozdeny.gameObject, z => { z.autoProvadeni = Zvuk.AutoProvadeni.Start; z.typZvuku = Zvuk.TypZvuku.Normalni; z.zpozdeniNormalni = 1; z.zvuk = new[] { Clip("Gong", 2) }; z.audioSource = zpozdeny; });
			nahodny = Add<AudioSource>(Go("Nahodny"));
			Add<PrehrejNahodnyZvuk>(nahodny.gameObject, z => { z.autoProvadeni = PrehrejNahodnyZvuk.AutoProvadeni.Awake; z.zvuk = new[] { Clip("Vitr", 2) }; z.audioSource = nahodny; });
			auto = Add<MeshRenderer>(Go("Auto"), r => r.sharedMaterial = sdileny);
			Add<NahodnaBarva>(auto.gameObject, n => n.materialBarva = new[]
			{
				new NahodnaBarva.MaterialBarva { meshRenderer = new[] { auto }, barva = new[] { Color.red } },
				new NahodnaBarva.MaterialBarva { zmenMaterial = true, material = new[] { barevny }, barva = new[] { Color.green }, zmenMeshRenderer = false },
			});
			blok = Add<MeshRenderer>(Go("Budova"));
			Add<BlokNahodneBarvy>(blok.gameObject, b => { b.material = new[] { cihly }; b.render = blok; });
			Add<BlokNastaveniBarvy>(Add<MeshRenderer>(Go("Budova 2")).gameObject, b => { b.material = new[] { cihly }; b.render = b.GetComponent<Renderer>(); });
			kamera = Add<Camera>(Go("Cubemap kamera"));
			Add<CubeMapCamera>(kamera.gameObject, c => c.cubemap = cubemap);
			Add<PortZasobnik>(Go("Port zasobnik"), z => z.texture = textury);
			port = Add<MeshRenderer>(Go("Port model"), r => r.sharedMaterial = sdileny);
			obrazek = Add<RawImage>(Ui("Port obrazek", false));
			Btn(null, "Port tlacitko", "PORT", Add<PortManager>(Go("Port"), p => { p.textureIndex = 1; p.meshRenderer.Add(port); p.rawImage.Add(obrazek); p.schovej.Add(panel); }), "Proved");
		});
		Assert.False(stin.activeSelf);
		Assert.Null(GameObject.FindWithTag("Enemy"));
		Assert.Equal(new[] { "Klik" }, zvuk.played);
		Assert.True(nahodny.isPlaying);
		// The first entry gives auto its own red instance material and leaves the shared one
		// white; the second sets barevny's own colour to green.
		Assert.Equal(Color.red, auto.material.color);
		Assert.Equal(Color.white, sdileny.color);
		Assert.Equal(Color.green, barevny.color);
		Assert.Same(cihly, blok.sharedMaterial);
		Assert.Same(cihly, Host.FindActive("Budova 2").GetComponent<Renderer>().sharedMaterial);

		// Both highlights wait 1 s. With time stopped only Zpet gets selected, so GUIHighlight
		// counts real time; Dalsi is selected only after time resumes, so GUIJoystickHighlight
		// counts game time.
		Time.timeScale = 0;
		zpet.SetActive(true);
		dalsi.SetActive(true);
		Host.Seconds(1.1f);
		Assert.Equal("Zpet", Selected);
		Time.timeScale = 1;
		Host.Seconds(1.1f);
		Assert.Equal("Dalsi", Selected);
		// The Gong, delayed by 1 s, is playing and has advanced by now.
		Assert.True(zpozdeny.isPlaying && zpozdeny.time > 0);

		Tap();
		// The tap toggles Lampa only after casProvedeni, so it is still on at once and off half a
		// second later.
		Assert.True(On("Lampa"));
		Host.Seconds(0.5f);
		Assert.False(On("Lampa"));
		GameObject spinac = Host.FindActive("Spinac");
		// Svetlo is toggled on each enable: once when the scene builds Spinac and twice in the
		// loop, so it ends off.
		for (int i = 0; i < 2; i++) { spinac.SetActive(false); spinac.SetActive(true); }
		Assert.False(On("Svetlo"));
		Host.FindActive("Zhasnuti").SetActive(false);
		// Disabling Zhasnuti hides Zarovka after 0.5 s.
		Host.Seconds(0.6f);
		Assert.False(On("Zarovka"));
		Key(KeyCode.R);
		// The R key makes the cube map camera render into its cubemap once.
		Assert.Equal(new[] { cubemap }, kamera.renderedCubemaps);
		// With textureIndex 1, the port button puts textury[1] on the model's material and the
		// RawImage, shows the image and hides Panel, so the mirrored Stin panelu turns on.
		Host.Click("Port tlacitko");
		Assert.True(obrazek.gameObject.activeSelf);
		Assert.Same(textury[1], obrazek.texture);
		Assert.Same(textury[1], port.material.mainTexture);
		Assert.False(panel.activeSelf);
		Assert.True(stin.activeSelf);
		TestHost.NoErrors();
	}

	// DontDestroy, VR_DontDestroy (reset after each load), KurzorManager and MelmeRaNastaveni
	// (its canvases off in the scenes without GUI) live across scene loads.
	[Fact]
	public void PersistentComponentsLiveAcrossSceneLoads()
	{
		TestHost.Start();
		// The cursor manager is switched off before the loads; it stays off afterwards.
		KurzorManager.instance.Aktivace = false;
		Host.RegisterScene("Bez GUI", () => { });
		Host.RegisterScene("S GUI", () => { });
		Canvas canvas = null;
		Scene(() =>
		{
			Add<DontDestroy>(Go("Trvaly"));
			// The rig starts at (5, 5, 5) and is moved back to resetPozice after a scene load.
			Add<VR_DontDestroy>(Go("VR rig"), v => v.resetPozice = new Vector3(0, 1, 0)).transform.position = new Vector3(5, 5, 5);
			GameObject sdk = Go("MelmeRa SDK");
			Add<MelmeRaNastaveni>(sdk, m => m.scenyBezGUI = new[] { "Bez GUI" });
			canvas = Add<Canvas>(Go("SDK canvas", sdk.transform));
			Go("Docasny");
		});
		// ProvedZmenaPohledu sets a flag that outlasts the next frame, while MenuZobrazeno is true
		// only until that frame.
		MelmeRaNastaveni.instance.ProvedZmenaPohledu();
		MelmeRaNastaveni.instance.ProvedMenuZobrazeno();
		Assert.True(MelmeRaNastaveni.MenuZobrazeno);
		Host.Frame();
		Assert.True(MelmeRaNastaveni.zmenaPohledu);
		Assert.False(MelmeRaNastaveni.MenuZobrazeno);
		SceneManager.LoadScene("Bez GUI");
		Host.Frames(2);
		// Docasny is gone after the load, while Trvaly and VR rig survive it.
		Assert.Equal("Trvaly,VR rig", Active("Docasny", "Trvaly", "VR rig"));
		Assert.Equal(new Vector3(0, 1, 0), Host.FindActive("VR rig").transform.position);
		// The SDK object was given no VR_DontDestroy in the scene, yet has one after the load.
		Assert.NotNull(Host.FindActive("MelmeRa SDK").GetComponent<VR_DontDestroy>());
		// The SDK canvas is off in "Bez GUI", the scene listed in scenyBezGUI, and on again in "S
		// GUI".
		Assert.False(canvas.enabled);
		Assert.False(KurzorManager.instance.Aktivace);
		SceneManager.LoadScene("S GUI");
		Host.Frames(2);
		Assert.True(canvas.enabled);
		// Deaktivuj hides the rig after one frame.
		Host.FindActive("VR rig").GetComponent<VR_DontDestroy>().Deaktivuj();
		Host.Frame();
		Assert.False(On("VR rig"));
		TestHost.NoErrors();
	}
}
