// The host's scenes, built in code as the Unity editor would hold them: Init (the persistent
// systems) and Menu (the Engine with its garage, the camera, the UI panels and what a run needs).
// Public so that the tests run the same joined program.
using System;
using System.Collections.Generic;
using AirpushSDK;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Example
{
	// The Menu scene's main parts, handed to the builder of each area (one file per area) to extend.
	public class MenuParts
	{
		public Canvas canvas;
		public PanelManager panelManager;
		/// <summary>
		/// systemy is the "Menu systemy" object that holds the scene systems such as HudbaSpoustec.
		/// mainCam is the child camera that carries KvalitaManager.
		/// </summary>
		public GameObject hlavni, garaz, nastaveni, ingame, pauza, systemy, mainCam;
		public VR_Nastaveni vrNastaveni;
	}

	public static partial class GameScenes
	{
		// The garage, in carousel order; the madness machine is last.
		public static readonly string[] Aircraft = { "Letadlo", "Quadroptera", "Rogalo", "Helikoptera", "Balon", "Vzducholod", "Stihacka", "Raketa", "Drak", "Ufo", "Ptak", "Madness" };
		// Aircraft that start locked (unlocked for good by a rewarded ad).
		public static readonly string[] Locked = { "Raketa", "Ufo" };
		/// <summary>
		/// Register adds each id to the store catalogue, and BuildInit passes this same array to
		/// InAppy_moje as its non-consumables. The ad-removal button's IDIndex 0 therefore points
		/// at the first id.
		/// </summary>
		public static readonly string[] Products = { "odstraneni_reklam" };

		/// <summary>
		/// Has to run before any scene loads. It fills the store catalogue, switches web portal
		/// builds to the WebGL player and registers the three scene builders by name.
		/// </summary>
		public static void Register()
		{
			// Every id gets the same title and price, 0.99 USD.
			foreach (string id in Products) UnityPurchasing.Catalogue[id] = new StoreItem { Title = "Remove ads", Price = 0.99m, CurrencyCode = "USD" };
			// A web portal build runs in the web player.
			if (platforma != PlatformyManager.Platforma.Vypnuto) Application.platform = RuntimePlatform.WebGLPlayer;
			// Other code loads scenes by these names: NactiScenuInit loads "Menu" and
			// VirtualSky_moje is given "VRAds". Renaming a scene here would break those loads.
			Host.RegisterScene("Init", BuildInit);
			Host.RegisterScene("Menu", BuildMenu);
			Host.RegisterScene("VRAds", BuildVRAds);
		}

		// ---- helpers: what the editor does ----
		public static GameObject Go(string name, Transform parent = null, bool ui = false)
		{
			// A UI object gets its RectTransform when it is created, before any UI component is
			// added to it.
			GameObject g = ui ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
			// worldPositionStays false keeps the child's local values, so a new UI element sits
			// relative to its parent rather than at the world origin.
			if (parent != null) g.transform.SetParent(parent, false);
			return g;
		}
		public static T Add<T>(GameObject g, Action<T> set = null) where T : Component
		{
			// Reuses a component the object already has, so two Add calls for the same type give
			// one component and the set action runs on it again.
			T c = g.GetComponent<T>() ?? g.AddComponent<T>();
			set?.Invoke(c);
			return c;
		}
		/// <summary>
		/// A mono clip at 44100 samples per second, with its length in samples truncated to an int.
		/// For example, 0.2 seconds gives 8820 samples and 1.5 seconds gives 66150.
		/// </summary>
		public static AudioClip Clip(string name, float seconds) { return AudioClip.Create(name, (int)(44100 * seconds), 1, 44100, false); }
		public static Text Label(Transform parent, string name, string text)
		{
			// Each label is its own UI child named by the caller, with a Text holding the given
			// string.
			return Add<Text>(Go(name, parent, true), t => t.text = text);
		}
		// A button wired as the inspector wires it: a persistent call that a clone keeps.
		public static Button Btn(Transform parent, string name, string label, Object target, string method, object arg = null)
		{
			GameObject g = Go(name, parent, true);
			Image img = Add<Image>(g);
			// The button's own Image is its target graphic, so the button has something to tint.
			Button b = Add<Button>(g, x => x.targetGraphic = img);
			// With a null target no listener is added. The caller wires the click later, as
			// happens for "Other games" and the pause menu's MENU button.
			if (target != null)
			{
				// A null arg means the zero-argument overload, so this helper cannot pass null as
				// an argument.
				if (arg == null) b.onClick.AddPersistentListener(target, method);
				else b.onClick.AddPersistentListener(target, method, arg);
			}
			// A null label leaves the button with no Text child.
			if (label != null) Label(g.transform, "Text", label);
			return b;
		}
		// A button whose click is its own script's Proved, as a scene wires the game's button scripts.
		public static T HookBtn<T>(Transform parent, string name, string label, Action<T> set = null) where T : Component
		{
			// Btn gets no target here, so the only click listener is the component's Proved, added
			// below. T must therefore have a Proved method.
			Button b = Btn(parent, name, label, null, null);
			T c = Add(b.gameObject, set);
			b.onClick.AddPersistentListener(c, "Proved");
			return c;
		}
		public static Canvas UiCanvas(string name)
		{
			GameObject g = Go(name, null, true);
			Canvas c = Add<Canvas>(g);
			// Every canvas built here scales with the screen against a 1920 by 1080 reference and
			// has no parent.
			Add<CanvasScaler>(g, s => { s.uiScaleMode = CanvasScaler.ScaleMode.ScaleWithScreenSize; s.referenceResolution = new Vector2(1920, 1080); });
			Add<GraphicRaycaster>(g);
			return c;
		}
		/// <summary>
		/// Places a child at a world offset from its parent and gives it the parent's rotation, so
		/// its local rotation is identity.
		/// </summary>
		static Transform Marker(string name, Transform parent, Vector3 worldOffset)
		{
			Transform t = Go(name).transform;
			t.position = parent.position + worldOffset;
			t.rotation = parent.rotation;
			// worldPositionStays true keeps the world offset. The local position is therefore that
			// offset turned back by the parent's rotation. For the Blok, which is rotated by
			// Euler(-90, 0, 0), an offset of (-14, -14, -10) becomes the local position (-14, 10,
			// -14).
			t.SetParent(parent, true);
			return t;
		}

		// ---- Init ----
		public static void BuildInit()
		{
			// Three dialog prefabs. Only the second gets an OK button.
			Transform dialog = DialogPrefab("Dialog Okno", false);
			Transform dialogOK = DialogPrefab("Dialog OK Okno", true);
			Transform dialogVR = DialogPrefab("Dialog Okno VR", false);
			Transform oznameni = Host.Prefab("Achievement Oznameni", g =>
			{
				g.AddComponent<RectTransform>();
				// The notice starts at scale zero, and its GUIAnimaceTransform animates scale from
				// an offset of 1 with a range of 0.1 at speed 4.
				g.transform.localScale = Vector3.zero;
				Label(g.transform, "Text", "");
				Add<GUIAnimaceTransform>(g, a => { a.typAnimace = GUIAnimaceTransform.TypAnimace.Scale; a.offsetHodnoty = 1; a.rozsahAnimace = 0.1f; a.rychlostAnimace = 4; });
			}).transform;

			GameObject initKamera = Go("Main Camera");
			initKamera.tag = "MainCamera";
			Add<Camera>(initKamera);
			GameObject es = Go("EventSystem");
			Add<EventSystem>(es);
			StandaloneInputModule modul = Add<StandaloneInputModule>(es);
			// The joystick configurator drives the input module on its own EventSystem.
			KonfigurujJoysticky kj = Add<KonfigurujJoysticky>(es, k => { k.inputModul = modul; k.najdiSelectable = true; });

			GameObject sys = Go("SYSTEM");
			// Init's only scene load goes to "Menu", the name that Register gives BuildMenu.
			NactiScenuInit nsi = Add<NactiScenuInit>(sys, n => { n.akceJednou = NactiScenuInit.AkceJednou.Vypnuto; n.nactenaScena = "Menu"; });
			// platforma comes from the PLATFORMA environment variable, or Vypnuto when it is
			// missing or cannot be parsed.
			Add<PlatformyManager>(sys, p => { p.platforma = platforma; p.konfigurujJoysticky = kj; });
			sys.GetComponent<PlatformyManager>().konfigurujJoystickyNastaveni = sys.GetComponent<KonfigurujJoystickyNastaveni>();
			// VR is forced off here, and VR_System gets the scene loader it works with.
			Add<VR_System>(sys, v => { v.autoOrientace = true; v.vynucenaVR = VR_System.VR.Vypnuto; v.nactiScenuInit = nsi; });
			// InitVR reads the VR_System with GetComponent, so it must be called after the Add
			// above.
			InitVR(sys.GetComponent<VR_System>());
			Add<KvalitaSystem>(sys, k =>
			{
				k.unityQualitySettings = true;
				// The default rows below use levels 0 to 2, matching the three levels that
				// MenuSettings gives KvalitaManager.
				k.pocetStupnuGrafiky = 2;
				k.defaultniGrafika = new[]
				{
					new KvalitaSystem.DefaultniGrafika { pozadavkyCPU = KvalitaSystem.PozadavkyCpu.MHZ_1000, pozadavkyRAM = KvalitaSystem.PozadavkyRam.MB_1000, mobilniGrafika = 0, desktopGrafika = 1 },
					new KvalitaSystem.DefaultniGrafika { pozadavkyCPU = KvalitaSystem.PozadavkyCpu.MHZ_1400, pozadavkyRAM = KvalitaSystem.PozadavkyRam.MB_1500, mobilniGrafika = 1, desktopGrafika = 2 },
					new KvalitaSystem.DefaultniGrafika { pozadavkyCPU = KvalitaSystem.PozadavkyCpu.MHZ_2000, pozadavkyRAM = KvalitaSystem.PozadavkyRam.MB_2000, mobilniGrafika = 2, desktopGrafika = 2 },
				};
			});
			Add<EveryplayManager>(sys);
			// InAppy_moje keeps its store controller in a static field and only initialises when
			// that field is null, so the store starts once per game.
			Add<InAppy_moje>(sys, i => i.IDNonConsumable = Products);

			GameObject hudba = Go("Hudba");
			// playOnAwake is off so that HudbaManager decides when music plays.
			AudioSource hudbaZdroj = Add<AudioSource>(hudba, a => a.playOnAwake = false);
			Add<HudbaManager>(hudba, h =>
			{
				h.audioSource = hudbaZdroj;
				h.defaultniHlasitost = 1;
				// The collections are looked up by name. Menu's HudbaSpoustec asks for "Menu", so
				// that name must stay.
				h.kolekceSkladeb = new[]
				{
					new HudbaManager.KolekceSkladeb { nazev = "Menu", seznamSkladeb = new[] { Clip("Menu song", 90) } },
					new HudbaManager.KolekceSkladeb { nazev = "Pisnicka", seznamSkladeb = new[] { Clip("Song 1", 60), Clip("Song 2", 75) } },
					new HudbaManager.KolekceSkladeb { nazev = "Madness", seznamSkladeb = new[] { Clip("Madness song", 120) } },
				};
			});

			Canvas trvaly = UiCanvas("Canvas DontDestroy");
			// A sorting order of 10 draws this persistent canvas above canvases with a lower
			// order, such as the scene canvases that keep the default of 0.
			trvaly.sortingOrder = 10;
			Add<DialogManager>(trvaly.gameObject, d => { d.dialogOkno = dialog; d.dialogOKOkno = dialogOK; d.dialogOknoVR = dialogVR; });

			GameObject ach = Go("Achievementy");
			AudioSource achZdroj = Add<AudioSource>(ach, a => a.playOnAwake = false);
			GameObject idnet = Go("IdNet");
			IdNet_System idnetSystem = Add<IdNet_System>(idnet);
			Add<AchievementyManager>(ach, a =>
			{
				a.achievement = Achievements();
				a.zvukObecnyAchievmentu = Clip("Achievement", 1);
				a.audioSource = achZdroj;
				// Achievement notices are created from the oznameni prefab under the persistent
				// canvas, so they stay on screen across scene loads.
				a.canvasAchievementu = trvaly.transform;
				a.instancovaneGUI = oznameni;
				a.idnetSystem = idnetSystem;
				// The only scene listed for automatic sending is "Menu".
				a.autoPoslaniScena = new[] { "Menu" };
			});

			// These table keys, "nejlepsiSkore" and "nejlepsiSkoreMadness", are the same keys
			// BuildMenu gives to the Engine's and the madness trigger's NejlepsiSkoreManager, so
			// the two sides read the same stored best scores.
			Add<SkoreManager>(Go("Skore"), s => s.nejlepsiSkore = new[]
			{
				new SkoreManager.NejlepsiSkore { pocetDesetinnychMist = SkoreManager.NejlepsiSkore.PocetDesetinnychMist.Zadne, popisTabulky = "Highscore", idTabulkyAndroid = VoxelFly.GPGSIds.leaderboard_highscore, idTabulkyIphone = VoxelFly.GPGSIds.leaderboard_highscore, encryptedPlayerPrefsSkore = "nejlepsiSkore" },
				new SkoreManager.NejlepsiSkore { pocetDesetinnychMist = SkoreManager.NejlepsiSkore.PocetDesetinnychMist.Zadne, popisTabulky = "Madness", idTabulkyAndroid = VoxelFly.GPGSIds.leaderboard_madness_highscore, idTabulkyIphone = VoxelFly.GPGSIds.leaderboard_madness_highscore, encryptedPlayerPrefsSkore = "nejlepsiSkoreMadness" },
			});

			GameObject reklama = Go("Reklama");
			Add<ReklamaManager>(reklama, r =>
			{
				// Networks are listed in order, with UnityAds before Chartboost. Chartboost_moje
				// calls ReklamaManager.ZobrazReklamu again when it has no interstitial cached.
				r.reklama = new[] { ReklamaManager.ReklamaTyp.UnityAds, ReklamaManager.ReklamaTyp.Chartboost };
				r.reklamaVR = new[] { ReklamaManager.ReklamaTyp.VirtualSky };
				r.sceny = new[] { "Init", "VRAds" };
				r.kdyZobrazit = new[] { 3, 9 };
			});
			// Only UnityAds is listed for rewards outside VR. Chartboost_moje's rewarded-video
			// handler also calls ProvedReward on this component.
			Add<ReklamaRewardManager>(reklama, r =>
			{
				r.rewardReklama = new[] { ReklamaRewardManager.RewardReklama.UnityAds };
				r.rewardReklamaVR = new[] { ReklamaRewardManager.RewardReklama.VirtualSky };
			});
			// The network wrappers share this object with the managers, and they reach them with
			// FindObjectOfType.
			Add<UnityAds_moje>(reklama);
			Add<Chartboost_moje>(reklama);
			// VRScena must match the "VRAds" scene that Register adds.
			Add<VirtualSky_moje>(reklama, v => v.VRScena = "VRAds");
			Add<AdListenerManager>(reklama);
			Add<CallAdManager>(reklama);

			GameObject analytika = Go("Analytics");
			Add<UnityAnalytics_moje>(analytika, u => u.sceny = new[] { "Init" });
			// Scene-start analytics skip "Init".
			Add<UnityAnalyticsManager>(analytika, u => { u.spusteniSceny = true; u.vylouceneSceny = new[] { "Init" }; });
			Add<Kongregate_System>(Go("Kongregate"));
			Add<KurzorManager>(Go("Kurzor"));
			// Page looks this object up by the exact name "GameArter_api", so it must keep that
			// name.
			Add<DontDestroy>(Add<garter>(Go("GameArter_api")).gameObject);
		}

		public static AchievementyManager.Achievement[] Achievements()
		{
			// Fourteen entries, each pairing an achievement name with its Play Games id.
			var ids = new Dictionary<string, string>
			{
				{ "100 points", VoxelFly.GPGSIds.achievement_100_points }, { "200 points", VoxelFly.GPGSIds.achievement_200_points },
				{ "300 points", VoxelFly.GPGSIds.achievement_300_points }, { "400 points", VoxelFly.GPGSIds.achievement_400_points },
				{ "500 points", VoxelFly.GPGSIds.achievement_500_points }, { "1000 points", VoxelFly.GPGSIds.achievement_1000_points },
				{ "Get the trap", VoxelFly.GPGSIds.achievement_get_the_trap }, { "Collect 5 traps", VoxelFly.GPGSIds.achievement_collect_5_traps },
				{ "No move", VoxelFly.GPGSIds.achievement_no_move }, { "Reach the rain", VoxelFly.GPGSIds.achievement_reach_the_rain },
				{ "Play with 5 planes", VoxelFly.GPGSIds.achievement_play_with_5_planes }, { "Play with all planes", VoxelFly.GPGSIds.achievement_play_with_all_planes },
				{ "Earn 500 with quadcopter", VoxelFly.GPGSIds.achievement_earn_500_with_quadcopter }, { "Earn 1000 with hang-glider", VoxelFly.GPGSIds.achievement_earn_1000_with_hangglider },
			};
			var list = new List<AchievementyManager.Achievement>();
			// The name is also used as the IDNet id, and Android and Apple share the same id.
			foreach (var kv in ids) list.Add(new AchievementyManager.Achievement { nazev = kv.Key, androidId = kv.Value, appleId = kv.Value, idnetId = kv.Key });
			return list.ToArray();
		}

		static Transform DialogPrefab(string name, bool ok)
		{
			return Host.Prefab(name, g =>
			{
				RectTransform rt = g.AddComponent<RectTransform>();
				// Every dialog is 900 by 300, and its DialogOkno gets the prefab's Animator and
				// Text.
				rt.sizeDelta = new Vector2(900, 300);
				Animator anim = Add<Animator>(g);
				DialogOkno d = Add<DialogOkno>(g, x => { x.okDialog = ok; x.animator = anim; });
				d.dialogText = Label(g.transform, "Text", "");
				if (ok)
				{
					// The OK button calls SchovejOkno on the dialog, and the dialog keeps the
					// button and its caption.
					Button b = Btn(g.transform, "OK", "OK", d, "SchovejOkno");
					d.dialogOKButton = b.gameObject;
					d.dialogOKText = b.GetComponentInChildren<Text>();
				}
			}).transform;
		}

		// ---- Menu ----
		public static void BuildMenu()
		{
			// Prefabs of a run.
			Transform ukazatele = Host.Prefab("Ukazatele", g => { Add<Ukazatele>(g); g.transform.localPosition = new Vector3(0, 1.2f, 0); }).transform;
			// Three numbered building prefabs, plus a bottom one and a side one, all given to the
			// Blok prefab.
			Transform[] budovy = new Transform[3];
			for (int i = 0; i < budovy.Length; i++) budovy[i] = Building("Blok budova " + (i + 1));
			Transform budovaSpodni = Building("Blok budova spodni"), budovaBocni = Building("Blok budova bocni");
			Transform blok = BlockPrefab(budovy, budovaSpodni, budovaBocni);
			// Three vehicle prefabs. The side spawners use only the first two.
			Transform[] auta = { Car("Auto 1"), Car("Auto 2"), Car("Kamion 1") };
			// Pickup tags are the prefab names. A trap is worth 0 and a points pickup 100.
			Transform past = Pickup("Past", 0), body = Pickup("Body", 100);

			GameObject es = Go("EventSystem");
			Add<EventSystem>(es);
			StandaloneInputModule modul = Add<StandaloneInputModule>(es);

			GameObject vr = Go("VR");
			// testLandscapeLeft is set on the VR controls, and their warning canvas is wired
			// further down.
			VR_Ovladani vrOvladani = Add<VR_Ovladani>(vr, o => { o.testLandscapeLeft = true; o.rozsahEuler = 20; o.rychlostLerpu = 20; });
			VR_Nastaveni vrNastaveni = Add<VR_Nastaveni>(vr);

			// Camera.
			GameObject kamera = Go("Kamera");
			kamera.transform.position = new Vector3(0, 3.16f, -5.6f);
			// Separate back and rotation offsets for normal view and for VR.
			ChovaniKamery chovani = Add<ChovaniKamery>(kamera, c => { c.offsetZezadu = new Vector3(0, 4.52f, -5.6f); c.offsetRotace = new Vector3(22, 0, 0); c.offsetZezaduVR = new Vector3(0, 1.4f, -5.2f); c.offsetRotaceVR = new Vector3(22, 0, 0); });
			GameObject mainCam = Go("Main Camera", kamera.transform);
			mainCam.tag = "MainCamera";
			Add<Camera>(mainCam, c => c.fieldOfView = 60);
			Animator kameraAnimator = Add<Animator>(mainCam);
			Add<KvalitaManager>(mainCam); // its levels: MenuSettings
			GameObject kameraKolize = Go("Kamera kolize", kamera.transform);
			// A 2 by 2 by 2 trigger box tagged "KameraChovani".
			kameraKolize.tag = "KameraChovani";
			Add<BoxCollider>(kameraKolize, b => { b.isTrigger = true; b.size = new Vector3(2, 2, 2); });

			// UI.
			Canvas canvas = UiCanvas("Canvas");
			Transform ct = canvas.transform;
			// Portrait and landscape both start at FOV 60. MenuSettings later changes the portrait
			// value to 75.
			Add<GUIZmenaOrientace>(canvas.gameObject, o => { o.detekujOrientaci = true; o.landscapeMatch = 1; o.portraitMatch = 0; o.landscapeFOV = 60; o.portraitFOV = 60; });
			AudioSource uiZvuk = Add<AudioSource>(canvas.gameObject, a => a.playOnAwake = false);
			// The 0.2-second highlight clip plays through the canvas's own AudioSource.
			PanelManager panelManager = Add<PanelManager>(canvas.gameObject, p => { p.audioSource = uiZvuk; p.audioHighlight = Clip("Highlight", 0.2f); });
			IngameUI ingameUI = Add<IngameUI>(canvas.gameObject);
			Animator tmaveKraje = Add<Animator>(Go("Tmave kraje", ct, true));
			GameObject gradient = Go("Gradient spodeni", ct, true);
			Animator garazAnimace = Add<Animator>(Go("Garaz animace", ct, true));

			GameObject systemy = Go("Menu systemy");
			GameObject engineGo = Go("Engine");
			// Tagged "Engine".
			engineGo.tag = "Engine";
			Engine engine = Add<Engine>(engineGo);
			GameObject madnessGo = Go("Speed Madness trigger");
			EngineMadness madness = Add<EngineMadness>(madnessGo);

			// Main panel.
			GameObject hlavni = Go("Hlavni Panel", ct, true);
			Text nejlepsi = Label(hlavni.transform, "Nejlepsi skore", "");
			Button play = Btn(hlavni.transform, "Play", "PLAY", engine, "Play");
			GameObject garaz = Go("Garaz", ct, true);
			// Two persistent listeners that run in the order they are added: the panel switch
			// first, then ZobrazUkazatele(true). The garage's BACK button passes false.
			Button garazTlacitko = Btn(hlavni.transform, "Garage tlacitko", "GARAGE", panelManager, "ZobrazPanel", garaz);
			garazTlacitko.onClick.AddPersistentListener(engine, "ZobrazUkazatele", true);
			GameObject nastaveni = Go("Nastaveni", ct, true);
			Btn(hlavni.transform, "Nastaveni tlacitko", "SETTINGS", panelManager, "ZobrazPanel", nastaveni);
			// MenuProgress finds these two buttons by the names "Achievementy tlacitko" and
			// "Zebricek", so renaming either makes its Find return null.
			HookBtn<AchievementyTlacitko>(hlavni.transform, "Achievementy tlacitko", "ACHIEVEMENTS", a => a.nepodporovane = AchievementyTlacitko.Nepodporovane.Schovat);
			HookBtn<SkoreTlacitko>(hlavni.transform, "Zebricek", "LEADERBOARDS", s => { s.tabulka = SkoreTlacitko.Tabulka.SeznamTabulek; s.nepodporovane = SkoreTlacitko.Nepodporovane.Schovat; });

			// Garage panel.
			GameObject vyber = Go("Vyber litatka", garaz.transform, true);
			Add<Image>(vyber);
			GUIDrag drag = Add<GUIDrag>(vyber, d => { d.prahUrceniStrany = 10; d.horizontalniDetekce = true; d.tapDetekce = true; });
			EventTrigger trigger = Add<EventTrigger>(vyber);
			Trigger(trigger, EventTriggerType.PointerDown, drag, "PointerDown");
			Trigger(trigger, EventTriggerType.PointerUp, drag, "PointerUp");
			// PointerUp reaches GUIDrag first and then the Engine's PlayNaZmeneLitatka, in the
			// order the entries are added.
			Trigger(trigger, EventTriggerType.PointerUp, engine, "PlayNaZmeneLitatka");
			Trigger(trigger, EventTriggerType.BeginDrag, drag, "BeginDrag");
			Trigger(trigger, EventTriggerType.Drag, drag, "Drag");
			// The end of a drag goes to the Engine's ZmenaLitatka, not to GUIDrag.
			Trigger(trigger, EventTriggerType.EndDrag, engine, "ZmenaLitatka");
			Button playGaraz = Btn(garaz.transform, "Play garaz", "PLAY", engine, "Play");
			GUIHighlight playHighlight = Add<GUIHighlight>(playGaraz.gameObject);
			Button vlevo = Btn(garaz.transform, "Vlevo", "<", engine, "GamepadPosunPravy");
			// The left arrow key clicks "<" and the right arrow key clicks ">".
			Add<GUIVolejOnClickTlacitka>(vlevo.gameObject, g => { g.volejKlavesou = true; g.klavesaZavolani = KeyCode.LeftArrow; g.tlacitko = vlevo; });
			Button vpravo = Btn(garaz.transform, "Vpravo", ">", engine, "GamepadPosunLevy");
			Add<GUIVolejOnClickTlacitka>(vpravo.gameObject, g => { g.volejKlavesou = true; g.klavesaZavolani = KeyCode.RightArrow; g.tlacitko = vpravo; });
			Button madnessTl = Btn(garaz.transform, "Speed Madness", "SPEED MADNESS", madness, "SpeedMadness");
			Animator madnessAnim = Add<Animator>(madnessTl.gameObject);
			Button zpetGaraz = Btn(garaz.transform, "Zpet garaz", "BACK", panelManager, "ZobrazPanel", hlavni);
			zpetGaraz.onClick.AddPersistentListener(engine, "ZobrazUkazatele", false);

			// Settings panel (built active so that the controls write their first-launch defaults).
			GameObject citlivostGo = Go("Citlivost", nastaveni.transform, true);
			Slider citlivost = Add<Slider>(citlivostGo, s => { s.minValue = 0.2f; s.maxValue = 2; });
			Text citlivostText = Label(citlivostGo.transform, "Citlivost text", "");
			// The slider runs from 0.2 to 2 with a default of 1, stored under "Citlivost". Its
			// text uses a multiplier of 100 and a "%" suffix.
			GUISliderNastaveni sliderNastaveni = Add<GUISliderNastaveni>(citlivostGo, s => { s.slider = citlivost; s.text = citlivostText; s.klic = "Citlivost"; s.defaultniHodnota = 1; s.textNasobic = 100; s.textPostfix = "%"; });
			citlivost.onValueChanged.AddPersistentListener(sliderNastaveni, "Proved");
			GameObject kabinaGo = Go("Kabina", nastaveni.transform, true);
			Toggle kabina = Add<Toggle>(kabinaGo, t => t.isOn = false);
			Label(kabinaGo.transform, "Label", "COCKPIT CAMERA");
			// The cockpit camera setting defaults to off. The Engine keeps this component as
			// guiToggleKabina.
			GUIToggleNastaveni kabinaNastaveni = Add<GUIToggleNastaveni>(kabinaGo, t => { t.toggle = kabina; t.klic = "kameraKabina"; t.defaultniHodnota = false; });
			kabina.onValueChanged.AddPersistentListener(kabinaNastaveni, "Proved");
			GameObject gyroGo = Go("Gyro", nastaveni.transform, true);
			// This toggle is wired further down, once OvladaniGyro exists on the Engine.
			Toggle gyro = Add<Toggle>(gyroGo, t => t.isOn = false);
			Label(gyroGo.transform, "Label", "TILT STEERING");
			// BACK returns to whichever panel was shown before, not to a fixed one.
			Button zpetNastaveni = Btn(nastaveni.transform, "Zpet nastaveni", "BACK", panelManager, "ZobrazMinulyPanel");

			// Tutorial, in-game, pause and game-over panels.
			GameObject tutorial = Go("Tutorial", ct, true);
			GameObject tutMobil = Label(tutorial.transform, "Tutorial mobil", "DRAG TO STEER").gameObject;
			GameObject tutOvladac = Label(tutorial.transform, "Tutorial ovladac", "USE THE STICK TO STEER").gameObject;
			GameObject tutDesktop = Label(tutorial.transform, "Tutorial desktop", "USE THE ARROWS TO STEER").gameObject;
			GameObject tutVR = Label(tutorial.transform, "Tutorial VR", "TURN YOUR HEAD TO STEER").gameObject;
			GameObject tutSyvoNo = Label(tutorial.transform, "Tutorial SyvoNo", "TURN YOUR HEAD TO STEER").gameObject;
			// All five tutorial texts start hidden and are handed to TutorialManager below.
			foreach (GameObject t in new[] { tutMobil, tutOvladac, tutDesktop, tutVR, tutSyvoNo }) t.SetActive(false);
			GameObject ingame = Go("Ingame", ct, true);
			Text vzdalenost = Label(ingame.transform, "Vzdalenost", "0");
			GameObject ikonkaPodklad = Go("Past ikonka podklad", ingame.transform, true);
			RawImage podklad = Add<RawImage>(ikonkaPodklad);
			Image ikonka = Add<Image>(Go("Past ikonka", ikonkaPodklad.transform, true), i => i.type = Image.Type.Filled);
			GameObject lebka = Go("Lebka", ingame.transform, true);
			Add<Image>(lebka);
			// The skull icon starts hidden.
			lebka.SetActive(false);
			GameObject pauza = Go("Pauza", ct, true);
			Button pauzaTl = Btn(ingame.transform, "Pauza tlacitko", "II", panelManager, "ZobrazPanel", pauza);
			Button pokracovat = Btn(pauza.transform, "Pokracovat", "CONTINUE", panelManager, "ZobrazPanel", ingame);
			GameObject konec = Go("Konec hry", ct, true);
			Text skore = Label(konec.transform, "Skore", "");
			Text nejlepsiKonec = Label(konec.transform, "Nejlepsi", "");
			Text novyRekord = Label(konec.transform, "Novy rekord", "NEW RECORD!");
			GUIAnimaceTransform rekordAnimace = Add<GUIAnimaceTransform>(novyRekord.gameObject, a => { a.animuj = false; a.typAnimace = GUIAnimaceTransform.TypAnimace.Scale; a.offsetHodnoty = 1; });
			// The new-record text starts at scale zero, and its animation starts switched off.
			novyRekord.transform.localScale = Vector3.zero;
			Button playAgain = Btn(konec.transform, "Play Again", "PLAY AGAIN", engine, "PlayAgain");
			Add<GUIJoystickHighlight>(playAgain.gameObject, h => h.highlightSoucasnemuObjektu = true);
			// Space clicks Play Again while the game-over panel is active.
			Add<GUIOnClickTlacitko>(konec, g => { g.volejKlavesou = true; g.klavesaZavolani = KeyCode.Space; g.tlacitko = playAgain; });
			Button garage = Btn(konec.transform, "Garage", "GARAGE", engine, "Garage");
			// Table index 0 is the first SkoreManager table, "Highscore".
			HookBtn<SkoreTlacitko>(konec.transform, "Zebricek konec", "LEADERBOARD", s => { s.tabulka = SkoreTlacitko.Tabulka.KonkretniTabulka; s.indexKonkretniTabulky = 0; });
			// Built without a target and wired below to the NactiScenu that reloads the current
			// scene.
			Button menuTl = Btn(pauza.transform, "Menu tlacitko", "MENU", null, null);
			konec.SetActive(false);

			panelManager.prvniPanel = hlavni;
			// The list the area builders read and extend. MenuAds finds the pause panel here, and
			// AddPanel appends panels after these seven.
			panelManager.panely = new[]
			{
				Panel(hlavni, PanelManager.Panely.Pauza.Deaktivace, play.gameObject, null),
				Panel(garaz, PanelManager.Panely.Pauza.Deaktivace, playGaraz.gameObject, zpetGaraz),
				Panel(nastaveni, PanelManager.Panely.Pauza.Vypnuto, citlivostGo, zpetNastaveni),
				Panel(tutorial, PanelManager.Panely.Pauza.Aktivace, null, null),
				Panel(ingame, PanelManager.Panely.Pauza.Deaktivace, null, pauzaTl),
				Panel(pauza, PanelManager.Panely.Pauza.Aktivace, pokracovat.gameObject, pokracovat),
				Panel(konec, PanelManager.Panely.Pauza.Vypnuto, playAgain.gameObject, garage),
			};
			// Each device field and its desktop field point at the same objects, so both layouts
			// share one UI.
			ingameUI.panelManagerZarizeni = ingameUI.panelManagerDesktop = panelManager;
			ingameUI.textVzdalenostZarizeni = ingameUI.textVzdalenostDesktop = vzdalenost;
			ingameUI.animatorGarazZarizeni = ingameUI.animatorGarazDesktop = garazAnimace;
			ingameUI.animatorTmaveKrajeZarizeni = ingameUI.animatorTmaveKrajeDesktop = tmaveKraje;
			ingameUI.animacePadlRekordZarizeni = ingameUI.animacePadlRekordDesktop = new[] { rekordAnimace };
			ingameUI.gradientSpodeni = gradient;
			// Its tutorialManager is assigned once TutorialManager exists, further down.
			Add<TutorialVypnuti>(tutorial);

			// Landscape warning for VR.
			Canvas varovani = UiCanvas("Canvas Varovani");
			Label(varovani.transform, "Varovani", "ROTATE TO LANDSCAPE LEFT");
			// VR_Ovladani gets the landscape warning canvas.
			vrOvladani.canvasVarovani = varovani.gameObject;

			// Scene systems.
			TutorialManager tutorialManager = Add<TutorialManager>(systemy, t =>
			{
				// The tutorial switches itself off after 4. TutorialVypnuti below gets a minimum
				// of 2.
				t.vypnutiAutomaticky = true; t.vypnutiCas = 4;
				t.mobil = tutMobil; t.ovladac = tutOvladac; t.desktop = tutDesktop; t.VR = tutVR; t.syvoNo = tutSyvoNo;
				t.panelManager = panelManager; t.panelTutorial = tutorial; t.panelPoTutorialu = ingame;
			});
			tutorial.GetComponent<TutorialVypnuti>().tutorialManager = tutorialManager;
			tutorial.GetComponent<TutorialVypnuti>().minimalniCas = 2;
			// Asks for the "Menu" collection that Init's HudbaManager defines.
			HudbaSpoustec hudbaSpoustec = Add<HudbaSpoustec>(systemy, h => { h.autoStart = true; h.kolekce = "Menu"; h.hlasitostNasobic = 1; });
			// "<current>" stands for the scene this object is in. The same NactiScenu serves the
			// pause MENU button and the Engine's restartSceny.
			NactiScenu restart = Add<NactiScenu>(systemy, n => { n.autoProvadeni = NactiScenu.AutoProvadeni.Vypnuto; n.scenaNactena = new[] { "<current>" }; });
			menuTl.onClick.AddPersistentListener(restart, "Proved");
			Add<EveryplayManager>(systemy);
			// Its schovaneSelectable list is filled at the very end of BuildMenu.
			KonfigurujJoysticky konfigurujJoysticky = Add<KonfigurujJoysticky>(systemy, k => { k.inputModul = modul; k.najdiSelectable = true; });
			Add<OvladaniGyroSystem>(systemy);

			// The Engine: its body carries the chosen aircraft.
			Add<Rigidbody>(engineGo, r => { r.isKinematic = false; r.useGravity = false; });
			AudioSource naraz = Add<AudioSource>(engineGo, a => { a.playOnAwake = false; a.clip = Clip("Naraz", 1.5f); });
			EngineAchievementy engineAch = Add<EngineAchievementy>(engineGo, a => a.engine = engine);
			Add<NejlepsiSkoreManager>(engineGo, n =>
			{
				// Saving to PlayerPrefs automatically is switched off.
				n.nejlepsiSkoreTyp = NejlepsiSkoreManager.NejlepsiSkoreTyp.VetsiJeLepsi; n.pocetDesetinnychMist = 0; n.automatickyPlayerPrefs = false;
				n.textNejlepsiSkoreInGame = nejlepsi; n.textSoucasneSkore = skore; n.textNejlepsiSkore = nejlepsiKonec; n.encryptedPlayerPrefsSkore = "nejlepsiSkore";
			});
			Add<Pasti>(engineGo, p =>
			{
				p.engineAchievementy = engineAch;
				p.pastIkonkaPodkladZarizeni = p.pastIkonkaPodkladDesktop = podklad;
				p.pastIkonkaZarizeni = p.pastIkonkaDesktop = ikonka;
				p.pastLebkaZarizeni = p.pastLebkaDesktop = lebka;
				p.debugVynutPast = -1;
			});
			// The Engine's z position drives the flags, so car lights come on from z 200 and rain
			// from z 400.
			Add<ZmenaProstredi>(engineGo, z => { z.vzdalenostSvetlaAut = 200; z.vzdalenostDest = 400; });
			OvladaniJoystick joystick = Add<OvladaniJoystick>(engineGo);
			// OvladaniJoystickTouch requires an OvladaniJoystick on the same object, which is
			// added just before it.
			joystick.ovladaniJoystickTouch = Add<OvladaniJoystickTouch>(engineGo);
			joystick.ovladaniJoystickKlavesy = Add<OvladaniJoystickKlavesy>(engineGo);
			joystick.ovladaniJoystickMys = Add<OvladaniJoystickMys>(engineGo);
			Add<OvladaniAkcelerometr>(engineGo);
			OvladaniGyro ovladaniGyro = Add<OvladaniGyro>(engineGo, g => g.nactiAktivaci = true);
			Add<OvladaniGyroToggle>(gyroGo, t => { t.toggle = gyro; t.ovladaniGyro = ovladaniGyro; });
			// The toggle's Proved talks to the OvladaniGyro on the Engine.
			gyro.onValueChanged.AddPersistentListener(gyroGo.GetComponent<OvladaniGyroToggle>(), "Proved");

			// Aircraft are built in carousel order, so each index sets position and speeds.
			for (int i = 0; i < Aircraft.Length; i++) AircraftObject(Aircraft[i], i, engine, ukazatele);
			// The main spawner sits 65 ahead of the Engine and gets all three vehicles, the trap
			// and the points pickup.
			Add<EnemyVytvor>(Go("Enemy vytvor", engineGo.transform), v => { v.transform.localPosition = new Vector3(0, 0, 65); v.enemy = auta; v.past = past; v.body = body; v.vytvareniEnemakuCas = 0.26f; v.pastOdSkore = 200; v.pastSance = 0.07f; v.bodySance = 0.02f; });
			// The left and right side spawners mirror each other in x and y, and they use only the
			// two cars.
			Add<EnemyVytvorBocniho>(Go("Bocni vytvor L", engineGo.transform), v => { v.transform.localPosition = new Vector3(-22, 2, 30); v.enemy = new[] { auta[0], auta[1] }; });
			Add<EnemyVytvorBocniho>(Go("Bocni vytvor P", engineGo.transform), v => { v.transform.localPosition = new Vector3(22, -2, 30); v.enemy = new[] { auta[0], auta[1] }; });

			// Engine references set directly, as the inspector would hold them.
			engine.ingameUI = ingameUI; engine.blok = blok; engine.GUIDragVyberLitatka = drag; engine.guiToggleKabina = kabinaNastaveni;
			engine.chovaniKamery = chovani; engine.tutorialManager = tutorialManager; engine.engineAchievementy = engineAch;
			engine.kameraAnimator = kameraAnimator; engine.audioSource = naraz; engine.hudbaSpoustec = hudbaSpoustec;
			engine.restartSceny = restart; engine.madnessManager = madness; engine.nastaveniVR = vrNastaveni; engine.ovladaniVR = vrOvladani;

			// The madness trigger at the carousel centre, with its own best score.
			Add<BoxCollider>(madnessGo, b => { b.isTrigger = true; b.size = new Vector3(1, 2, 2); });
			ParticleSystem partikly = Add<ParticleSystem>(Go("Madness partikly", madnessGo.transform));
			// The madness best score uses its own key but the same result texts as the Engine's
			// NejlepsiSkoreManager.
			NejlepsiSkoreManager madnessSkore = Add<NejlepsiSkoreManager>(madnessGo, n =>
			{
				n.nejlepsiSkoreTyp = NejlepsiSkoreManager.NejlepsiSkoreTyp.VetsiJeLepsi; n.textSoucasneSkore = skore; n.textNejlepsiSkore = nejlepsiKonec; n.encryptedPlayerPrefsSkore = "nejlepsiSkoreMadness";
			});
			madness.engine = engine; madness.playHighlight = playHighlight; madness.madnessTlacitko = madnessAnim; madness.madnessPartikly = partikly; madness.madnessNejlepsiSkoreManager = madnessSkore;

			vrNastaveni.canvas = canvas; vrNastaveni.eventSystem = es; vrNastaveni.kamera = mainCam; vrNastaveni.VROvladani = vrOvladani;
			// sledovanyObjekt is the camera rig, and the tag "<off>" is left as it stands.
			vrNastaveni.sledovanyObjekt = kamera.transform; vrNastaveni.sledujRotaci = true; vrNastaveni.sledujPozici = true; vrNastaveni.tagSledovanehoObjektu = "<off>";
			vrNastaveni.syvoNoLeveTlacitko = VR_Nastaveni.SpecifickeFunkce.EscapePanel; vrNastaveni.autoOffset = true;
			// Index 0 must stay "Menu", because MenuVR sets the parent of GUITransformace[0].
			// "Gameplay" is parented to the Engine.
			vrNastaveni.GUITransformace = new[]
			{
				new VR_Nastaveni.GUITransformaceTyp { nazevGUIPozice = "Menu", position = new Vector3(0, 3.15f, -3), widthHeight = new Vector2(600, 500), scale = 0.003f },
				new VR_Nastaveni.GUITransformaceTyp { nazevGUIPozice = "Gameplay", parent = engineGo.transform, position = new Vector3(0, 0.4f, 3.3f), widthHeight = new Vector2(600, 500), scale = 0.003f },
			};

			MenuParts m = new MenuParts
			{
				canvas = canvas, panelManager = panelManager, hlavni = hlavni, garaz = garaz, nastaveni = nastaveni, ingame = ingame,
				pauza = pauza, systemy = systemy, mainCam = mainCam, vrNastaveni = vrNastaveni,
			};
			// Each area's builder adds its parts here.
			MenuVR(m);
			MenuWeb(m);
			MenuAds(m);
			MenuSettings(m);
			MenuProgress(m);

			// The controls of the panels hidden at the start, which a scene search does not find.
			foreach (PanelManager.Panely p in panelManager.panely)
				if (p.panel != hlavni) konfigurujJoysticky.schovaneSelectable.AddRange(p.panel.GetComponentsInChildren<Selectable>(true));
		}

		// Adds a panel to the PanelManager's list, as the inspector list would hold it.
		public static void AddPanel(MenuParts m, GameObject panel, PanelManager.Panely.Pauza pauza, GameObject highlight, Button escape)
		{
			// The array is copied into a list with the new panel last, then stored back, so the
			// existing order is kept.
			var list = new List<PanelManager.Panely>(m.panelManager.panely) { Panel(panel, pauza, highlight, escape) };
			m.panelManager.panely = list.ToArray();
		}

		static void Trigger(EventTrigger t, EventTriggerType type, Object target, string method, object arg = null)
		{
			var e = new EventTrigger.Entry { eventID = type };
			// A null arg means the zero-argument listener, the same rule as Btn.
			if (arg == null) e.callback.AddPersistentListener(target, method);
			else e.callback.AddPersistentListener(target, method, arg);
			t.triggers.Add(e);
		}

		static PanelManager.Panely Panel(GameObject panel, PanelManager.Panely.Pauza pauza, GameObject highlight, Button escape)
		{
			// Every panel is described by its object's name and shows the cursor.
			return new PanelManager.Panely { popis = panel.name, panel = panel, pauza = pauza, highlight = highlight, escapeButton = escape, zobrazKurzor = true };
		}

		static void AircraftObject(string name, int index, Engine engine, Transform ukazatele)
		{
			GameObject g = Go("Litatko " + name, engine.transform);
			g.tag = "Player";
			// Aircraft sit 2 apart on x, so index 3 is at x 6.
			g.transform.localPosition = new Vector3(2 * index, 0, 0);
			Transform kameraPozice = Go("KameraPozice", g.transform).transform;
			kameraPozice.localPosition = new Vector3(0, 0.4f, 0.3f);
			Add<Animator>(Go("Model", g.transform));
			Add<Rigidbody>(g, r => { r.isKinematic = true; r.useGravity = false; });
			Add<BoxCollider>(g, b => { b.isTrigger = true; b.size = new Vector3(1, 0.8f, 1.2f); });
			Add<AudioSource>(g, a => { a.loop = true; a.clip = Clip("Motor", 2); });
			bool madness = name == "Madness";
			Add<Litatko>(g, l =>
			{
				l.engine = engine; l.kameraPozice = kameraPozice; l.ukazatele = ukazatele;
				// Flight speed is 36 + 2 × index and turn speed 30 + 2 × index, except that
				// "Madness" always flies at 80. For example, Raketa at index 7 gets 50 and 44, and
				// Madness at index 11 gets 80 and 52.
				l.rychlostLetu = madness ? 80 : 36 + 2 * index; l.rychlostZataceni = 30 + 2 * index;
				l.levitaceVyskova = true; l.levitaceAmplituda = 0.25f; l.levitaceRychlost = 4; l.rychlostNabehuAnimace = 2;
			});
			GameObject zamek = null;
			// Only the names in Locked get a "Zamek" child.
			if (Array.IndexOf(Locked, name) >= 0) zamek = Go("Zamek", g.transform);
			// Locked aircraft store their unlock under "litatko_" plus the name, such as
			// "litatko_Raketa", and show the Zamek object until unlocked. All others get an empty
			// key.
			Add<LitatkoKoupeni>(g, k => { k.klicLitatka = zamek == null ? "" : "litatko_" + name; k.tlacitkoZiskani = zamek; });
		}

		static Transform Building(string name)
		{
			return Host.Prefab(name, g =>
			{
				// The collider is centred at z 15 with depth 30, so it spans z 0 to 30 in the
				// building's space.
				Add<BoxCollider>(g, b => { b.center = new Vector3(0, 0, 15); b.size = new Vector3(10, 10, 30); });
				Add<MeshRenderer>(g);
			}).transform;
		}

		static Transform BlockPrefab(Transform[] budovy, Transform spodni, Transform bocni)
		{
			return Host.Prefab("Blok", g =>
			{
				Transform t = g.transform;
				t.position = new Vector3(0, 0, 20);
				// The block stands at z 20 and is rotated -90 about x. The Markers below take this
				// pose when their local positions are worked out.
				t.rotation = Quaternion.Euler(-90, 0, 0);
				GameObject dest = Go("Dest", t);
				Add<ParticleSystem>(dest);
				Add<Blok>(g, b =>
				{
					b.dest = dest;
					// Two markers on each side: left and right at x ∓14, bottom at a world offset
					// of -40 in y, top at x ∓30.
					b.blokyPoziceLeve = new[] { Marker("Pozice leva 1", t, new Vector3(-14, -14, -10)), Marker("Pozice leva 2", t, new Vector3(-14, -14, 10)) };
					b.blokyPozicePrave = new[] { Marker("Pozice prava 1", t, new Vector3(14, -14, -10)), Marker("Pozice prava 2", t, new Vector3(14, -14, 10)) };
					b.blokyPoziceSpodni = new[] { Marker("Pozice spodni 1", t, new Vector3(-5, -40, -10)), Marker("Pozice spodni 2", t, new Vector3(5, -40, 10)) };
					b.blokyPoziceVrchni = new[] { Marker("Pozice vrchni 1", t, new Vector3(-30, -14, 0)), Marker("Pozice vrchni 2", t, new Vector3(30, -14, 0)) };
					b.blokyPrefab = budovy;
					b.blokySpodniPrefab = new[] { spodni };
					b.blokyNaStranachPrefab = new[] { bocni };
				});
			}).transform;
		}

		static Transform Car(string name)
		{
			return Host.Prefab(name, g =>
			{
				g.tag = "Enemy";
				// Vehicles are kinematic, with a trigger collider and a "Svetla" child passed to
				// Enemy.
				Rigidbody rb = Add<Rigidbody>(g, r => { r.isKinematic = true; r.useGravity = true; });
				BoxCollider col = Add<BoxCollider>(g, b => { b.isTrigger = true; b.size = new Vector3(1.2f, 2.6f, 1); });
				MeshRenderer model = Add<MeshRenderer>(Go("Model", g.transform));
				GameObject svetla = Go("Svetla", g.transform);
				AudioSource zdroj = Add<AudioSource>(g, a => a.playOnAwake = false);
				PrehrejNahodnyZvuk zvuk = Add<PrehrejNahodnyZvuk>(g, z => { z.zvuk = new[] { Clip("Naraz auta", 1) }; z.playOneShot = true; z.audioSource = zdroj; z.hlasitostOneShot = 1; });
				Add<Enemy>(g, e => { e.rb = rb; e.col = col; e.svetla = svetla; e.pruhlednyEnemy = new Material((Shader)null) { name = "Pruhledny" }; e.meshRenderer = model; e.zvukPadu = zvuk; });
			}).transform;
		}

		static Transform Pickup(string tag, int hodnota)
		{
			return Host.Prefab(tag, g =>
			{
				// The prefab's tag is its name, "Past" or "Body", and the same name titles its
				// 0.5-second clip.
				g.tag = tag;
				AudioSource zdroj = Add<AudioSource>(g, a => a.playOnAwake = false);
				Add<BoxCollider>(g, b => b.isTrigger = true);
				Add<Bonus>(g, b => { b.bonusHodnota = hodnota; b.zvuk = Clip(tag, 0.5f); b.audioSource = zdroj; });
			}).transform;
		}
	}
}
