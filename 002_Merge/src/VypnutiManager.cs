/*
 * Quit confirmation dialog toggled by the Cancel button. Each Cancel press opens or closes it,
 * moving UI selection to buttonZrusit on open and restoring the remembered element on close.
 * ZrusVypnuti does the same restore from a button and Vypnuti quits the application. Start styles
 * the three texts and may strip highlight visuals from buttonky.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class VypnutiManager : MonoBehaviour 
{
	public Font font;

	[Header("Komponenty")]
	public GameObject dialog;
	public GameObject buttonZrusit;

	public Selectable[] buttonky;
	public Text[] texty;

	GameObject guiVybranePredtim;

	[Header("Nastaveni")]
	public bool aktivni = true;

	[Header("Fonty")]
	[Range(20, 100)]
	public int velikostFontConfirm = 50;
	[Range(20, 100)]
	public int velikostFontTlacitka = 40;
	public Color fontBarva = Color.white;

	// Use this for initialization
	void Start () 
	{
		dialog.SetActive (false);

		// texty needs at least three entries: index 0 is the question, 1 and 2 the button labels.
		texty [0].font = font;
		texty [1].font = font;
		texty [2].font = font;

		texty [0].color = fontBarva;
		texty [1].color = fontBarva;
		texty [2].color = fontBarva;

		texty [0].fontSize = velikostFontConfirm;
		texty [1].fontSize = velikostFontTlacitka;
		texty [2].fontSize = velikostFontTlacitka;

		// Highlights are removed when MamOvladac returns false or _vypniHighlightProDesktop is
		// set.
		if (!KonfigurujJoystickyNastaveni.MamOvladac () || KonfigurujJoystickyNastaveni._vypniHighlightProDesktop) {
			VypniHighlight ();
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		// With aktivni off, Cancel is ignored and the dialog cannot be opened by key.
		if (aktivni) {
			if (Input.GetButtonDown ("Cancel")) {
				dialog.SetActive (!dialog.activeSelf);

				if (dialog.activeSelf) {
					// Saved before moving selection so closing can hand focus back to it.
					guiVybranePredtim = EventSystem.current.currentSelectedGameObject;
					EventSystem.current.SetSelectedGameObject (buttonZrusit);
				} else {
					EventSystem.current.SetSelectedGameObject (guiVybranePredtim);
				}
			}
		}
	}

	void VypniHighlight()
	{
		foreach (Selectable zaznam in buttonky) {
			SpriteState stavTlacitka = zaznam.spriteState;
			stavTlacitka.highlightedSprite = null;
			zaznam.spriteState = stavTlacitka;

			ColorBlock barevnyStavTlacitka = zaznam.colors;
			barevnyStavTlacitka.highlightedColor = barevnyStavTlacitka.normalColor;
			zaznam.colors = barevnyStavTlacitka;

		}
	}

	public void ZrusVypnuti()
	{
		EventSystem.current.SetSelectedGameObject (guiVybranePredtim);
		dialog.SetActive (false);
	}

	public void Vypnuti()
	{
		// Application.Quit has no effect in the editor, so only the log line shows there.
		Application.Quit ();
		print ("Vypinam hru");
	}
}
