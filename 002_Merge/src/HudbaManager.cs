/*
 * Plays background music from named collections of clips and keeps playing across scene loads.
 * SpustHudbuNovou looks up a collection by name and starts a random clip from it. A one-clip
 * collection simply loops; otherwise PocitaniHudby waits out the clip and calls SpustHudbuNovou
 * again with posledniKolekce. Volume is the stored PlayerPrefs value times hlasitostNasobic.
 * ZastavHudbu resets the source so the next start is not blocked by isPlaying.
 */
using UnityEngine;
using System.Collections;

public class HudbaManager : MonoBehaviour 
{
	[Header("Hudba")]
	public KolekceSkladeb[] kolekceSkladeb;

	[Header("Komponenty")]
	public AudioSource audioSource;
	private float delkaSkladby;

	[Header("Nastaveni")]
	[Range(0,1)]
	public float defaultniHlasitost = 1;

	[HideInInspector]
	public float hlasitostNasobic = 1;
	[HideInInspector]
	public string posledniKolekce = "null";

	[System.Serializable]
	public class KolekceSkladeb
	{
		public string nazev;
		public AudioClip[] seznamSkladeb;
	}

	public void SpustHudbuNovou()
	{
		print ("HM: Kolekce nebyla definovana, spoustim nahodnou");
		// The integer Random.Range excludes its upper bound, so any collection index can be
		// picked.
		SpustHudbuNovou (kolekceSkladeb[Random.Range(0, kolekceSkladeb.Length)].nazev);
	}

	public void SpustHudbuNovou(string kolekce)
	{
		float hlasitost = PlayerPrefs.GetFloat ("hudbaHlasitost") * hlasitostNasobic;
		audioSource.volume = hlasitost;

		// A zero result, from a zero setting or multiplier, sets the volume but starts nothing and
		// does not record the collection.
		if (hlasitost == 0) {
			return;
		}
		// A playing source is left alone, so a switch needs ZastavHudbu first, as HudbaSpoustec
		// does.
		if (audioSource.isPlaying) {
			return;
		}

		//ulozim a nactu naposled hranou kolekci
		if (kolekce.Length > 0) {
			posledniKolekce = kolekce;
		}

		//najdu kolekci
		KolekceSkladeb hledanyZaznam = null;
		foreach (KolekceSkladeb zaznam in kolekceSkladeb) {
			// If two entries share a name, the last one wins.
			if (kolekce == zaznam.nazev) {
				hledanyZaznam = zaznam;
			}
		}

		//spustim nalezenou kolekci
		if (hledanyZaznam != null) {
			int pocetSkladebVKolekci = hledanyZaznam.seznamSkladeb.Length;

			audioSource.clip = hledanyZaznam.seznamSkladeb[Random.Range (0, pocetSkladebVKolekci)];
			audioSource.Play ();

			bool jednaSkladba = pocetSkladebVKolekci == 1 ? true : false;
			audioSource.loop = jednaSkladba;

			if (!jednaSkladba) {
				delkaSkladby = audioSource.clip.length;
				StopCoroutine ("PocitaniHudby");
				StartCoroutine ("PocitaniHudby");
			}
			print ("HM: Spoustim novou hudbu");
		} else {
			print ("HM: Kolekce " + kolekce + " nebyla nalezena");
		}
	}
		
	IEnumerator PocitaniHudby()
	{
		float pocitadlo = 0;

		while (true) {
			//nepouzivam normalni deltaTime kvuli pausnuti scene
			pocitadlo += Time.unscaledDeltaTime;
			// Once the counter passes the clip length, it waits for the source to really finish,
			// then starts a new random clip from the same collection and ends, since that call
			// starts a fresh coroutine.
			if (pocitadlo > delkaSkladby) { 
				while (audioSource.isPlaying) {
					yield return new WaitForEndOfFrame ();
				}
				SpustHudbuNovou (posledniKolekce);
				break;
			}

			yield return 0;
		}
	}

	public void ZastavHudbu()
	{
		audioSource.Stop ();
		audioSource.clip = null;
		audioSource.volume = 0;
		StopCoroutine ("PocitaniHudby");
		posledniKolekce = "null";
		print("HM: Zastavuji hudbu");
	}

	void PrvniSpusteni()
	{
		//pokud poprve spoustim hru, nastav sam zakladni hlasitost
		if ((PlayerPrefs.GetInt ("hudbaNastavena")) != 1) {
			PlayerPrefs.SetFloat ("hudbaHlasitost", defaultniHlasitost);
			PlayerPrefs.SetInt ("hudbaNastavena", 1);
		}
	}

	void Awake()
	{
		DontDestroyOnLoad (gameObject);

		PrvniSpusteni ();
	}
}
