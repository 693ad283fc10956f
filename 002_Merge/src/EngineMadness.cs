/*
 * A trigger at the selection spot. Any "Player" machine entering it becomes
 * Engine.soucasneLitatko, and a speed of at least 80 switches on madness mode and hides its
 * button. After PlayAgain, it waits a frame and starts the run itself. SpeedMadness slides the row
 * to index 11.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class EngineMadness : MonoBehaviour
{
	public Engine engine;
	public GUIHighlight playHighlight;
	public Animator madnessTlacitko;

	/// <summary>
	/// Also read by EngineAchievementy to leave the madness machine out of the machine count.
	/// </summary>
	public static float detekceMadnessSpeed = 80;
	int speedMadnessLitatkoIndex = 11;

	public ParticleSystem madnessPartikly;
	public NejlepsiSkoreManager madnessNejlepsiSkoreManager;

	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player")
		{
			Litatko l = other.GetComponent<Litatko>();
			Engine.soucasneLitatko = l;
			print("MENIM na " + Engine.soucasneLitatko);

			//Kontrola zobrazeni madness tlacitka
			if (Engine.soucasneLitatko.rychlostLetu >= detekceMadnessSpeed)
			{
				Engine.speedMadnessAktivni = true;

				madnessTlacitko.SetBool("Zobraz", false);
				madnessTlacitko.GetComponent<Button>().interactable = false;

				print("Schovavam madness tlacitko");
			}
			else
			{
				Engine.speedMadnessAktivni = false;

				madnessTlacitko.SetBool("Zobraz", true);
				madnessTlacitko.GetComponent<Button>().interactable = true;

				print("Zobrazuji madness tlacitko");
			}

			//PlayAgain
			if (Engine.playAgain)
			{
				StartCoroutine("PlayAgainCekej");
			}
		}
	}

	IEnumerator PlayAgainCekej()
	{
		// Disabled first, so that later entries do not start the run again.
		GetComponent<BoxCollider>().enabled = false;
		yield return new WaitForEndOfFrame();
		
		engine.ingameUI.panelManager.ZobrazPanel("Ingame");
		engine.Play();
	}

	public void SpeedMadness()
	{
		// The number of animated steps needed to reach index 11. With "posunuto" at 4, each
		// machine moves 7 times by rozestupLitatek.
		int pocetKroku = speedMadnessLitatkoIndex - PlayerPrefs.GetInt("posunuto");

		foreach (Litatko i in engine.litatka)
		{
			for(int h = 0; h < pocetKroku; h++)
			{
				i.PosunLitatko(engine.rozestupLitatek, true);
			}
		}

		PlayerPrefs.SetInt("posunuto", PlayerPrefs.GetInt("posunuto") + pocetKroku);

		//Zmena highlightu, pokud je nekde nasvicen drive
		playHighlight.ZmenHighlightOkamzite(playHighlight.gameObject);
	}
}
