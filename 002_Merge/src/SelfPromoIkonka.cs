/*
 * One entry in the game list. It holds the icon, text, animator and button, and opens its web
 * address on request. On Start it removes the button's highlight sprite, colour and trigger under
 * the joystick-setting conditions.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelfPromoIkonka : MonoBehaviour 
{
	public string webAdresa;
	public RawImage ikonka;
	public Text text;
	public Animator animator;
	public Button tlacitko;

	public void OtevriWeb()
	{
		System.Uri adresa;
		// Only absolute http or https addresses reach Application.OpenURL; anything else is logged
		// and ignored.
		if (!System.Uri.TryCreate (webAdresa, System.UriKind.Absolute, out adresa)
			|| (adresa.Scheme != System.Uri.UriSchemeHttp && adresa.Scheme != System.Uri.UriSchemeHttps)) {
			print ("SelfPromo: Neplatna adresa " + webAdresa);
			return;
		}
		Application.OpenURL (webAdresa);
		print ("SelfPromo: Oteviram " + webAdresa);
	}

	void Start()
	{
		if (!KonfigurujJoystickyNastaveni.MamOvladac () || (KonfigurujJoystickyNastaveni.MamDesktop () && KonfigurujJoystickyNastaveni._vypniHighlightProDesktop)) {
			SpriteState stavTlacitka = tlacitko.spriteState;
			stavTlacitka.highlightedSprite = null;
			tlacitko.spriteState = stavTlacitka;

			ColorBlock barevnyStavTlacitka = tlacitko.colors;
			// Copying the normal colour makes the highlighted state look like the idle one.
			barevnyStavTlacitka.highlightedColor = barevnyStavTlacitka.normalColor;
			tlacitko.colors = barevnyStavTlacitka;

			AnimationTriggers animacniStavTlacitka = tlacitko.animationTriggers;
			animacniStavTlacitka.highlightedTrigger = "Normal";
			tlacitko.animationTriggers = animacniStavTlacitka;
		}
	}
}
