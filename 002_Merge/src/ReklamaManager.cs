/*
 * Decides when an interstitial ad is preloaded and shown, counting qualifying scene loads on one
 * object that persists across scenes. Start builds reklamaPouzita from the Inspector arrays, then
 * applies any stored deactivation. Each scene load that passes TestObecny increments
 * reklamaPocetSpusteni and calls CachujReklamu, which walks the list with the jakaReklamaCache
 * cursor. Each result comes back through NastavDostupnostReklamy, which moves on to the next entry
 * unless one became Dostupna. ZobrazReklamu walks a separate cursor, jakaReklama, skipping
 * Nedostupna entries, and ReklamaZobrazena records a shown ad so that entry is cached again next
 * time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ChartboostSDK;
using UnityEngine.SceneManagement;

/// <summary>
/// Tento skript spravuje porad reklamy
/// </summary>
public class ReklamaManager : MonoBehaviour
{
    /// <summary>
    /// When true, TestObecny fails, so CachujReklamu and ZobrazReklamu return at once; Awake,
    /// AktivaceDeaktivaceReklamy and NastavDeaktivaci can also set it.
    /// </summary>
    [Header("Reklama nastaveni")]
    public bool deaktivuj = false;


    /// <summary>
    /// Selects how sceny is read in TestObecny: Vyloucene blocks ads in the listed scenes, and
    /// Zahrnute allows them only in the listed scenes.
    /// </summary>
    [Tooltip("Vyloucene - Nebude se pocitat\nZahrnute - Bude se pocitat pouze tam")]
    [Space(10)]
    public TypVylouceni typVylouceni;

    [Space(10)]
    public ReklamaTyp[] reklama;    //reklama
    public ReklamaTyp[] reklamaVR;  //reklama pro VR

    /// <summary>
    /// With the default Vyloucene mode, a scene named "Init" never counts or gets ads.
    /// </summary>
    public string[] sceny = { "Init" };
    /// <summary>
    /// Result of TestObecny from the latest scene load; CachujReklamu and ZobrazReklamu check it
    /// first, so calls made before any qualifying load do nothing.
    /// </summary>
    bool testObecny = false;



    /// <summary>
    /// Reset on each qualifying scene load and set by ReklamaZobrazena, so TestZobrazeni allows at
    /// most one recorded show per scene.
    /// </summary>
    bool reklamaBylaZobrazena = false;
    bool reklamaZobrazenaDriveCache = false; //reklama byla zobrazena pri minulem kole (cacheMetoda)
    bool reklamaZobrazenaDrive = false;      //reklama byla zobrazena pri minulem kole (Ost metoda)



    /// <summary>
    /// Counts only scene loads that passed TestObecny, starting from 1 after the first one; both
    /// the cache and the show timing compare against it.
    /// </summary>
    int reklamaPocetSpusteni = 0;            //pocet spusteni scen


    /// <summary>
    /// When false, OnLevelWasLoaded resets both cursors, so every scene starts from the first
    /// network; when true, the next attempt continues after the last network used.
    /// </summary>
    [Space(10)]
    [Tooltip("Pri dalsim volani, pokracuje v dalsi reklame")]
    public bool pokracujDalsiReklamou = true;

    /// <summary>
    /// Index into reklamaPouzita of the last entry tried for caching; -1 means the next
    /// CachujReklamu starts at entry 0.
    /// </summary>
    int jakaReklamaCache = -1;                

    /// <summary>
    /// Index of the last entry tried for showing, kept apart from the cache cursor; -1 means the
    /// next ZobrazReklamu starts at entry 0.
    /// </summary>
    int jakaReklama = -1;                    



    /// <summary>
    /// Ads are shown on these counts and cached on count 1 and on each value plus one; with {3, 9},
    /// caching runs on loads 1, 4 and 10, and showing on loads 3 and 9.
    /// </summary>
    [Space(10)]
    [Tooltip("Pri kolikatem spusteni sceny se zobrazi reklama")]
    [Range(1, 50)]
    public int[] kdyZobrazit = { 3, 9 };


    /// <summary>
    /// Percentage chance that a simulated cache in the editor reports Dostupna; at 0 it never does.
    /// </summary>
    [Range(0, 100)]
    [Header("Debug")]
    [Tooltip("Nastavuje dostupnost reklamy")]
    public float dostupnost = 50;


    /// <summary>
    /// Do this list will be all Reklama Nastaveni
    /// </summary>
    List<ReklamaNastaveni> reklamaPouzita = new List<ReklamaNastaveni>();


   
    /// <summary>
    /// Naplni list reklamaPouzita
    /// </summary>
    public void InitReklama()
    {
        // Clearing first keeps a repeated InitReklama from adding every network a second time.
        reklamaPouzita.Clear();

        if (VR_System.MamVR())
        {
            if (reklamaVR.Length > 1)
            {
                Debug.Log("<color=red>ReklamaManager: Pro VR se muze pouzit pouze jedna reklama, dalsi se nikdy nezavolaji</color>");
            }


            // Because of the break, only the first VR entry is ever added.
            foreach (ReklamaTyp r in reklamaVR)
            {
                ReklamaNastaveni temp = new ReklamaNastaveni(r, ReklamaNastaveni.DostupnostReklamy.Nedostupna);
                reklamaPouzita.Add(temp);

                break;
            }
        }
        else
        {
            foreach (ReklamaTyp r in reklama)
            {
                ReklamaNastaveni temp = new ReklamaNastaveni(r, ReklamaNastaveni.DostupnostReklamy.Nedostupna);
                reklamaPouzita.Add(temp);
            }
        }

        


        // Counter and cursors restart with the new list so old indexes cannot point past its end.
        reklamaPocetSpusteni = 0;

        jakaReklama = -1;
        jakaReklamaCache = -1;

        print("ReklamaManager: Init");
    }



    /// <summary>
    /// Pouze trvale deaktivuje Reklama manager pro aktualni hru
    /// </summary>
    public void NastavDeaktivaci()
    {
        // Sets the flag for this run and stores it, so on later launches AktivaceDeaktivaceReklamy
        // reads it and deactivates again.
        deaktivuj = true;
        EncryptedPlayerPrefs.SetInt("reklamaManagerInterDeaktivace", 1);

        print("ReklamaManager: Bude do priste deaktivovana");
    }


    /// <summary>
    /// Vrati true, pokud je nejaka reklama zobrazena
    /// </summary>
    /// <returns></returns>
    public bool JeReklamaZobrazena()
    {
        // Either SDK showing an ad counts; TestZobrazeni uses this so a second ad is not opened
        // over one already on screen.
        if (UnityEngine.Advertisements.Advertisement.isShowing)
        {
            print("ReklamaManager: Je zobrazena reklama, tlacitko nefunguje");
            return true;
        }
        if (Chartboost.isImpressionVisible())
        {
            print("ReklamaManager: Je zobrazena reklama, tlacitko nefunguje");
            return true;
        }

        return false;
    }






    

    void Awake()
    {
        // The object survives scene loads, which keeps the counter, cursors and flags across the
        // whole game.
        DontDestroyOnLoad(gameObject);

        if(deaktivuj == false)
        {
            // With both arrays empty, there is nothing to cache or show, so the manager turns
            // itself off.
            if(reklama.Length + reklamaVR.Length == 0)
            {
                deaktivuj = true;
                Debug.Log("<color=yellow>RM: Nebyla nastavena reklama, deaktivuji!</color>");
            }
        }
        
    }

    // Use this for initialization
    void Start ()
    {
        // InitReklama must run before the deactivation check so the list exists even when ads end
        // up disabled.
        InitReklama();
        AktivaceDeaktivaceReklamy();
	}



    /// <summary>
    /// Pokud je reklama povolena pro scenu, zkusi se nacachovat
    /// </summary>
    void OnLevelWasLoaded()
    {
        // Stored so later CachujReklamu and ZobrazReklamu calls in this scene reuse the same
        // decision.
        testObecny = TestObecny();

        if (testObecny)
        {
            reklamaBylaZobrazena = false;

            //Nastavi pocitadlo reklam na pomoci priste
            if (pokracujDalsiReklamou == false)
            {
                jakaReklamaCache = -1;
                jakaReklama = -1;
            }

            // Incremented after TestObecny, so VsechnyReklamyZobrazeny in that test sees the count
            // of the previous load.
            reklamaPocetSpusteni++;

            string textKdy = string.Empty;
            foreach (int i in kdyZobrazit)
            {
                textKdy += i.ToString() + ", ";
            }

            print("ReklamaManager: Spusteno | " + reklamaPocetSpusteni.ToString() + " |  " + textKdy);

            // Caching starts on load; TestCache then decides whether this count is a caching
            // count.
            CachujReklamu();
        }
    }


    bool TestObecny()
    {
        if (deaktivuj == true)
        {
            print("ReklamaManager: Deaktivovano");
            return false;
        }


        string jmenoSceny = SceneManager.GetActiveScene().name;


        // Scene names are compared exactly; a match anywhere in sceny decides the result.
        if (typVylouceni == TypVylouceni.Vyloucene)
        {
            foreach (string s in sceny)
            {
                if (jmenoSceny == s)
                {
                    print("ReklamaManager: Vyloucena scena | " + s);
                    return false;
                }
            }
        }
        else if (typVylouceni == TypVylouceni.Zahrnute)
        {
            bool nasel = false;

            foreach (string s in sceny)
            {
                if (jmenoSceny == s)
                {
                    nasel = true;
                    break;
                }
            }

            if (!nasel)
            {
                print("ReklamaManager: Scena neni zahrnuta | " + jmenoSceny);
                return false;
            }
        }




        // Keyboard control disables ads only outside VR.
        if (KonfigurujJoystickyNastaveni.MamKlavesoveOvladani() == true)
        {
            // VR je edice pouzivajici klavesy, proto se neda rozlisit reklama zobrazena na klavese
            if (VR_System.MamVR() == false)
            {
                print("ReklamaManager: Na klavesach deaktivovana");
                return false;
            }
        }

        // Stops once no kdyZobrazit value is still ahead of the counter.
        if (VsechnyReklamyZobrazeny())
        {
            print("ReklamaManager: Vsechny reklamy uz byly zobrazeny");
            return false;
        }

        return true;
    }

    /// <summary>
    /// Aktivuje/Deaktivuje reklamu pokud je potreba
    /// Dle kontrol dane hry
    /// </summary>
    public void AktivaceDeaktivaceReklamy()
    {
        // A stored 1 from NastavDeaktivaci takes priority; otherwise TV platforms are also
        // deactivated.
        if (EncryptedPlayerPrefs.GetInt("reklamaManagerInterDeaktivace") == 1)
        {
            print("ReklamaManager: Deaktivovana trvale");
            deaktivuj = true;
        }
        else if (PlatformyManager._TV == true)
        {
            deaktivuj = true;
        }

    }








    /// <summary>
    /// Nastavi dostupnost reklamy
    /// </summary>
    /// <param name="reklama">Typ reklamy</param>
    /// <param name="dostupnost">Dostupnost reklamy</param>
    public void NastavDostupnostReklamy(ReklamaTyp reklama, ReklamaNastaveni.DostupnostReklamy dostupnost)
    {
        // Every entry of the given type is updated, and each matching Nedostupna or Nezjisteno
        // entry makes its own CachujReklamu call.
        foreach (ReklamaNastaveni r in reklamaPouzita)
        {
            if (r.typReklamy == reklama)
            {
                r.dostupnostReklamy = dostupnost;


                switch (dostupnost)
                {
                    case ReklamaNastaveni.DostupnostReklamy.Dostupna:
                        print("ReklamaManager: Cache | " + r.typReklamy.ToString() + " | Dostupna");
                        break;
                    // CachujReklamu advances its cursor, so a failure moves straight on to the
                    // next network in the same call chain.
                    case ReklamaNastaveni.DostupnostReklamy.Nedostupna:
                        print("ReklamaManager: Cache | " + r.typReklamy.ToString() + " | Nedostupna");

                        //Pokud neni dostupna, zkus se cachnout dalsi
                        CachujReklamu();

                        break;
                    // Nezjisteno also moves on, but since ZobrazReklamu skips only Nedostupna,
                    // such an entry is still tried when showing.
                    case ReklamaNastaveni.DostupnostReklamy.Nezjisteno:
                        print("ReklamaManager Cache | " + r.typReklamy.ToString() + " | Nezjistena");

                        //Nezjisteno - Provede se dalsi
                        CachujReklamu();

                        break;
                    default:
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Marking the entry Nedostupna lets TestCache pass on a later caching count, because no entry
    /// is Dostupna any more.
    /// </summary>
    public void ReklamaZobrazena(ReklamaTyp reklamaTyp)
    {
        foreach (ReklamaNastaveni r in reklamaPouzita)
        {
            if (r.typReklamy == reklamaTyp)
            {
                //Pokud byla zobrazena reklama, pro tento typ je nutne znovu cachnout novou
                r.dostupnostReklamy = ReklamaNastaveni.DostupnostReklamy.Nedostupna;
            }
        }

        reklamaBylaZobrazena = true;
        // These flags allow CachujReklamu and ZobrazReklamu one extra pass from the top after
        // reaching the end of the list.
        if (pokracujDalsiReklamou == true)
        {
            reklamaZobrazenaDriveCache = true;
            reklamaZobrazenaDrive = true;
        }
    }






    /// <summary>
    /// Testuje, jestli muzem cachovat
    /// </summary>
    /// <returns></returns>
    bool TestCache()
    {
        //Testuje, jestli je jina reklama dostupna
        foreach (ReklamaNastaveni r in reklamaPouzita)
        {
            // One Dostupna entry is enough; caching stops until that ad is shown and
            // ReklamaZobrazena clears it.
            if (r.dostupnostReklamy == ReklamaNastaveni.DostupnostReklamy.Dostupna)
            {
                print("ReklamaManager: Cache | Jiz mam dostupnou: " + r.typReklamy.ToString());
                return false;
            }
        }


        // Example with {3, 9}: counts 1, 4 and 10 pass, and count 3 fails.
        if (SpravnyPocetSpusteniCache() == false)
        {
            print("ReklamaManager: Cache | Ted se cachovat nema");
            return false;
        }

        return true;
    }

    /// <summary>
    /// Cachuje reklamu.
    /// </summary>
    public void CachujReklamu()
    {
        // Without a qualifying scene load this call does nothing, including the recursive calls
        // made from NastavDostupnostReklamy.
        if (testObecny == false)
        {
            return;
        }

        

        if (TestCache() == false)
        {
            return;
        }

        // The cursor moves before the bounds check, so from -1 the first entry tried is index 0.
        jakaReklamaCache++;

        //Je mezi zadanymi kolama zobrazeni reklamy

        if (jakaReklamaCache < reklamaPouzita.Count)
        {
            switch (reklamaPouzita[jakaReklamaCache].typReklamy)
            {
                case ReklamaTyp.AdBuddiz:
                    print("ReklamaManager: Cache | AdBuddiz");

                    // In the editor, availability is simulated; networks passing true always
                    // report Nezjisteno, and the others are random through dostupnost.
                    if (Application.isEditor)
                    {
                        DebugNastavDostupnostReklamy(ReklamaTyp.AdBuddiz, true);
                    }
                    else
                    {
                        NastavDostupnostReklamy(ReklamaTyp.AdBuddiz, ReklamaNastaveni.DostupnostReklamy.Nedostupna);
                    }
                    break;

                case ReklamaTyp.AppLovin:
                    print("ReklamaManager: Cache | AppLovin");

                    if (Application.isEditor)
                    {
                        DebugNastavDostupnostReklamy(ReklamaTyp.AppLovin);
                    }
                    else
                    {
                        NastavDostupnostReklamy(ReklamaTyp.AppLovin, ReklamaNastaveni.DostupnostReklamy.Nedostupna);
                    }
                    break;

                case ReklamaTyp.Chartboost:
                    print("ReklamaManager: Cache | Chartboost");

                    if (Application.isEditor)
                    {
                        DebugNastavDostupnostReklamy(ReklamaTyp.Chartboost);
                    }
                    else
                    {
                        // The Chartboost and UnityAds wrappers are found at call time, so each
                        // must exist in a loaded scene here.
                        FindObjectOfType<Chartboost_moje>().CacheReklamy();
                    }

                    break;


                case ReklamaTyp.Immersv:
                    print("ReklamaManager: Cache | IMMERSV neni nastaveno pro reklamu!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");

                    break;
                case ReklamaTyp.Ogury:
                    print("ReklamaManager: Cache | Ogury");

                    if (Application.isEditor)
                    {
                        DebugNastavDostupnostReklamy(ReklamaTyp.Ogury, true);
                    }
                    else
                    {
                        NastavDostupnostReklamy(ReklamaTyp.Ogury, ReklamaNastaveni.DostupnostReklamy.Nedostupna);
                    }
                    break;

                case ReklamaTyp.UnityAds:
                    print("ReklamaManager: Cache | UnityAds");

                    if (Application.isEditor)
                    {
                        DebugNastavDostupnostReklamy(ReklamaTyp.UnityAds);
                    }
                    else
                    {
                        FindObjectOfType<UnityAds_moje>().CacheReklamy();
                    }
                    break;

                case ReklamaTyp.VirtualSky:
                    print("ReklamaManager: Cache | Virtual Sky");

                    if (Application.isEditor)
                    {
                        DebugNastavDostupnostReklamy(ReklamaTyp.VirtualSky, true);
                    }
                    else
                    {
                        //Virtual Sky se nemuze cachnout, pouze zobrazit
                        NastavDostupnostReklamy(ReklamaTyp.VirtualSky, ReklamaNastaveni.DostupnostReklamy.Nezjisteno);
                    }

                    break;
            }


        }
        else //Kdyz je konec listu
        {
            
            // Resetting to -1 lets the restarted pass begin at entry 0; clearing the flag first
            // limits it to one extra pass.
            jakaReklamaCache = -1;

            if (reklamaZobrazenaDriveCache == true)
            {
                print("ReklamaManager: Cache | Predchozi probehl uspesne, zkousim znova");
                reklamaZobrazenaDriveCache = false;
                CachujReklamu();
            }
            else
            {
                print("ReklamaManager: Cache | Neni dalsi sluzba pro cachovani");
            }

        }

    }

    /// <summary>
    /// Called only from CachujReklamu in the editor, so every simulated result goes through
    /// NastavDostupnostReklamy and its follow-up caching.
    /// </summary>
    void DebugNastavDostupnostReklamy(ReklamaTyp reklama, bool stavNezjisteno = false)
    {
        //Pokud je to stavNezjisteno, vrati to Nezjisteno
        if(stavNezjisteno == true)
        {
            NastavDostupnostReklamy(reklama, ReklamaNastaveni.DostupnostReklamy.Nezjisteno);
            return;
        }


        // Random.value is between 0 and 1, so dostupnost 50 gives about half Dostupna results.
        if (Random.value * 100 < dostupnost)
        {
            NastavDostupnostReklamy(reklama, ReklamaNastaveni.DostupnostReklamy.Dostupna);
        }
        else
        {
            NastavDostupnostReklamy(reklama, ReklamaNastaveni.DostupnostReklamy.Nedostupna);
        }
    }





    /// <summary>
    /// Checks run in order: an ad already on screen, an ad already shown in this scene, then
    /// whether the counter matches kdyZobrazit.
    /// </summary>
    bool TestZobrazeni()
    {

        if (JeReklamaZobrazena())
        {
            print("ReklamaManager: Zobrazeni | Jina reklama je zobrazena");
            return false;
        }



        if (reklamaBylaZobrazena == true)
        {
            print("ReklamaManager: Zobrazeni | Jiz byla zobrazena");
            return false;
        }

        if (SpravnyPocetSpusteniZobrazeni() == true)
        {
            return true;
        }
        else
        {
            print("ReklamaManager: Zobrazeni | Ted se zobrazit nema");
            return false;
        }

    }

    /// <summary>
    /// Zobrazi reklamu
    /// </summary>
    public void ZobrazReklamu()
    {
        // The delayed overload also ends here, so all checks use the state at the moment the delay
        // expires.
        if (testObecny == false)
        {
            return;
        }



        if (TestZobrazeni() == false)
        {
            return;
        }

        // Example with two entries, the first Nedostupna: the cursor moves 0 to 1 through the
        // recursive call, and entry 1 is shown.
        jakaReklama++;

        if (jakaReklama < reklamaPouzita.Count)
        {


            //Pokud je nedostupna, pokracuje na dalsi
            if(reklamaPouzita[jakaReklama].dostupnostReklamy == ReklamaNastaveni.DostupnostReklamy.Nedostupna)
            {
                print("ReklamaManager: Zobrazeni | " + reklamaPouzita[jakaReklama].typReklamy.ToString() + " | Nedostupna");
                ZobrazReklamu();
                return;
            }



            switch (reklamaPouzita[jakaReklama].typReklamy)
            {
                case ReklamaTyp.AdBuddiz:
                    DebugBily("ReklamaManager: Zobrazeni | AdBuddiz");

                    // Outside the editor, these networks only pass on to the next entry.
                    if (Application.isEditor == false)
                    {
                        ZobrazReklamu();
                    }
                    else
                    {
                        ReklamaZobrazena(ReklamaTyp.AdBuddiz);
                    }
                    break;

                case ReklamaTyp.AppLovin:
                    DebugBily("ReklamaManager: Zobrazeni | Applovin");

                    if (Application.isEditor == false)
                    {
                        ZobrazReklamu();
                    }
                    else
                    {
                        ReklamaZobrazena(ReklamaTyp.AppLovin);
                    }
                    break;

                case ReklamaTyp.Chartboost:
                    DebugBily("ReklamaManager: Zobrazeni | Chartboost");

                    // In the editor, the show is recorded at once through ReklamaZobrazena instead
                    // of calling the wrapper.
                    if (Application.isEditor == false)
                    {
                        FindObjectOfType<Chartboost_moje>().ZobrazReklamu();
                    }
                    else
                    {
                        ReklamaZobrazena(ReklamaTyp.Chartboost);
                    }

                    break;

                case ReklamaTyp.Immersv:
                    DebugBily("ReklamaManager: Zobrazeni | Immersv - NENI HOTOVO");

                    break;
                case ReklamaTyp.Ogury:
                    DebugBily("ReklamaManager: Zobrazeni | Ogury");
                    if (Application.isEditor == false)
                    {
                        ZobrazReklamu();
                    }
                    else
                    {
                        ReklamaZobrazena(ReklamaTyp.Ogury);
                    }

                    break;

                case ReklamaTyp.UnityAds:
                    DebugBily("ReklamaManager: Zobrazeni | UnityAds");

                    if (Application.isEditor == false)
                    {
                        FindObjectOfType<UnityAds_moje>().ZobrazReklamu();
                    }
                    else
                    {
                        ReklamaZobrazena(ReklamaTyp.UnityAds);
                    }

                    break;

                case ReklamaTyp.VirtualSky:
                    DebugBily("ReklamaManager: Zobrazeni | VirtualSky");

                    // Called the same way in the editor and outside it.
                    FindObjectOfType<VirtualSky_moje>().ZobrazReklamu();
                    break;
            }
        }
        else //Kdyz je konec listu
        {
            // Like the cache path: reset to the start, and one more pass only if an ad was shown
            // on the previous round.
            jakaReklama = -1;

            if (reklamaZobrazenaDrive == true)
            {
                print("ReklamaManager: Zobrazeni | Predchozi byla zobrazena, zkousim znova");
                reklamaZobrazenaDrive = false;
                ZobrazReklamu();
            }
            else
            {
                print("ReklamaManager: Zobrazeni | Jsem na konci");
            }

        }
    }


    

    /// <summary>
    /// Zobrazi reklamu za definovany cas (je to coroutine, pozor na to)
    /// </summary>
    /// <param name="spozdeni">Spozdeni, po kolika sekundach zobrazit</param>
	public void ZobrazReklamu(float spozdeni)
    {
        // The coroutine runs on this persistent object, so it still fires after a scene change.
        StartCoroutine(ZobrazReklamaSpozdeni(spozdeni));
    }
    IEnumerator ZobrazReklamaSpozdeni(float spozdeni)
    {
        yield return new WaitForSeconds(spozdeni);
        ZobrazReklamu();
    }

    /// <summary>
    /// Metoda zjistuje, zda se pocet spusteni shoduje s nastavenim prehranim kdy se reklama zobrazi
    /// </summary>
    /// <returns></returns>
    bool SpravnyPocetSpusteniCache()
    {
        // An empty kdyZobrazit never enters the loop, so caching fails even on count 1.
        for(int i = 0; i < kdyZobrazit.Length; i++)
        {
            //Pocatecni hodnota je minimalni
            if (reklamaPocetSpusteni == 1)
            {
                return true;
            }

            if (reklamaPocetSpusteni == kdyZobrazit[i] + 1)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Metoda zjistuje, zda se pocet spusteni shoduje s nastavenim prehranim kdy se reklama zobrazi
    /// </summary>
    /// <returns></returns>
    bool SpravnyPocetSpusteniZobrazeni()
    {
        // Example with {3, 9}: counts 3 and 9 return true, and every other count returns false.
        foreach (int i in kdyZobrazit)
        {
            if (reklamaPocetSpusteni == i)
            {
                return true;
            }
        }

        return false;
    }

    bool VsechnyReklamyZobrazeny()
    {
        foreach (int i in kdyZobrazit)
        {
            // Returns false while any value is at least the counter plus one; with {3, 9}, count 3
            // gives false (4 ≤ 9), while count 10 gives true.
            if(reklamaPocetSpusteni + 1 <= i)
            {
                return false;
            }
        }

        return true;
    }





    void DebugBily(string text)
    {
        print(text);
    }



    /// <summary>
    /// Trida schovavajici nastaveni reklamy
    /// </summary>
    public class ReklamaNastaveni
    {
        /// <summary>
        /// Entries are changed in place by NastavDostupnostReklamy and ReklamaZobrazena, and the
        /// entry order matches the Inspector array.
        /// </summary>
        public ReklamaTyp typReklamy;
        public DostupnostReklamy dostupnostReklamy;

        public ReklamaNastaveni(ReklamaTyp typ, DostupnostReklamy dostupnost)
        {
            typReklamy = typ;
            dostupnostReklamy = dostupnost;
        }

        /// <summary>
        /// Hodnota dostupnosti reklamy
        /// </summary>
        public enum DostupnostReklamy
        {
            /// <summary>
            /// Nezjisteno is the default value, but InitReklama starts every entry as Nedostupna.
            /// </summary>
            Nezjisteno,
            Nedostupna,
            Dostupna
        }
    }
    /// <summary>
    /// Both switches branch on these values, and reklamaPouzita entries are matched by them in
    /// NastavDostupnostReklamy.
    /// </summary>
    public enum ReklamaTyp
    {
        AdBuddiz = 0,
        AppLovin = 100,
        Chartboost = 200,
        Immersv = 300,
        Ogury = 400,
        UnityAds = 500,

        VirtualSky = 600
    }
    /// <summary>
    /// Read in TestObecny together with sceny.
    /// </summary>
    public enum TypVylouceni
    {
        Vyloucene,
        Zahrnute
    }
}
