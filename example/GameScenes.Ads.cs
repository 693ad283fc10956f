// The host's ad and purchase parts: the VRAds scene that VirtualSky_moje plays its ads in, the
// pause panel that asks for an interstitial and the in-app purchase buttons of the Menu scene.
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	public static partial class GameScenes
	{
		// The clean scene of a VirtualSky ad: its camera and the loading canvas hidden when the ad starts.
		public static void BuildVRAds()
		{
			GameObject kamera = Go("Main Camera");
			kamera.tag = "MainCamera";
			Add<Camera>(kamera);
			Canvas loading = UiCanvas("Canvas VirtualSky");
			Label(loading.transform, "Loading", "LOADING ...");
		}

		static void MenuAds(MenuParts m)
		{
			// The pause panel asks for an interstitial when it shows (at once: the pause stops scaled time).
			foreach (PanelManager.Panely p in m.panelManager.panely)
				if (p.panel == m.pauza) p.reklama = true;

			// Purchase buttons in the settings: the ad removal with its store title and price, and restore.
			HookBtn<InAppyTlacitko>(m.nastaveni.transform, "Odstraneni reklam", null, i =>
			{
				i.typInappu = InAppyTlacitko.TypInappu.NonConsumable;
				i.IDIndex = 0;
				i.tlacitkoInappu = i.GetComponent<Button>();
				i.textJmenoInappu = Label(i.transform, "Jmeno", "");
				i.textCenaInappu = Label(i.transform, "Cena", "");
			});
			HookBtn<InAppyTlacitko>(m.nastaveni.transform, "Obnoveni nakupu", "RESTORE PURCHASES", i => { i.typInappu = InAppyTlacitko.TypInappu.ObnoveniNakupu; i.tlacitkoInappu = i.GetComponent<Button>(); });
		}
	}
}
