// Progress and services in the Menu scene: the IDNet portal's buttons on the main panel (shown only on that
// platform) and the click analytics of the achievements and score buttons.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	public static partial class GameScenes
	{
		// The web portal the build is made for (PlatformyManager.platforma in Init), from $PLATFORMA (IDNet, Kongregate).
		public static PlatformyManager.Platforma platforma = Enum.TryParse(Environment.GetEnvironmentVariable("PLATFORMA"), out PlatformyManager.Platforma p) ? p : PlatformyManager.Platforma.Vypnuto;

		static void MenuProgress(MenuParts m)
		{
			Transform hlavni = m.hlavni.transform;
			foreach (string nazev in new[] { "Achievementy tlacitko", "Zebricek" })
			{
				GameObject tl = hlavni.Find(nazev).gameObject;
				tl.GetComponent<Button>().onClick.AddPersistentListener(Add<UnityAnalyticsTlacitko>(tl), "Proved");
			}

			GameObject idnet = Go("IdNet tlacitka", hlavni, true);
			Add<GUIZobrazSchovej>(idnet, g =>
			{
				g.autoProvadeni = GUIZobrazSchovej.AutoProvadeni.Start;
				g.podminky = new[] { new GUIZobrazSchovej.PodminkyKombinace { popis = "IDNet", podminky = new[] { new GUIZobrazSchovej.PodminkyNegace { podminka = GUIZobrazSchovej.Podminky.IDNet } } } };
				g.schovejNesplneno.Add(idnet);
			});
			HookBtn<IdNet_PrihlaseniTlacitko>(idnet.transform, "IdNet prihlaseni", "LOGIN", l =>
			{
				l.akcePoPrihlaseni = new[] { IdNet_PrihlaseniTlacitko.AkcePoPrihlaseni.PosliSkore };
				l.textJmeno = Label(l.transform, "IdNet jmeno", "");
			});
			HookBtn<IdNet_ZobrazTabulkuTlacitko>(idnet.transform, "IdNet tabulka", "BEST SCORES");
			HookBtn<IdNet_ZobrazAchievementyTlacitko>(idnet.transform, "IdNet achievementy", "ACHIEVEMENTS");
			HookBtn<IdNet_BrandingTlacitko>(idnet.transform, "IdNet branding", "MORE GAMES", b => b.typTlacitka = IdNet_BrandingTlacitko.TypTlacitka.MoreGames);
		}
	}
}
