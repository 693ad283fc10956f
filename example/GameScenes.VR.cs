// The VR parts of the scenes, as the editor would hold them: Init's loading texts that VR_System
// shows or hides by the VR type; in Menu the VR menu panel, the VR rig prefabs VR_Nastaveni
// puts in place of the scene's camera and event system, and the gaze triggers of the controls.
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Example
{
	public static partial class GameScenes
	{
		static readonly VR_System.VR[] VRTypy = { VR_System.VR.Cardboard, VR_System.VR.SyvoNo, VR_System.VR.MVRVxMask };

		static void InitVR(VR_System vrSystem)
		{
			Canvas init = UiCanvas("Canvas Init");
			GameObject nacitani = Label(init.transform, "Nacitani", "LOADING...").gameObject;
			GameObject nacitaniVR = Go("Nacitani VR", init.transform, true);
			Label(nacitaniVR.transform, "Leve oko", "LOADING...").transform.localPosition = new Vector3(-320, 0, 0);
			Label(nacitaniVR.transform, "Prave oko", "LOADING...").transform.localPosition = new Vector3(320, 0, 0);
			nacitaniVR.SetActive(false);
			vrSystem.VRGui = new[] { new VR_System.VRGUI { popis = "VR", typVR = VRTypy, zobrazGUI = new[] { nacitaniVR }, schovejGUI = new[] { nacitani } } };
		}

		static void MenuVR(MenuParts m)
		{
			// The rig: the viewer, its head, the head's camera and the gaze cursor; kept across loads.
			Transform kameraSystem = Host.Prefab("VR Kamera", g =>
			{
				Add<GvrViewer>(g);
				Add<VR_DontDestroy>(g);
				GameObject kamera = Go("Main Camera", Go("Head", g.transform).transform);
				kamera.tag = "MainCamera";
				Add<Camera>(kamera, c => c.fieldOfView = 60);
				Add<StereoController>(kamera);
				Add<MeshRenderer>(Add<GvrReticle>(Go("Reticle", kamera.transform)).gameObject);
			}).transform;
			Transform eventSystem = Host.Prefab("VR EventSystem", g => { Add<EventSystem>(g); Add<StandaloneInputModule>(g); Add<VR_DontDestroy>(g); }).transform;
			m.vrNastaveni.VRKomponenty = new[] { new VR_Nastaveni.VRKomponentyTyp { popis = "Cardboard", kameraSystem = kameraSystem, eventSystem = eventSystem, typVR = VRTypy } };
			// The menu position of the world-space GUI is held by the scene, so it leaves the head again.
			m.vrNastaveni.GUITransformace[0].parent = m.vrNastaveni.transform;

			// The VR menu: the main panel's VR button opens the list of VR types, or switches VR off.
			Transform ct = m.canvas.transform;
			VR_Menu vrMenu = Add<VR_Menu>(m.systemy, v => v.defaultniVR = VR_System.VR.Cardboard);
			GameObject panel = Go("VR Panel", ct, true);
			Button cardboard = Btn(panel.transform, "Cardboard", "CARDBOARD", vrMenu, "ProvedCardboardVR");
			Btn(panel.transform, "VR bez tlacitek", "NO BUTTONS", vrMenu, "ProvedBezTlacitekVR");
			Btn(panel.transform, "SyvoNo", "SYVONO", vrMenu, "ProvedSyvoNo");
			Button zpet = Btn(panel.transform, "Zpet VR", "BACK", m.panelManager, "ZobrazPanel", m.hlavni);
			GameObject nacitani = Go("VR Nacitani", ct, true);
			Label(nacitani.transform, "Text", "LOADING...");
			Button vrTlacitko = Btn(m.hlavni.transform, "VR tlacitko", "VR", vrMenu, "ProvedZobrazPanelVRsVypinacem");
			vrMenu.typyVRPanel = panel; vrMenu.loadingPanel = nacitani; vrMenu.VRMenuTlacitko = vrTlacitko.gameObject;
			vrMenu.VRIkonka = Add<RawImage>(Go("VR ikonka", vrTlacitko.transform, true));
			AddPanel(m, panel, PanelManager.Panely.Pauza.Deaktivace, cardboard.gameObject, zpet);
			AddPanel(m, nacitani, PanelManager.Panely.Pauza.Vypnuto, null, null);

			// Gaze: looking at a control hands it to the reticle, looking off it hands the canvas.
			VR_Reticle reticle = Add<VR_Reticle>(m.vrNastaveni.gameObject);
			foreach (Selectable s in m.canvas.GetComponentsInChildren<Selectable>(true))
			{
				EventTrigger trigger = Add<EventTrigger>(s.gameObject);
				Trigger(trigger, EventTriggerType.PointerEnter, reticle, "Proved", s.gameObject);
				Trigger(trigger, EventTriggerType.PointerExit, reticle, "Proved", m.canvas.gameObject);
			}
			Transform play = m.hlavni.transform.Find("Play");
			Image fill = Add<Image>(Go("Gaze fill", play, true), i => { i.type = Image.Type.Filled; i.raycastTarget = false; });
			Add<VR_Selectable>(play.gameObject, v => { v.casOverrideAktivni = true; v.casOverride = 2; v.image = fill; });
			// Where a stray look must not click: the pause button on the head-held GUI takes no gaze
			// click, the garage's Speed Madness no gaze at all.
			Add<VR_Selectable>(m.ingame.transform.Find("Pauza tlacitko").gameObject, v => v.deaktivuj = true);
			Add<VR_SelectableNastaveni>(m.garaz.transform.Find("Speed Madness").gameObject, v => { v.bezTlacitek = new VR_SelectableNastaveni.BezTlacitek { deaktivuj = true }; v.cas = new VR_SelectableNastaveni.Cas(); });
		}
	}
}
