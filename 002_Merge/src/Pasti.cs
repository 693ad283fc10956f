/*
 * Runs timed "traps" that a caller switches on through AktivujNahodnouPast. Each trap sets one or
 * two flags and a shared 5-second timer. Update counts the timer down, applies each active effect,
 * and drives a radial icon. When the timer reaches zero, every active flag clears and the icon
 * hides. Awake picks the desktop or device UI set that the animations use.
 */
using UnityEngine;
using UnityEngine.UI;

public class Pasti : MonoBehaviour {

	[Space (10f)]
	public bool pretocJoystickHorizontalne;
	public bool pretocJoystickVertikalne;
	public bool zoom; // pohled z uzsiho uhlu
	public bool lebka;
	public bool rychlyLet;
	public EngineAchievementy engineAchievementy;

	[Header ("Komponenty Zarizeni")]
	public RawImage pastIkonkaPodkladZarizeni;
	public Image pastIkonkaZarizeni;
	public GameObject pastLebkaZarizeni;

	[Header ("Komponenty Desktop")]
	public RawImage pastIkonkaPodkladDesktop;
	public Image pastIkonkaDesktop;
	public GameObject pastLebkaDesktop;

	// prirazeny jako zrizeni nebo desktop
	[HideInInspector] public RawImage pastIkonkaPodklad; 
	[HideInInspector] public Image pastIkonka; 
	[HideInInspector] public GameObject pastLebka; 

	float pastCas; // doba trvani pasti
	float pastCasPocatecni; // doba trvani pasti
	GUIZmenaOrientace zmenaOrientace;
	Camera kamera;

	[Tooltip ("-1 deaktivuje vynuceni, funguje jenom v editoru\nPocitam od jednicky")]
	[Header ("Pasti")]
	public int debugVynutPast = -1; // funguje pouze pri spouštění z editoru
									// pocitano od jednicky (ne od nuly), -1 je deaktivace


	// ----------------------------------------------------------------------------- FUNKCE SPECIALNI

	// Spouštěč pastí
	public void AktivujNahodnouPast () {
		// The integer Range excludes 6, so values 0–5 each map to one case.
		int nah = Random.Range (0, 6);
		// Counted from one, so a value of 3 forces case 2 (zoom).
		if (Application.isEditor && debugVynutPast > 0) nah = debugVynutPast - 1;

		switch (nah) { // Aktivace pasti
		case (0):
			pretocJoystickHorizontalne = true;
			break;
		case (1):
			pretocJoystickVertikalne = true;
			break;
		case (2):
			zoom = true;
			break;
		case (3):
			pretocJoystickVertikalne = true;
			pretocJoystickHorizontalne = true;
			break;
		case (4):
			lebka = true;
			break;
		case (5):
			rychlyLet = true;
			break;
		};

		// Every activation resets the shared timer to 5 s. Flags from an earlier trap stay set, so
		// all of them end together.
		pastCas = 5;
		pastCasPocatecni = pastCas;
		engineAchievementy.pocetPasti++;
	}

	// ----------------------------------------------------------------------------- FUNKCE UNITY
	void Awake () {
		// This must happen before Start, because AnimaceKonec there needs pastIkonka and
		// pastIkonkaPodklad assigned.
		if (KonfigurujJoystickyNastaveni.MamDesktop ()) { // pokud hra běží na desktopu
			pastIkonkaPodklad = pastIkonkaPodkladDesktop;
			pastIkonka = pastIkonkaDesktop;
			pastLebka = pastLebkaDesktop;
		}
		else // pokud začíná na zařízení (mobilu)
		{
			pastIkonkaPodklad = pastIkonkaPodkladZarizeni;
			pastIkonka = pastIkonkaZarizeni;
			pastLebka = pastLebkaZarizeni;
		}
	}

	void Start () {
		zmenaOrientace = FindObjectOfType<GUIZmenaOrientace> ();
		kamera = Camera.main;

		AnimaceKonec ();
	}

	void Update () {
		pastCas -= Time.deltaTime;
		// The clamp stops at 0, so the fill fraction never goes negative.
		pastCas = Mathf.Clamp (pastCas, 0f, 100f);

		if (pretocJoystickHorizontalne) {
			AnimaceIkonky ();

			if (pastCas <= 0f) {
				pretocJoystickHorizontalne = false;
				AnimaceKonec ();
			}
		}

		if (pretocJoystickVertikalne) {
			AnimaceIkonky ();

			if (pastCas <= 0f) {
				pretocJoystickVertikalne = false;
				AnimaceKonec ();
			}
		}

		if (zoom) {
			AnimaceIkonky ();

			zmenaOrientace.detekujOrientaci = false;
			// Set every frame while orientation detection is off: a current FOV of 60 becomes 42.
			kamera.fieldOfView = zmenaOrientace.soucasneFOV * 0.7f;

			if (pastCas <= 0f) {
				zoom = false;
				zmenaOrientace.detekujOrientaci = true;
				AnimaceKonec ();
			}
		}

		if (lebka) {
			AnimaceIkonky ();

			// The skull overlay stays visible for the whole trap and hides on expiry.
			pastLebka.SetActive (true);

			if (pastCas <= 0f) {
				lebka = false;
				pastLebka.SetActive (false);
				AnimaceKonec ();
			}
		}

		if (rychlyLet) {
			AnimaceIkonky ();

			if (pastCas <= 0f) {
				rychlyLet = false;
				AnimaceKonec ();
			}
		}
	}

	void AnimaceIkonky () {
		// Fill is the remaining fraction: 2.5 s left of 5 gives 0.5.
		pastIkonka.fillAmount = pastCas / pastCasPocatecni;

		// PingPong over Time.time * 2 blinks the background alpha between 0 and 1 with a full
		// cycle of 1 s.
		pastIkonkaPodklad.color = new Color (
			pastIkonkaPodklad.color.r, 
			pastIkonkaPodklad.color.g, 
			pastIkonkaPodklad.color.b, 
			Mathf.PingPong (Time.time * 2f, 1f));
	}

	/// <summary>
	/// Empties and hides the icon. Start calls it so nothing shows before the first trap.
	/// </summary>
	void AnimaceKonec () {
		pastIkonka.fillAmount = 0f;

		pastIkonkaPodklad.color = new Color (
			pastIkonkaPodklad.color.r,
			pastIkonkaPodklad.color.g,
			pastIkonkaPodklad.color.b, 
			0f); 
	}
}
