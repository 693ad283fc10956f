// The Web area's parts of the Menu scene: the "other games" list (its own canvas and scaler, the
// icon prefab, the new-games badge on its button, the panel with its back button) and the rate
// button; and the web page hosting the player, which calls the page bridge object by name.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	public static partial class GameScenes
	{
		static void MenuWeb(MenuParts m)
		{
			Transform hlavni = m.hlavni.transform;
			Button hry = Btn(hlavni, "Other games", "OTHER GAMES", null, null);
			GameObject novinka = Go("Nova hra", hry.transform, true);
			Add<SelfPromoOznameni>(novinka, o => o.text = Add<Text>(novinka, t => t.text = "NEW"));
			HookBtn<GUIOtevriWeb>(hlavni, "Rate", "RATE US", w => w.schovejPoOtevreni = true);

			Transform ikonka = Host.Prefab("SelfPromo ikonka", g =>
			{
				g.AddComponent<RectTransform>();
				Button b = Add<Button>(g, x => x.targetGraphic = Add<Image>(g));
				SelfPromoIkonka s = Add<SelfPromoIkonka>(g, x => { x.tlacitko = b; x.animator = Add<Animator>(g); });
				s.ikonka = Add<RawImage>(Go("Ikonka", g.transform, true));
				s.text = Label(g.transform, "Text", "");
				b.onClick.AddPersistentListener(s, "OtevriWeb");
			}).transform;

			GameObject panel = Go("Other games panel", m.canvas.transform, true);
			Canvas canvas = UiCanvas("Canvas SelfPromo");
			ScrollRect seznam = Add<ScrollRect>(Go("Seznam her", canvas.transform, true));
			GameObject obsah = Go("Ikonky", seznam.transform, true);
			seznam.content = (RectTransform)obsah.transform;
			Text nacitani = Label(seznam.transform, "Nacitani", "");
			SelfPromoManager spm = Add<SelfPromoManager>(obsah, s =>
			{
				s.scaler = canvas.GetComponent<CanvasScaler>(); s.oznameni = novinka; s.panelManager = m.panelManager; s.panelSelfpromo = panel;
				s.schovejPriZobrazeni = new GameObject[0]; s.quarilinGamesTlacitko = hry.gameObject; s.selfPromoIkonkaPrefab = ikonka;
				s.scrollRect = seznam; s.textLoading = nacitani; s.nadpisUpper = true;
			});
			hry.onClick.AddPersistentListener(spm, "Proved");
			Button zpet = Btn(panel.transform, "Zpet selfpromo", "BACK", spm, "ProvedZpet");
			AddPanel(m, panel, PanelManager.Panely.Pauza.Vypnuto, zpet.gameObject, zpet);
		}

		// The hosting web page (a host the site lock refuses) and its calls into the game by
		// SendMessage on the bridge object; prints the page-side calls the game makes back
		// (ExternalEval) and the screen right after the call, then runs one frame.
		public const string PageUrl = "http://games.unlisted-portal.example/merge/index.html";
		public static string Page(string[] a)
		{
			Application.absoluteURL = PageUrl;
			GameObject api = GameObject.Find("GameArter_api");
			if (api == null) return "? no GameArter_api\n";
			int before = Application.externalEvals.Count;
			if (a.Length > 2) api.SendMessage(a[1], int.Parse(a[2]));
			else api.SendMessage(a[1]);
			string shown = string.Concat(Application.externalEvals.Skip(before).Select(s => "page <- " + s + "\n")) + Host.Screen();
			Host.Frame();
			return shown;
		}
	}
}
