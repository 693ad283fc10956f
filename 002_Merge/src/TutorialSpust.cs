/*
 * Starts tutorial 0 once a collider tagged tagHrace has stayed cekani seconds inside this trigger;
 * leaving earlier cancels it unless spoustejPoOpusteni is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TutorialSpust : MonoBehaviour
{
	[Header("Komponenty")]
	public TutorialManager tutorialManager;

	[Header("Nastaveni")]

	[Range(0, 60), Tooltip("Jak dlouho musi byt v oblasti")]
	public float cekani = 10;

	public string tagHrace = "Player";

	[Tooltip("Tutorial se provede vzdy, ne jenom jednou")]
	public bool vynutZobrazeni = true;

	[Tooltip("Spustim, prestoze jsem opustil oblast")]
	public bool spoustejPoOpusteni;

	// POMOCNE PROMENE
	private bool volano, opusteno;

	private IEnumerator SpustTutorialCekej()
	{
		yield return new WaitForSeconds(cekani);
		tutorialManager.SpustTutorial(0, vynutZobrazeni);
	}

	void OnTriggerEnter(Collider other)
	{
		// volano is never reset, so only the first entry starts a countdown, and re-entering after
		// a cancelled exit does nothing.
		if (volano == false && other.tag == tagHrace)
		{
			volano = true;
			// Started by name so OnTriggerExit can stop it by the same name.
			StartCoroutine("SpustTutorialCekej");
		}
	}

	void OnTriggerExit(Collider other)
	{
		if (volano && opusteno == false && spoustejPoOpusteni == false && other.tag == tagHrace)
		{
			opusteno = true;
			StopCoroutine("SpustTutorialCekej");
		}
	}
}
