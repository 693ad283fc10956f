/*
 * Downloads a newline-separated game list once per run, flags newly added games, and on request
 * shows a scrollable list of game icons or opens a store page. Awake schedules AutomatickeNacteni
 * unless the VR, TV or IDNet flags are set; that starts NactiData, which keeps the text and its
 * lines in statics so later instances reuse them. Proved picks ZobrazSeznamHer or ZobrazWeb by
 * desktop or mobile setting. ZobrazPanelIkonek waits for the data, starts one VytvorIkonku per
 * line, then NastavSpravneVelikost sizes the panel. ProvedZpet stops these coroutines and hides or
 * destroys the icons.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class SelfPromoManager : MonoBehaviour 
{
	public enum ChovaniProvedeni
	{
		SeznamHer,
		ZobrazWeb
	}

	#region Public vars

	[Space(10)]
	public bool debugNovaHra;

	[Header("Chovani")]
	public ChovaniProvedeni chovaniMobilni;
	public ChovaniProvedeni chovaniDesktop;

	[Header("Fonty")]
	public Font font;

	[Header("Polozky Nastaveni")]
	public bool nadpisUpper;
	public bool popisUpper;

	[Header("Komponenty scena")]
	[Tooltip("Scaler od Selfproma pro nastaveni vysky")]
	public CanvasScaler scaler;
	public GameObject oznameni;
	public PanelManager panelManager;
	public GameObject panelSelfpromo;
	[Tooltip("Schova nepotrebne GUI\nPo navratu zase zobrazi")]
	public GameObject[] schovejPriZobrazeni;
	[Tooltip("Tlacitko, ktere se schova kdyz mam VR nebo Android TV \"Other Games\"")]
	public GameObject quarilinGamesTlacitko;
	[Header("Systemove komponenty")]
	public Transform selfPromoIkonkaPrefab;
	public ScrollRect scrollRect;
	public Text textLoading;

	#endregion


	#region Seznam her

	[Header("Seznam her")]
	public string nezobrazujHru = "NINJA WARRIOR TEMPLE";
	public bool zvetsujPanelVertikalne = true;

	#endregion


	#region Zobraz Web

	[Header("Zobraz Web")]
	public string webAndroid = "http://play.google.com/store/apps/dev?id=DEVELOPER_ID";
	public string webIphone = "http://itunes.apple.com/us/artist/sample-studio/idARTIST_ID";
	public string webDesktop = "http://www.sample-studio.example/hry.html";

	#endregion


	#region Oznameni Nastaveni

	[Header("Oznameni Nastaveni")]
	public int velikostFontOznameni = 40;
	[Range(0,10)]
	public float rychlostAnimace = 6;
	[Range(0,2)]
	public float rozsahAnimace = 1;

	#endregion


	#region Texty Nastaveni

	public int velikostNadpisu = 30;
	public int velikostPopisku = 20;

	#endregion


	#region Private vars

	Transform tr;
	/// <summary>
	/// Counts lines that pass the column and excluded-title check; drives the panel height.
	/// </summary>
	int pocetZobrazenychPolozek = 0;
	/// <summary>
	/// Vertical reference resolution of the scaler; one icon row is a quarter of it.
	/// </summary>
	int referencniVyska = 0;

	List<Transform> ikonky = new List<Transform> ();
	/// <summary>
	/// Set after sizing, so later openings reactivate the existing icons instead of downloading
	/// again.
	/// </summary>
	bool ikonkyNacteny = false;
	/// <summary>
	/// Cleared by ProvedZpet so downloads finishing after the panel is left create no icon.
	/// </summary>
	bool muzuNacitatIkonky = true;

	RectTransform panelIkonek;
	#endregion


	#region Static vars

	public static int pocetPolozek;
    #endregion

    #region Static bool
    /// <summary>
    /// Static so the list is fetched once per run; also polled by ZobrazPanelIkonek.
    /// </summary>
    public static bool dataNactena = false;
    public static string dataTxt;
    #endregion

    string dataUrl = "http://www.sample-studio.example/selfpromo/selfpromo.txt";

	// Use this for initialization
	void Awake() 
	{
		textLoading.font = font;
		
		textLoading.gameObject.SetActive (false);
		panelIkonek = GetComponent<RectTransform>();

		if(VR_System.MamVR() || PlatformyManager._TV || PlatformyManager._IDNet)
		{
			if (oznameni != null) {
				oznameni.SetActive (false);
			}

			if (quarilinGamesTlacitko != null) {
				quarilinGamesTlacitko.SetActive (false);
			}
			print ("SelfPromo: Deaktivovano");
		}
        else
        {
            // A zero-delay Invoke runs AutomatickeNacteni later, outside Awake.
            Invoke("AutomatickeNacteni", 0);
        }
    }


    void AutomatickeNacteni()
    {
        if (oznameni != null)
        {
            SelfPromoOznameni selfPromoOznameni = oznameni.GetComponent<SelfPromoOznameni>();
            selfPromoOznameni.text.font = font;
            selfPromoOznameni.text.fontSize = velikostFontOznameni;
            selfPromoOznameni.rychlostAnimace = rychlostAnimace;
            selfPromoOznameni.rozsahAnimace = rozsahAnimace;
            oznameni.SetActive(false);
        }

        referencniVyska = (int)scaler.referenceResolution.y;
        tr = transform;

        // Skips the download when offline or when an earlier instance already loaded the list.
        if (Application.internetReachability != NetworkReachability.NotReachable && !dataNactena) 
		{
			StartCoroutine ("NactiData");
		}
    }

	IEnumerator NactiData()
	{
		WWW www = new WWW (dataUrl);

		// Wait for <url> response
		yield return www;

		dataTxt = www.text;

		//nejrychlejsi reseni rozparsovani
		radky = dataTxt.Split (char.Parse("\n"));
		pocetPolozek = radky.Length;

		// GetInt gives 0 for a never-set key, so the first run only records the count and shows no
		// notice.
		int predchoziPocetPolozek = PlayerPrefs.GetInt ("selfPromoPocetPolozek");

		if (!Application.isEditor) {
			debugNovaHra = false;
		}

		// && binds tighter than ||, so the flag is set when a stored count exists and the list
		// grew (stored 5, now 6 lines), or whenever debugNovaHra is on, which only the editor
		// keeps.
		if (predchoziPocetPolozek != 0 && pocetPolozek > predchoziPocetPolozek || debugNovaHra) {
			PlayerPrefs.SetInt ("selfPromoZobrazNovaHra", 1);
			print ("SelfPromo: Pribyly nove hry");
		}

		// The flag persists in PlayerPrefs, so the notice returns on later runs until Proved
		// clears it.
		if (PlayerPrefs.GetInt ("selfPromoZobrazNovaHra") == 1 && oznameni != null) {
			oznameni.SetActive (true);
		}

		// Counts of 0 or 1 are not saved, so an empty or one-line response leaves the stored count
		// as it was.
		if (pocetPolozek > 1) {
			PlayerPrefs.SetInt ("selfPromoPocetPolozek", pocetPolozek);

		}

		// dataNactena becomes true only without a download error; otherwise ZobrazPanelIkonek
		// keeps polling while the loading text reports the server.
		if (string.IsNullOrEmpty (www.error)) {
			dataNactena = true;
			print ("SelfPromo: Nacteno");

		} else {
			textLoading.text = "SERVER IS UNAVAILABLE";
		}
	}


	public void Proved()
	{
		// Opening the list in either mode counts as seeing the new games, so the notice flag is
		// cleared first.
		PlayerPrefs.SetInt("selfPromoZobrazNovaHra", 0);

		if (KonfigurujJoystickyNastaveni.MamDesktop ()) {

			switch (chovaniDesktop) {
			case ChovaniProvedeni.SeznamHer:
				ZobrazSeznamHer ();
				break;

			case ChovaniProvedeni.ZobrazWeb:
				ZobrazWeb ();
				break;
			}
		} else {
			switch (chovaniMobilni) {
			case ChovaniProvedeni.SeznamHer:
				ZobrazSeznamHer ();
				break;

			case ChovaniProvedeni.ZobrazWeb:
				ZobrazWeb ();
				break;
			}
		}
	}

	void ZobrazSeznamHer()
	{
		panelManager.ZobrazPanel (panelSelfpromo);
		foreach (GameObject schovanaVec in schovejPriZobrazeni) {
			schovanaVec.SetActive (false);
		}

		// Re-armed here because ProvedZpet clears it when the panel is left.
		muzuNacitatIkonky = true;
		if (Application.internetReachability != NetworkReachability.NotReachable) {
			// The first opening builds icons; later openings reactivate the ones ProvedZpet kept
			// hidden.
			if (!ikonkyNacteny) {
				textLoading.gameObject.SetActive (true);
				StartCoroutine ("ZobrazPanelIkonek");
				if (oznameni != null) {
					oznameni.SetActive (false);
				}
			} else {
				foreach (Transform ikonka in ikonky) {
					ikonka.gameObject.SetActive (true);
				}
				print ("SelfPromo: Ikonky byly nacteny drive");
			}
		} else {
			textLoading.gameObject.SetActive (true);
			textLoading.text = "NO INTERNET CONNECTION";
		}
	}

	void ZobrazWeb()
	{
		if (KonfigurujJoystickyNastaveni.MamDesktop ()) {
			// Desktop opens the page in a new browser tab through ExternalEval JavaScript; other
			// platforms use OpenURL, with the editor treated like Android.
			Application.ExternalEval ("" +
				"window.open('"	+ webDesktop
				+ "','_blank');");
			print ("SelfPromo: Oteviram store Desktop");
		} else if (Application.isEditor || Application.platform == RuntimePlatform.Android) {
			Application.OpenURL (webAndroid);
			print ("SelfPromo: Oteviram store Android");

		} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
			Application.OpenURL (webIphone);
			print ("SelfPromo: Oteviram store iPhone");
		}
	}

	IEnumerator ZobrazPanelIkonek()
	{
        // Waits in half seconds until the list has arrived, so the icons are built from it.
        while (!dataNactena)
        {
            yield return new WaitForSeconds(0.5f);
        }
		for (int i = 0; i < pocetPolozek; i++) 
		{
			// Started by name, so ProvedZpet can stop the pending downloads.
			StartCoroutine ("VytvorIkonku", i);
		}
		// Restarted by name so an earlier sizing run cannot overlap this one.
		StopCoroutine ("NastavSpravneVelikost");
		StartCoroutine ("NastavSpravneVelikost");
	}
		
    public static string[] radky = null;

	IEnumerator VytvorIkonku (int jakaPolozka)
	{
		//parsovno manualne
		string[] sloupce = radky [jakaPolozka].Split (char.Parse(";"));

		// Lines with under four columns, or whose title equals nezobrazujHru ignoring case, make
		// no icon and are not counted.
		if (sloupce.Length < 4 || (sloupce [1].ToUpper ()) == nezobrazujHru.ToUpper ()) {
			yield return 0;
		} else {
            // Incremented before the first yield, so all counts are final by the time
            // NastavSpravneVelikost runs.
            pocetZobrazenychPolozek++;
			textLoading.text = "LOADING";

			WWW www = new WWW (sloupce [0]);
			// Wait for response
			yield return www;

			// Checked after the download because ProvedZpet may have cleared it meanwhile.
			if (muzuNacitatIkonky) {
				Transform instancovanaIkonka = Instantiate (selfPromoIkonkaPrefab);
				instancovanaIkonka.SetParent (tr);
				ikonky.Add (instancovanaIkonka);

				Texture ikonka = www.texture;
				SelfPromoIkonka selfPromoIkonka = instancovanaIkonka.GetComponent<SelfPromoIkonka> ();

				selfPromoIkonka.ikonka.texture = ikonka;
				selfPromoIkonka.text.font = font;

				if (nadpisUpper) {
					// Unity rich-text size tags set the title size; with velikostNadpisu 30 the
					// text starts "<size=30>TITLE</size>" and a newline, then the description in
					// its own size.
					selfPromoIkonka.text.text = "<size=" + velikostNadpisu + ">" + sloupce [1].ToString().ToUpper() + "</size>\n";	//konverze na upper case
				} else {
					selfPromoIkonka.text.text = "<size=" + velikostNadpisu + ">" + sloupce [1].ToString() + "</size>\n";				//bez konverze	
				}
				if (popisUpper) {
					selfPromoIkonka.text.text += "<size=" + velikostPopisku + ">" + sloupce [2].ToString().ToUpper() + "</size>";	//konverze na upper case
				} else {
					selfPromoIkonka.text.text += "<size=" + velikostPopisku + ">" + sloupce [2].ToString() + "</size>";				//bez konverze
				}

				selfPromoIkonka.animator.SetTrigger ("Animuj");
				selfPromoIkonka.webAdresa = sloupce [3].ToString ();
				print ("SelfPromo: Nacitam " + selfPromoIkonka.webAdresa);
			}
		}
	}

	IEnumerator NastavSpravneVelikost()
	{
		// The half-second wait is skipped only when exactly one line was rejected, such as a
		// trailing empty line.
		if (pocetZobrazenychPolozek + 1 != pocetPolozek) {
			yield return new WaitForSeconds (0.5f);
		}

		//pomerove dopocitam velikost, aby ikonky sedely pres sirku 4 polozky pro Full-HD: 1920/4 = 480
		int vyslednaVyska = referencniVyska / 4;

		//zjistim dolni bound
		int bottomRect;
		//pokud je zastaveno na 2 polozkach, chci zobrazit 2 celou plochu, proto dopocitavam jinak
		if (pocetZobrazenychPolozek == 2) {
			// With two icons and a reference height of 1080 this is -540, so the panel's bottom
			// edge moves up by half the height.
			bottomRect = referencniVyska / 2 * -1;
		} else {
			// Example: height 1080 gives rows of 270; 6 icons give (6-4)*270 = 540 and offsetMin.y
			// -540, growing the panel two rows downward, while 3 icons give +270 and shrink it.
			bottomRect = (pocetZobrazenychPolozek - 4) * vyslednaVyska;
		}

		if (zvetsujPanelVertikalne) 
		{
			panelIkonek.offsetMin = new Vector2 (panelIkonek.offsetMin.x, -bottomRect);
		}

		// Marks the icons as built so ProvedZpet hides rather than destroys them.
		ikonkyNacteny = true;

		if (dataNactena) {
			textLoading.text = string.Empty;
			textLoading.gameObject.SetActive (false);
		}
	}

	public void ProvedZpet()
	{
		// Cleared before stopping so any download still returning skips instantiation.
		muzuNacitatIkonky = false;
		StopCoroutine ("ZobrazPanelIkonek");
		StopCoroutine ("VytvorIkonku");
		StopCoroutine ("NastavSpravneVelikost");

		// A finished set is kept hidden for reuse; a partial set is destroyed and the counter
		// reset so the next opening rebuilds from scratch.
		if (ikonkyNacteny) {
			foreach (Transform ikonka in ikonky) {
				ikonka.gameObject.SetActive (false);
			}
		} else {
			foreach (Transform ikonka in ikonky) {
				Destroy (ikonka.gameObject);
			}
			ikonky.Clear ();
			pocetZobrazenychPolozek = 0;
		}
		textLoading.text = string.Empty;
		textLoading.gameObject.SetActive (false);

		panelManager.ZobrazMinulyPanel ();
		foreach (GameObject schovanaVec in schovejPriZobrazeni) {
			schovanaVec.SetActive(true);
		}
	}
}
