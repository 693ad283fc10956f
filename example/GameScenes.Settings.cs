// The Menu scene's settings area as the editor would hold it: the settings panel's recording toggle,
// music volume slider and quality buttons, the camera's quality levels with the scene decorations
// they switch, the quit dialog on the main panel and the canvas's portrait camera angle.
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	public static partial class GameScenes
	{
		/// <summary>
		/// Fills the settings panel and the Menu camera's quality levels. BuildMenu calls it after
		/// MenuVR, MenuWeb and MenuAds, so the panel, the camera's KvalitaManager and the systems
		/// object's HudbaSpoustec already exist when it runs.
		/// </summary>
		static void MenuSettings(MenuParts m)
		{
			Transform n = m.nastaveni.transform;

			GameObject everyplayGo = Go("Everyplay", n, true);
			// The toggle starts off. EveryplayToggle holds a reference to it, so its Proved can
			// read the toggle's state when the value changes.
			Toggle everyplay = Add<Toggle>(everyplayGo, t => t.isOn = false);
			Label(everyplayGo.transform, "Label", "RECORD THE RUN");
			EveryplayToggle everyplayToggle = Add<EveryplayToggle>(everyplayGo, e => e.toggleEveryplay = everyplay);
			// A persistent listener, as the inspector wires it, so a clone of the toggle keeps the
			// call.
			everyplay.onValueChanged.AddPersistentListener(everyplayToggle, "Proved");

			GameObject hudbaGo = Go("Hlasitost hudby", n, true);
			Slider hudba = Add<Slider>(hudbaGo, s => { s.minValue = 0; s.maxValue = 1; });
			Text hudbaText = Label(hudbaGo.transform, "Hlasitost text", "");
			// The HudbaSpoustec is fetched from the systems object, where BuildMenu adds it before
			// calling this method. If that order changed, GetComponent would find nothing here.
			HudbaOvladani hudbaOvladani = Add<HudbaOvladani>(hudbaGo, h => { h.sliderNastaveni = true; h.hudbaSlider = hudba; h.textHlasitost = hudbaText; h.hudbaSpoustec = m.systemy.GetComponent<HudbaSpoustec>(); });
			hudba.onValueChanged.AddPersistentListener(hudbaOvladani, "ProvedSlider");

			// Decorations: the clouds need level 1 and turn with it; the far city gets a plain material below level 1.
			GameObject oblaka = Go("Oblaka");
			oblaka.transform.position = new Vector3(0, 30, 120);
			Add<MeshRenderer>(oblaka);
			// This AnimaceTransform is the one component listed as an active effect in quality
			// levels 1 and 2 below. Level 0 lists no effects at all.
			AnimaceTransform oblakaPohyb = Add<AnimaceTransform>(oblaka, a => { a.rotY = true; a.rychlostOtaceni = 2; });
			Add<KvalitaObjekt>(oblaka, k => { k.minimalniStupenGrafiky = 1; k.umozniZobrazeni = true; });
			GameObject mesto = Go("Mesto v dalce");
			mesto.transform.position = new Vector3(0, -10, 300);
			MeshRenderer mestoRenderer = Add<MeshRenderer>(mesto, r => r.sharedMaterial = new Material((Shader)null) { name = "Mesto" });
			// meshRenderer is the city's own renderer, so the material swap lands on
			// mestoRenderer.
			Add<KvalitaMaterial>(mesto, k => { k.typPorovnani = KvalitaMaterial.TypPorovnani.nizsi; k.stupenGrafiky = 1; k.novyMaterial = new Material((Shader)null) { name = "Mesto jednoduche" }; k.meshRenderer = mestoRenderer; });
			// Three entries, index 0 to 2, which match the mobilniGrafika and desktopGrafika
			// values (0 to 2) in Init's KvalitaSystem defaults. Each level raises antialiasing,
			// from x0 to x2 to x4 on mobile and from x4 to x8 on desktop. Level 0 sets no desktop
			// override.
			m.mainCam.GetComponent<KvalitaManager>().stupne = new[]
			{
				new KvalitaManager.Stupne { antialiasingOverride = KvalitaManager.Stupne.AntialiasingOverride.x0 },
				new KvalitaManager.Stupne { aktivniEfekty = new MonoBehaviour[] { oblakaPohyb }, antialiasingOverride = KvalitaManager.Stupne.AntialiasingOverride.x2, aktivniEfektyDesktop = new MonoBehaviour[] { oblakaPohyb }, antialiasingOverrideDesktop = KvalitaManager.Stupne.AntialiasingOverride.x4 },
				new KvalitaManager.Stupne { aktivniEfekty = new MonoBehaviour[] { oblakaPohyb }, antialiasingOverride = KvalitaManager.Stupne.AntialiasingOverride.x4, aktivniEfektyDesktop = new MonoBehaviour[] { oblakaPohyb }, antialiasingOverrideDesktop = KvalitaManager.Stupne.AntialiasingOverride.x8 },
			};

			GameObject kvalitaGo = Go("Kvalita", n, true);
			Text kvalitaText = Label(kvalitaGo.transform, "Kvalita text", "");
			// The flags set here hold for the panel's value text and for both buttons below, which
			// call the same component.
			KvalitaOvladani kvalita = Add<KvalitaOvladani>(kvalitaGo, k => { k.tlacitkoveNastaveni = true; k.textHodnoty = kvalitaText; k.nastavObjekty = true; k.nastavMaterialy = true; });
			// "-" calls ProvedTlacitkoDolu and "+" calls ProvedTlacitkoNahoru on the same
			// KvalitaOvladani.
			Btn(kvalitaGo.transform, "Kvalita dolu", "-", kvalita, "ProvedTlacitkoDolu");
			Btn(kvalitaGo.transform, "Kvalita nahoru", "+", kvalita, "ProvedTlacitkoNahoru");

			// The quit dialog, on Cancel while the main panel shows.
			GameObject vypnuti = Go("Vypnuti", m.hlavni.transform, true);
			// The manager sits on a child of the main panel, and the dialog is built beneath it.
			VypnutiManager vypnutiManager = Add<VypnutiManager>(vypnuti);
			GameObject dialog = Go("Vypnuti dialog", vypnuti.transform, true);
			Text otazka = Label(dialog.transform, "Otazka", "QUIT THE GAME?");
			Button ano = Btn(dialog.transform, "Ano", "YES", vypnutiManager, "Vypnuti");
			Button ne = Btn(dialog.transform, "Ne", "NO", vypnutiManager, "ZrusVypnuti");
			// buttonZrusit is the NO button. buttonky lists both buttons, and texty lists the
			// question followed by the two button captions.
			vypnutiManager.dialog = dialog;
			vypnutiManager.buttonZrusit = ne.gameObject;
			vypnutiManager.buttonky = new Selectable[] { ano, ne };
			vypnutiManager.texty = new[] { otazka, ano.GetComponentInChildren<Text>(), ne.GetComponentInChildren<Text>() };

			// Overrides the portrait FOV of 60 that BuildMenu gave this canvas's
			// GUIZmenaOrientace. This call runs later, so 75 is the value the scene keeps.
			m.canvas.GetComponent<GUIZmenaOrientace>().portraitFOV = 75;
		}
	}
}
