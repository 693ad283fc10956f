using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Hides the objects in schovejGameObject and shows those in zobrazGameObject when configured
/// checks match. The omezeni entries can block everything first.
/// </summary>
public class GUISchovejKdyz : MonoBehaviour
{
	[Space(10)]
	public string poznamka;

	public enum AutoProvadeni 
	{ 
		Vypnuto, 			//Nedochazi k samovolnemu testu
		Awake, 				//Provede test pri vytvoreni objektu, v Awaku
		Start, 				//Provede test pri startu hry, ve Startu
		OnEnable			//Provede test pri kazde aktivaci objektu, v OnEnable
	};
	
	[Header("Nastaveni")]
	public AutoProvadeni autoProvadeni;							//Urcuje, kdy se provede test samovolne. Libovolne jinak se provadi pres Proved()
															
	public enum Omezeni 
	{ 
		DesktopIgnoruj, 	//Schova se na Desktopu
		DesktopPouze, 		//Zobrazi se pouze na Desktopu
		VRIgnoruj,			//Schova se pri VR
		VRPouze,			//Zobrazi se pouze pri VR
		CardboardIgnoruj,	//Schova se pri Cardboard v2.0
		CardboardPouze,		//Zobrazi se pouze pri Cardboard v2.0
		SyvoNoIgnoruj,		//Schova se pri Mergu
		SyvoNoPouze,		//Zobrazi se pouze pri Mergu
		TVIgnoruj,			//Schova se v TV modu
		TVPouze				//Zobrazi se pouze v TV modu
	}
	
	[Tooltip("Hodi se pro Pocet nacteni sceny, Player Prefs nebo Gamepady pro VR")]
	public Omezeni[] omezeni;										
	[System.Serializable]
	public struct ZobrazGameObject
	{
		[Tooltip("Pouze popisek pro snadnou orientaci")]
		public string popis;				//  Pouze psanina, pro orientaci
		[Space(10)]
		public GameObject guiPrvek;				//  Zobrazi se, jakmile se podminky splni

		[Tooltip("Provede se pouze jednou, napriklad pro zobrazeni tutorialu")]
		public bool provedJednou;			//  Provede se pouze jednou - DOLAR
	
		[Tooltip("Pri provedeni zapauzuje hru, odpauzuje se dotykem nebo klavesou")]
		public bool zapauzuj;				//	Pozastavi hru, dalsi stisknuti klavesy nebo dotyk jej vypne - LIMIT
	}
	[Tooltip("Automaticky schova na zacatku, abych mohl mit vse zaple v GUI")]
	public ZobrazGameObject[] zobrazGameObject;								
	 
//////////////////////////////////////////////	 
	[Header("Internet")]
	[Space(10)]
	public bool neniInternet;			 	//  Schova objekt pokud neni dostupny internet
	public bool deaktivujKdyzNeniInternet;	//	Nenaklikny se, pokud neni k dispozici internet
	[Header("Platformy")]
	public bool jeToMobil;              	//  Schova objekt pokud se jedna o mobil
	
	public bool jeToIphone;             	//  Schova objekt pokud se jedna o Iphone
	public bool jeToAndroid;            	//  Schova objekt pokud se jedna o Android
	[Space(10)]
	public bool jeToWindowsStoreApps;   	//  Schova objekt pokud se jedna o WindowsStore
	public bool jeToWebGL;              	//  Schova objekt pokud se jedna o WebGL
	public bool jeToWebPlayer;          	//  Schova objekt pokud se jedna o WebPlayer
	[Space(10)]
	[Tooltip("Android TV neni skutecny test, jenom TV + Android")]
	public bool jeToAndroidTV;				//  Schova objekt pokud se jedna o Android TV
	public bool jeToTVOS;               	//  Schova objekt pokud se jedna o iOS TV
	[Space(10)]
	public PlatformyManager.Platforma[] platforma;	//  Schova objekt pokud se jedna o TV, ID.Net, Kongregate, atd
	[Header("VR")]
	public bool jeToVR;						//	Schova objekt pokud se jedna o jakekoliv VR
	public bool neniToVR;					//  Schova objekt pokud se nejedna o jakekoliv VR
	
	[Space(10)]
	public bool jeToNormalniVRJakakoliv;    //  Schova objekt pokud se jedna o jakekoliv normalni VR
	public VR_System.VR[] jeToNormalniVR;  	//  Schova objekt pokud se jedna o urcite normalni VR
	public bool neniToNormalniVRJakakoliv;  //  Schova objekt pokud se nejedna o jakekoliv normalni VR
	public VR_System.VR[] neniToNormalniVR;	//  Schova objekt pokud se nejedna o urcite normalni VR
	
	[Space(10)]
	public bool jeToVynucenaVRJakakoliv;   	//  Schova objekt pokud se jedna o jakekoliv vynucene VR
	public VR_System.VR[] jeToVynucenaVR;  	//  Schova objekt pokud se jedna o urcite vynucene VR
	public bool neniToVynucenaVRJakakoliv;  //  Schova objekt pokud se nejedna o jakekoliv vynucene VR
	public VR_System.VR[] neniToVynucenaVR;	//  Schova objekt pokud se nejedna o urcite vynucene VR
	
	[Header("Shield")]
	[Tooltip("Shield detekuje pouze pritomnost Shield ovladace, ale muze to byt i tablet")]
	public bool mamShield;					//  Schova objekt pokud je to Shield zarizeni
	public bool nemamShield;         		//  Schova objekt pokud neni to Shield zarizeni
	
	[Header("Gamepad")]
	public bool mamGamepad;					//  Schova objekt pokud je pripojeny gamepad
	public bool nemamGamepad;         		//  Schova objekt pokud neni pripojeny gamepad

	[Header("Everyplay")]
	public bool kdyzNeniPodporaEveryplay;	//  Schova objekt pokud se nejedna o implementaci Everyplay
	public bool deaktivujKdyzNeniPodporaEveryplay;	//	Nenaklikny se, pokud nemam podporu Everyplay
	
	/// <summary>
	/// With OR, every matching check runs the hide and show step again. With AND, platform, VR and
	/// gamepad checks only arm a flag, and the step runs when a PlayerPrefs or launch-count check
	/// matches afterwards.
	/// </summary>
	public enum Kombinace
	{
		OR,					//Vzdy plati prave jen jedna provedena metoda
		AND					//Schova pouze pri splneni VSECH PODMINEK
	}
	[Space(20)]
	public Kombinace kombinace;				//Jestli se maji schovavat metody v ruznych OR nebo se cely vysledek udela pri splneni necho AND

	[Header("Player Prefs")]
	[Space(10)]
	public bool testujPlayerPrefs;			//Schova objekt podle hodnoty v PlayerPrefs
	public bool encrypted;					//Zadana PlayerPrefs je zasifrovana
	
	public enum TypPromenne
	{
		Int,					//Promenna je typu Integer
		Float					//Promenna je typu Float
	}
	public TypPromenne typPromenne;			//Volba promenne testovane v PlayerPrefs
	[Space(10)]
	public string testovanyKlic;			//Klic v PlayerPrefs k testu na vyschovani GameObjectu
	public enum MoznostiPlayerPrefs
	{
		Rovno,				//promenna je rovna, schova objekt
		NeniRovno,			//promenna neni rovna, schova objekt
		Vetsi,				//promenna je vetsi, schova objekt
		Mensi				//promenna je mensi, schova objekt
	}	
	public MoznostiPlayerPrefs moznostiPlayerPrefs;		//Moznost testu
	public int testovanaHodnota;			//Hodnota vuci ktere se provadi test
	
	[Header("Pocet nacteni sceny")]
	public bool testujPocetNacteni;			//Schova objekt, pokud jsme spustili hru X-tkrat a vice
	public int pocetNacteni = 5;
	
	[Space(10)]
	public List<GameObject> schovejGameObject = new List<GameObject>();		//  GameObject, ktery se ma schovat, kdyz se nachazime na zarizeni	
	
	private string klicPocetNacteni = "guiSchovejKdyzPocetNacteni";
	
	[HideInInspector]
	public  bool provedeneno = false;			//Oznamuje, jestli tuhle operaci uz mam provedenou

	///////////////////////////// METODY  A OBSLUHA ///////////////////////////////////////////////////////
	bool zapauzovano;
	KonfigurujJoysticky konfigJoy;

	/// <summary>
	/// Init runs before the Awake check because it may move Awake execution to Start.
	/// </summary>
	void Awake() {
		Init();
		if(autoProvadeni==AutoProvadeni.Awake) Proved();
	}
	
	void Start() {
		if(autoProvadeni==AutoProvadeni.Start) Proved();
	}
	
	void OnEnable() {
		if(autoProvadeni==AutoProvadeni.OnEnable) Proved();
	}
	
	/// <summary>
	/// A timeScale of 0 does not stop Update, so this still polls for a key or touch while paused.
	/// </summary>
	void Update()
	{
		if(zapauzovano)
			if(konfigJoy.TestStiskuKlavesy() || Input.touchCount>0)
			{
				Time.timeScale = 1f;
				zapauzovano = false;
			}
	}

	//nastaveni metod a kontroly	
	void Init()
	{
		// When omezeni blocks, the fallback to self and the move out of Awake are both skipped.
		if(ChovaniOmezeni()) return;
			
		// With both lists empty, the component acts on its own object.
		if(schovejGameObject.Count+zobrazGameObject.Length==0)				//je uprava, aby nefungovalo GUISchovejKdyz bez prirazeneho GameObjectu,
			schovejGameObject.Add(this.gameObject);							//sam sebe, kdyz se nepriradil zadny jiny
		
		
		bool testVR = jeToVR || neniToVR || jeToNormalniVRJakakoliv || neniToNormalniVRJakakoliv || jeToVynucenaVRJakakoliv || neniToVynucenaVRJakakoliv || jeToNormalniVR.Length>0 || jeToVynucenaVR.Length>0 || neniToNormalniVR.Length>0 || neniToVynucenaVR.Length>0 ? true : false;
		if(testVR && autoProvadeni==AutoProvadeni.Awake)
		{
			// protoze VR_System jeste ve startu nemam nactene, nemuzu to provadet v Awake, ale az ve Start
			autoProvadeni = AutoProvadeni.Start;
			Debug.Log("<color=yellow>Autoprovadeni \""+this.gameObject.name+"\" nemuze byt v Awaku!</color>");
		}
	}
	
	//metoda, ktere se volaji provedci co se maji stat
	public void Proved()
	{
		if(ChovaniOmezeni()) return;
		if(neniInternet)
			if(Application.internetReachability==NetworkReachability.NotReachable)
				ZobrazSchovej();
		
		// Every object in schovejGameObject needs a Selectable component here.
		if(deaktivujKdyzNeniInternet)
			if(Application.internetReachability==NetworkReachability.NotReachable)
				foreach(GameObject g in schovejGameObject)
					g.GetComponent<Selectable>().interactable = false;
		
		if(jeToMobil && Application.isMobilePlatform)
			ZobrazSchovej();				//spust metodu, ktera provede akci, pokud se jedna o dane + sipsi

		if(jeToIphone) 
		{ }
		if(jeToAndroid && Application.platform==RuntimePlatform.Android)
			ZobrazSchovej();
		if(jeToWindowsStoreApps)
		{ }
		if(jeToWebGL) 
		{ }		
		if(jeToWebPlayer) 
		{ }		
		if(jeToAndroidTV && PlatformyManager._TV)
			ZobrazSchovej();
		if(jeToTVOS) 
		{ }		
		
		foreach(PlatformyManager.Platforma test in platforma)
			switch(test)
			{
				case PlatformyManager.Platforma.TV:
					if(PlatformyManager._TV) ZobrazSchovej();
				break;
				case PlatformyManager.Platforma.IDNet:
					if(PlatformyManager._IDNet) ZobrazSchovej();
				break;
				case PlatformyManager.Platforma.Kongregate:
					if(PlatformyManager._kongregate) ZobrazSchovej();
				break;
				case PlatformyManager.Platforma.SuperHry:
					if(PlatformyManager._superHry) ZobrazSchovej();
				break;				
			}
		
		
		if(jeToVR && VR_System.MamVR())
				ZobrazSchovej();
		if(neniToVR && !VR_System.MamVR())
				ZobrazSchovej();
				
		if(jeToNormalniVRJakakoliv && VR_System.MamNormalniVR())
			ZobrazSchovej();
		if(neniToNormalniVRJakakoliv && !VR_System.MamNormalniVR())
			ZobrazSchovej();
		
		if(jeToNormalniVR.Length>0)
		{
			// Any one matching entry triggers a single call.
			foreach(VR_System.VR vrTest in jeToNormalniVR)
				if(vrTest==VR_System._normalniVR)
				{
					ZobrazSchovej();
					break;
				}
		}
		
		if(neniToNormalniVR.Length>0)
		{
			bool nalezenoVR = false;
			// This fires only when the current normal VR is absent from the whole list.
			foreach(VR_System.VR vrTest in neniToNormalniVR)
				if(vrTest==VR_System._normalniVR)
				{
					nalezenoVR = true;
					break;
				}
			if(!nalezenoVR)
				ZobrazSchovej();
		}		
		
		if(jeToVynucenaVRJakakoliv && VR_System.MamVynucenouVR())
			ZobrazSchovej();
		if(neniToVynucenaVRJakakoliv && !VR_System.MamVynucenouVR())
			ZobrazSchovej();
		
		if(jeToVynucenaVR.Length>0)
		{
			foreach(VR_System.VR vrTest in jeToVynucenaVR)
			{
				if(vrTest==VR_System._vynucenaVR)
				{
					ZobrazSchovej();
					break;
				}
			}
		}
		
		if(neniToVynucenaVR.Length>0)
		{
			bool nalezenoVR = false;
			foreach(VR_System.VR vrTest in neniToVynucenaVR)
				if(vrTest==VR_System._vynucenaVR)
				{
					nalezenoVR = true;
					break;
				}
			if(!nalezenoVR)
				ZobrazSchovej();
		}				
		
		if(mamShield && KonfigurujJoystickyNastaveni.shield)
				ZobrazSchovej();
		if(nemamShield && !KonfigurujJoystickyNastaveni.shield)
				ZobrazSchovej();
		if(mamGamepad && KonfigurujJoystickyNastaveni.gamepad)
				ZobrazSchovej();
		if(nemamGamepad && !KonfigurujJoystickyNastaveni.gamepad)
				ZobrazSchovej();
				
		// The Everyplay checks act on this object itself, only when zobrazGameObject is empty, and
		// ignore kombinace. The editor exemption applies to hiding only.
		if(kdyzNeniPodporaEveryplay && !Application.isEditor && !Everyplay.IsSupported() && zobrazGameObject.Length==0)
			gameObject.SetActive(false);
		if(deaktivujKdyzNeniPodporaEveryplay && !Everyplay.IsSupported() && zobrazGameObject.Length==0)
			GetComponent<Selectable>().interactable = false;
		
		
		// PlayerPrefs and launch count are the secondary conditions. They must stay after the
		// primary checks, or AND never finds its flag armed.
		if(testujPlayerPrefs)
			if(VratVysledekPlayerPrefs(testovanyKlic))
				ZobrazSchovej(false);
		
		if(testujPocetNacteni)
		{
			// The key is built from names, e.g. object "Tip" hiding "Panel" gives "Tip_Panel".
			// Renaming resets the count, and equal names share one counter.
			klicPocetNacteni = this.gameObject.name.ToString();
			if(schovejGameObject.Count>0)
				klicPocetNacteni = klicPocetNacteni+"_"+schovejGameObject[0].name.ToString();
			if(zobrazGameObject.Length>0 && zobrazGameObject[0].guiPrvek!=null)
				klicPocetNacteni = klicPocetNacteni+"_"+zobrazGameObject[0].guiPrvek.name.ToString();
			
			// A missing key reads 0, so the first call stores 1. The count rises on every Proved
			// call, so with OnEnable it counts activations. With 5, the action fires on the fifth
			// call and every call after.
			PlayerPrefs.SetInt(klicPocetNacteni, PlayerPrefs.GetInt(klicPocetNacteni)+1);
			if(PlayerPrefs.GetInt(klicPocetNacteni) >= pocetNacteni)
			{
				ZobrazSchovej(false);
			}
		}

		// This is set even when nothing matched, but not when omezeni returned early.
		provedeneno = true;
	}//proved

	/// <summary>
	/// Per-instance AND flag, consumed by the first secondary condition that follows it.
	/// </summary>
	bool primarniPodminkaSplnena = false;
	//obsluha Zobrazeni / Schovani GameObjectu
	void ZobrazSchovej(bool primarniPodminka = true)
	{
		if(kombinace==Kombinace.AND)
		{
			if(primarniPodminka)
			{
				primarniPodminkaSplnena = true;
				return;
			}
			else if(primarniPodminkaSplnena)
				primarniPodminkaSplnena = false;
			else 
				return;
		}

		// Null entries are skipped.
		foreach(GameObject g in schovejGameObject)
			if(g!=null)
	            g.SetActive(false);
		
		
		foreach(ZobrazGameObject zGO in zobrazGameObject)
		{
			if(zGO.guiPrvek==null) continue;
			else if(zGO.provedJednou)
			{
				// The once flag is keyed by the shown object's name, so objects with the same name
				// share it.
				string playerPrefs = "guiSchovejKdyz_"+ zGO.guiPrvek.name.ToString();
				ProvedJednou(playerPrefs, zGO.guiPrvek);
			}
			else
				zGO.guiPrvek.SetActive(true);

			// Pausing happens only while the object shows, so a once-shown object pauses nothing later.
			if(zGO.zapauzuj && zGO.guiPrvek.activeSelf)
			{
				Time.timeScale = 0f;
				if(konfigJoy==null) konfigJoy = FindObjectOfType<KonfigurujJoysticky>();
				zapauzovano = true;
			}
		}
	}

	///toto je hlavni podminka pro zobrazeni, schovani nebo zapauzovani hry
	bool ChovaniOmezeni()
	{
		// The first matching restriction blocks everything; an empty array blocks nothing.
		foreach(Omezeni pr in omezeni)
		{
			if(pr==Omezeni.DesktopIgnoruj && KonfigurujJoystickyNastaveni.MamDesktop()) return true;
			else if(pr==Omezeni.DesktopPouze && !KonfigurujJoystickyNastaveni.MamDesktop()) return true;
		
			else if(pr==Omezeni.TVIgnoruj && PlatformyManager._TV) return true;
			else if(pr==Omezeni.TVPouze && !PlatformyManager._TV) return true;
			
			else if(pr==Omezeni.VRIgnoruj && VR_System.MamVR()) return true;
			else if(pr==Omezeni.VRPouze && !VR_System.MamVR()) return true;

			else if(pr==Omezeni.CardboardIgnoruj && VR_System.MamVR(VR_System.VR.Cardboard)) return true;
			else if(pr==Omezeni.CardboardPouze && !VR_System.MamVR(VR_System.VR.Cardboard)) return true;

			else if(pr==Omezeni.SyvoNoIgnoruj && VR_System.MamVR(VR_System.VR.SyvoNo)) return true;
			else if(pr==Omezeni.SyvoNoPouze && !VR_System.MamVR(VR_System.VR.SyvoNo)) return true;
		}
		return false;
	}
	
	//Podminka provedJednou		
	void ProvedJednou(string playerPrefs, GameObject g)
	{
		// bude viditelne pouze jednou - Dolar
		if(PlayerPrefs.GetInt(playerPrefs)!=1)
		{
			// The flag is stored before showing and never cleared here, so later runs leave the
			// object as it is.
			PlayerPrefs.SetInt(playerPrefs, 1);
			g.SetActive(true);
		}
	}
	
	//vrati podminku vysledku PlayerPrefs
	bool VratVysledekPlayerPrefs(string playerPrefsKlic)
	{
		// A key that was never saved reads as 0 in every comparison below. A type and option pair
		// that matches nothing returns false.
		if(encrypted)
		{
			if(typPromenne==TypPromenne.Int)				//kdyz je zasifrovana a to jeste INT
				switch(moznostiPlayerPrefs)
				{
				case MoznostiPlayerPrefs.Rovno:
					if(EncryptedPlayerPrefs.GetInt(playerPrefsKlic) == testovanaHodnota)
						return true;
					break;
					
				case MoznostiPlayerPrefs.NeniRovno:
					if(EncryptedPlayerPrefs.GetInt(playerPrefsKlic) != testovanaHodnota)
						return true;
					break;
					
				case MoznostiPlayerPrefs.Vetsi:
					if(EncryptedPlayerPrefs.GetInt(playerPrefsKlic) > testovanaHodnota)
						return true;
					break;
					
				case MoznostiPlayerPrefs.Mensi:
					if(EncryptedPlayerPrefs.GetInt(playerPrefsKlic) < testovanaHodnota)
						return true;
					break;
				}
			
			if(typPromenne==TypPromenne.Float)				//kdyz je zasifrovana a to jeste FLOAT
				switch(moznostiPlayerPrefs)
				{
				case MoznostiPlayerPrefs.Rovno:
					// The float is truncated toward zero before comparing, so a stored 2.9 equals
					// 2 and −0.5 becomes 0.
					if((int)EncryptedPlayerPrefs.GetFloat(playerPrefsKlic) == testovanaHodnota)
						return true;
					break;
					
				case MoznostiPlayerPrefs.NeniRovno:
					if((int)EncryptedPlayerPrefs.GetFloat(playerPrefsKlic) != testovanaHodnota)
						return true;
					break;
					
				case MoznostiPlayerPrefs.Vetsi:
					if((int)EncryptedPlayerPrefs.GetFloat(playerPrefsKlic) > testovanaHodnota)
						return true;
					break;
					
				case MoznostiPlayerPrefs.Mensi:
					if((int)EncryptedPlayerPrefs.GetFloat(playerPrefsKlic) < testovanaHodnota)
						return true;
					break;
				}			
		}// playerpref je zasifrovana
		else
		{
			if(typPromenne==TypPromenne.Int)				//kdyz neni zasifrovana, ale je to Int
				switch(moznostiPlayerPrefs)
				{
				case MoznostiPlayerPrefs.Rovno:
					if(PlayerPrefs.GetInt(playerPrefsKlic) == testovanaHodnota)
						return true;
					break;
					
				case MoznostiPlayerPrefs.NeniRovno:
					if(PlayerPrefs.GetInt(playerPrefsKlic) != testovanaHodnota)
						return true;
					break;
					
				case MoznostiPlayerPrefs.Vetsi:
					if(PlayerPrefs.GetInt(playerPrefsKlic) > testovanaHodnota)
						return true;
					break;
					
				case MoznostiPlayerPrefs.Mensi:
					if(PlayerPrefs.GetInt(playerPrefsKlic) < testovanaHodnota)
						return true;
					break;
				}
			
			if(typPromenne==TypPromenne.Float)				//kdyz neni zasifrovana, ale je to float
				switch(moznostiPlayerPrefs)
				{
				case MoznostiPlayerPrefs.Rovno:
					if((int)PlayerPrefs.GetFloat(playerPrefsKlic) == testovanaHodnota)
						return true;
					break;
					
				case MoznostiPlayerPrefs.NeniRovno:
					if((int)PlayerPrefs.GetFloat(playerPrefsKlic) != testovanaHodnota)
						return true;
					break;
					
				case MoznostiPlayerPrefs.Vetsi:
					if((int)PlayerPrefs.GetFloat(playerPrefsKlic) > testovanaHodnota)
						return true;
					break;
					
				case MoznostiPlayerPrefs.Mensi:
					if((int)PlayerPrefs.GetFloat(playerPrefsKlic) < testovanaHodnota)
						return true;
					break;
				}			
		}// kdyz neni zasifrovana
		
		
		return false;
	}	
	
} //GUISchovejKdyz
