/*
 * Chooses between two sets of actions based on platform conditions. When the conditions hold, it
 * shows zobraz, hides schovej, makes interaktivuj interactable and deinteraktivuj not; otherwise
 * it does the same with the Nesplneno lists. Conditions form an OR of PodminkyKombinace groups,
 * each an AND of entries that can be negated, and TestPodminky maps each entry to a platform
 * check. Proved runs when called or at the lifecycle point in autoProvadeni, and returns the
 * result. With testujNacteni it first counts runs in PlayerPrefs and changes nothing until
 * pocetNacteni is reached.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class GUIZobrazSchovej : MonoBehaviour {

    //Nastaveni
	[Header("Provadeni")]
    public AutoProvadeni autoProvadeni;
    
    [Header("Pocet nacteni")]
    [Tooltip("Pokud neni splneno, nepusti dal\nVygeneruje key: jmeno GO + prvni prvky pro schovani a zobrazeni")]
    public bool testujNacteni;
    [Tooltip("Funguje jako OR")]
    [Header("Podminky")]
    public PodminkyKombinace[] podminky;
    [Range(1, 10)]
    [Tooltip("Od kolikateho nacteni se podminky zacnou provadet")]
    public int pocetNacteni = 5;

    //Splneno podminky
    [Header("Splneno")]
    public List<GameObject> zobraz = new List<GameObject>();
    public List<GameObject> schovej = new List<GameObject>();
    public List<Selectable> interaktivuj = new List<Selectable>();
    public List<Selectable> deinteraktivuj = new List<Selectable>();

    //Nesplneno podminky
    [Header("Nesplneno")]
    public List<GameObject> zobrazNesplneno = new List<GameObject>();
    public List<GameObject> schovejNesplneno = new List<GameObject>();
    public List<Selectable> interaktivujNesplneno = new List<Selectable>();
    public List<Selectable> deinteraktivujNesplneno = new List<Selectable>();

//--------------------------------------------------------------------------

    [System.Serializable]
    public class PodminkyKombinace
    {
        public string popis;

        [Header("AND")]
        public PodminkyNegace[] podminky;
    }

    [System.Serializable]
    public class PodminkyNegace
    {
        public bool negace;
        public Podminky podminka;
    }

    /// <summary>
    /// Unity stores these as their numbers in serialized fields, so changing a value changes saved
    /// selections.
    /// </summary>
    public enum Podminky
    {
		Ovladac = 0, //-na PC

		TV = 100, //ATV + AppleTV

		AndroidTV = 200,
		AppleTV = 300,

		VR = 400,
        SyvoNo = 500,

		Gyroscope = 600,

		Desktop = 700,
		WebGL = 800,

		IDNet = 900,
		Kongregate = 1000,
		SuperHry = 1050,

		Mobil = 1100, //android + ios

		Android = 1200,
		iOS = 1300,
    }

    public enum AutoProvadeni
    {
        Vypnuto,
        Awake,
        Start,
        OnEnable,
        OnDisable,
    }

//--------------------------------------------------------------------------

    public bool Proved()
    {
        bool nastav = false;

        // An empty podminky array counts as always true, so the Splneno lists apply.
        if (podminky.Length == 0)
            nastav = true;

        //pocitadlo dalsiho nacteni
        if(testujNacteni)
        {
			// Counting from OnEnable or OnDisable would add one per activation, so this only warns
			// and still counts.
			if(autoProvadeni == AutoProvadeni.OnEnable || autoProvadeni == AutoProvadeni.OnDisable)
				print("Pro spravne pocitani nesmi byt OnEnable / OnDisable !");

			// Example key: object Menu with zobraz[0] Rate and schovej[0] Logo gives
			// "Menu_Rate_Logo".
			var klicPocetNacteni = gameObject.name.ToString();

			if(zobraz.Count > 0)
				klicPocetNacteni += "_" + zobraz[0].name.ToString();

			if(schovej.Count > 0)
				klicPocetNacteni += "_" + schovej[0].name.ToString();

            // The count rises before the check, so with pocetNacteni 5, runs one to four return
            // early and the fifth run onward applies the lists. An early return touches no list,
            // and it returns true only if podminky is empty.
            PlayerPrefs.SetInt(klicPocetNacteni, PlayerPrefs.GetInt(klicPocetNacteni) + 1);

            if (PlayerPrefs.GetInt(klicPocetNacteni) < pocetNacteni)
				return nastav;
        }
        
        foreach (var skupina in podminky)
        {
            foreach (var podminkaNegace in skupina.podminky)
            {
                // Each entry overwrites nastav, so a group ends true only when every entry passed.
                // An empty group leaves it false, because a true value would already have ended
                // the outer loop.
                nastav = TestPodminky(podminkaNegace.podminka);
                // Example: a negated VR entry passes when VR_System.MamVR() is false.
                nastav = podminkaNegace.negace ? (!nastav) : nastav;

                if (nastav == false)
                    break;
            }

            // The first passing group stops the search, which makes the groups an OR.
            if (nastav)
                break;
        }

        if (nastav)
        {
            foreach (var go in zobraz)
            {
                // Null checks skip unassigned or destroyed entries in every list.
                if (go != null)
                    go.SetActive(true);
            }

            foreach (var go in schovej)
            {
                if (go != null)
                    go.SetActive(false);
            }

            foreach (var selectable in interaktivuj)
            {
                if (selectable != null)
                    selectable.interactable = true;
            }

            foreach (var selectable in deinteraktivuj)
            {
                if (selectable != null)
                    selectable.interactable = false;
            }
        }
        else
        {
            foreach (var go in zobrazNesplneno)
            {
                if (go != null)
                    go.SetActive(true);
            }

            foreach (var go in schovejNesplneno)
            {
                if (go != null)
                    go.SetActive(false);
            }

            foreach (var selectable in interaktivujNesplneno)
            {
                if (selectable != null)
                    selectable.interactable = true;
            }

            foreach (var selectable in deinteraktivujNesplneno)
            {
                if (selectable != null)
                    selectable.interactable = false;
            }
        }

		return nastav;
    }

    bool TestPodminky(Podminky podminka)
    {
        // Each case returns true only when its check passes; every other path, including cases
        // with no check, ends in false.
        switch (podminka)
        {
			case Podminky.Ovladac:
				if(KonfigurujJoystickyNastaveni.MamOvladac())
					return true;
                break;

            case Podminky.TV:
				if(PlatformyManager._TV)
					return true;
                break;

			case Podminky.AndroidTV:
				if(PlatformyManager._TV)
					return true;
				break;

			case Podminky.AppleTV:
				break;

			case Podminky.VR:
				if(VR_System.MamVR())
					return true;
				break;

			case Podminky.SyvoNo:
				if(VR_System.MamVR(VR_System.VR.SyvoNo))
					return true;
				break;

			case Podminky.Gyroscope:
				if(SystemInfo.supportsGyroscope)
					return true;
				break;

			case Podminky.Desktop:
				if (KonfigurujJoystickyNastaveni.MamDesktop())
					return true;
				break;

			case Podminky.WebGL:
				break;

			case Podminky.IDNet:
				if (PlatformyManager._IDNet)
					return true;
				break;

			case Podminky.Kongregate:
				if (PlatformyManager._kongregate)
					return true;
				break;

			case Podminky.SuperHry:
				if (PlatformyManager._superHry)
					return true;
				break;

			case Podminky.Mobil:
				if (!PlatformyManager._TV)
					return true;
				break;

			case Podminky.Android:
				if(!PlatformyManager._TV)
					return true;
				break;

			case Podminky.iOS:
				break;
        }

        return false;
    }

//--------------------------------------------------------------------------

	void Awake()
	{
		if (autoProvadeni == AutoProvadeni.Awake)
			Proved();
	}

    void Start()
    {
        if (autoProvadeni == AutoProvadeni.Start)
            Proved();
    }

    void OnEnable()
    {
        if (autoProvadeni == AutoProvadeni.OnEnable)
            Proved();
    }

    void OnDisable()
    {
        // In this mode the lists are applied as the object becomes inactive or is destroyed.
        if (autoProvadeni == AutoProvadeni.OnDisable)
            Proved();
    }
}
