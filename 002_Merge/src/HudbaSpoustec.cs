/*
 * Per-scene trigger for the persistent HudbaManager. It sets the volume multiplier and starts its
 * collection only when that collection differs from the one already playing or opetovneSpusteni
 * forces a restart.
 */
using UnityEngine;

public class HudbaSpoustec : MonoBehaviour 
{
	[Header("Nastaveni")]
	[Tooltip("Bude se spoustet samo? Nebo mam ja?")]
	public bool autoStart = true;

	[Tooltip("Pokud scena nema spoustec, zustava nastaveni z predchozi sceny")]
	[Range(0,1)]
	public float hlasitostNasobic = 1;

	[Space(10)]
	[Tooltip("Bez kolekce, bude nahodna kolekce\nBez nazvu, budu opetovne poustet, protoze nemam podle ceho detekovat")]
	public string kolekce;

	[Tooltip("Pri startu se nacte posledni hrana kolekce, pokud nejaka byla")]
	public bool nactiPosledniKolekci;
	[Tooltip("Kdyz zavolam aktivni kolekci pusti hudbu znova")]
	public bool opetovneSpusteni;

	HudbaManager hudbaManager;
	  
	public void Proved (string kolekceOverride = "")
	{
		string coKolekci = string.Empty;
		if (kolekceOverride.Length > 0) {
			coKolekci = kolekceOverride;
		} else {
			coKolekci = kolekce;
		}

		hudbaManager.hlasitostNasobic = hlasitostNasobic;
		float hlasitost = PlayerPrefs.GetFloat ("hudbaHlasitost") * hlasitostNasobic;
		hudbaManager.audioSource.volume = hlasitost;

		// Example: with "A" already in posledniKolekce and opetovneSpusteni off, calling Proved
		// for "A" only updates the volume and the music keeps going.
		if (coKolekci != hudbaManager.posledniKolekce || opetovneSpusteni) {
			hudbaManager.ZastavHudbu();
			if (coKolekci.Length == 0) {
				hudbaManager.SpustHudbuNovou ();
			} else {
				hudbaManager.SpustHudbuNovou (coKolekci);
			}
		}
	}

	void Awake()
	{
		// Found in Awake so Start, and any Proved call, can rely on it; the manager survives scene
		// loads.
		hudbaManager = FindObjectOfType<HudbaManager> ();
	}

	void Start()
	{
		if (nactiPosledniKolekci) {
			if (hudbaManager.posledniKolekce != "null") {
				kolekce = hudbaManager.posledniKolekce;
			}
		}

		if (autoStart) {
			Proved ();
		}
	}
}
