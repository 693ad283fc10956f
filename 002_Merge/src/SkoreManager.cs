/*
 * Persistent manager that logs in to the leaderboard service through Social with Google Play Games
 * activated, and reports best scores read from EncryptedPlayerPrefs. Start may log in
 * automatically, but only in scenes listed in autoPrihlaseniScena. Each later scene load may send
 * scores if that scene is listed in autoPoslaniScena. PosliSkore waits for login, then reports
 * tables one at a time, gated by muzuDalsiTabulku, which the report callback sets again. The
 * static prihlasen flag is shared by login, sending and display, and showing a leaderboard logs in
 * first if needed.
 */
using UnityEngine;
using System.Collections;

public class SkoreManager : MonoBehaviour
{
    [Header("Nastaveni")]
    public bool autoPrihlaseni = true;
    [Tooltip("Pro VR nechci prihlasovat v initech")]
    public string[] autoPrihlaseniScena = { "Menu" };
    [Space(10)]
    [Tooltip("Po prihlaseni posila skore, probiha v OnLevelWasLoaded, musim vypnout kdyz mam LevelManager, ten si to hlida")]
    public bool autoPoslani = true;
    public string[] autoPoslaniScena = { "Menu" };
    [Tooltip("Pri zobrazeni tabulky se znova posle skore")]
    public bool vynutPoslaniPriZobrazeni = true;

    [Header("Tabulky")]
    public NejlepsiSkore[] nejlepsiSkore;
    [System.Serializable]
    public class NejlepsiSkore
    {
        [Space(10)]
        public PocetDesetinnychMist pocetDesetinnychMist;
        /// <summary>
        /// Scales the stored best score to the integer the leaderboard takes: Zadne reads an int as
        /// is, Jedno/Dve/Tri read a float times 10/100/1000, CasFloatAndroid reads a float times
        /// 1000, and CasIntAndroid reads an int times 1000. For example, Dve with 12.34 stored
        /// sends 1234.
        /// </summary>
        public enum PocetDesetinnychMist
        {
            Zadne,
            Jedno,
            Dve,
            Tri,
            CasFloatAndroid,
            CasIntAndroid
        }
        [Tooltip("0 je deaktivace")]
        public int maximalniSkore;
        [Tooltip("Pouze jako orientacni popis")]
        public string popisTabulky = "Jak daleko doletel";
        [Space(10)]
        public string idTabulkyAndroid = "id tabulky android";
        public string idTabulkyIphone = "id tabulky iphone";
        [Space(10)]
        public string encryptedPlayerPrefsSkore = "nejlepsiSkore";
    }
    [Header("Spoustec poslani")]
    [Tooltip("PlayerPrefs int, ktery musi byt na 1, aby bylo neco poslano. NejlepsiSKoreManager ho nastavi")]
    public bool pouzijSpoustecPoslani = true;
    /// <summary>
    /// PlayerPrefs key; when pouzijSpoustecPoslani is on, scores are sent only while this key holds
    /// 1, and SkoreUspesnePoslano resets it to 0.
    /// </summary>
    private string spoustecPoslani = "nejlepsiSkore_odesli";

    //rychly nastav skore manager
    public static bool _autoPrihlaseni;
    public static bool _autoPoslani;
    public static bool _vynutPoslaniPriZobrazeni;

    //Promenne
    public static bool prihlasen = false;
    /// <summary>
    /// Gate between tables in PosliSkoreCekej: cleared before a table is reported, and set again by
    /// its callback or when the table is skipped.
    /// </summary>
    bool muzuDalsiTabulku = true;

    public void AutomatickePrihlaseni()
    {
        string nazevAktivniScenyAutPrihlaseni = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
        bool nalezeno = false;
        foreach (string zkoumanaScena in autoPrihlaseniScena)
        {
            if (zkoumanaScena == nazevAktivniScenyAutPrihlaseni)
            {
                nalezeno = true;
                break;
            }
        }
        if (!nalezeno)
        {
            return;
        }

        // Without internet nothing is attempted, and prihlasen stays as it was.
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            switch (Application.platform)
            {
                case RuntimePlatform.IPhonePlayer:
                case RuntimePlatform.tvOS:
                    print("SM Iphone: Automaticke prihlaseni");
                    Prihlaseni();
                    break;
                case RuntimePlatform.Android:
                    // On Android the login runs only when a previous login succeeded, or once
                    // ever: the first-login key is stored before the attempt, so a refused first
                    // login is not retried automatically.
                    if (PlayerPrefs.GetInt("autologinGPlus") == 1)
                    {
                        print("SM Android: Automaticke prihlaseni");
                        Prihlaseni();
                    }
                    else
                    {
                        if (PlayerPrefs.GetInt("prvniloginGPlus") != 1)
                        {
                            print("SM Android: Prvni prihlaseni");
                            PlayerPrefs.SetInt("prvniloginGPlus", 1);
                            Prihlaseni();
                        }
                    }
                    break;
                case RuntimePlatform.WindowsEditor:
                case RuntimePlatform.OSXEditor:
                    print("SM: Prihlaseni hotovo: Testik");
                    prihlasen = true;
                    break;
            }
        }
        else
        {
            print("SM: Internet neni dostupny");
        }
    }

    public void AutomatickePoslani()
    {
        string nazevAktivniScenyAutoPoslani = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
        foreach (string zkoumanaScena in autoPoslaniScena)
        {
            if (zkoumanaScena == nazevAktivniScenyAutoPoslani)
            {
                PosliSkore();
                break;
            }
        }
    }

    /// <summary>
    /// Called by Unity after each scene load; in VR, scores are never sent automatically.
    /// </summary>
    private void OnLevelWasLoaded()
    {
        if (VR_System.MamVR())
        {
            return;
        }

        if (autoPoslani)
        {
            AutomatickePoslani();
        }
    }

    // Use this for initialization
    void Start()
    {
        if (autoPrihlaseni)
        {
            AutomatickePrihlaseni();
        }
    }

    [Header("tvOS")]
    [Tooltip("Pro tvOS musim schovat hlavni panel (tam kde je GameCenter), hledam podle jmena")]
    public string hlavniMenuTVOS = "Hlavni Panel";
    public string[] hlavniMenuScenaTVOS = { "Menu" };

    void Awake()
    {
        // Survives scene loads, so OnLevelWasLoaded can react to every later scene.
        DontDestroyOnLoad(gameObject);
        _autoPrihlaseni = autoPrihlaseni;
        _autoPoslani = autoPoslani;
        _vynutPoslaniPriZobrazeni = vynutPoslaniPriZobrazeni;
    }

    public void NastavSkoreManager(bool aktivni)
    {
        if(aktivni == true)
        {
            autoPrihlaseni = _autoPrihlaseni;
            autoPoslani = _autoPoslani;
            vynutPoslaniPriZobrazeni = _vynutPoslaniPriZobrazeni;

            AutomatickePrihlaseni();
            print("SM: aktivuji");
        }
        else
        {
            autoPrihlaseni = false;
            autoPoslani = false;
            vynutPoslaniPriZobrazeni = false;

            print("SM: deaktivuji");
        }
    }

    public void Prihlaseni()
    {
        // Makes Google Play Games the Social.Active implementation before authenticating, on every
        // platform that reaches this call.
        GooglePlayGames.PlayGamesPlatform.Activate();

        // The callback runs when authentication finishes; callers that need the result poll
        // prihlasen rather than waiting on this method.
        Social.localUser.Authenticate((bool prihlaseniUspesne) =>
        {
            prihlasen = prihlaseniUspesne;

            if (prihlasen)
            {
                PlayerPrefs.SetInt("autologinGPlus", 1);

                string jmenoHrace = Social.localUser.userName;
                print("SM: Prihlaseni hotovo: " + jmenoHrace);
            }
            else
            {
                print("SM: Prihlaseni se nezdarilo");
            }
        });
    }

    #region Posilani
    public void PosliSkore()
    {
        StartCoroutine(PosliSkoreCekej());
    }

    IEnumerator PosliSkoreCekej()
    {
        if (Application.isEditor == false)
        {
            // Polls every 0.5 s and gives up after 40 tries, about 20 seconds, sending nothing;
            // the editor skips this wait.
            int pocetPokusu = 0;
            while (prihlasen == false)
            {
                pocetPokusu++;
                yield return new WaitForSeconds(0.5f);
                if (pocetPokusu >= 40)
                {
                    print("SM: Nemohl jsem se dlouho prihlasit, prerusuji ...");
                    yield break;
                }
            }
        }

        muzuDalsiTabulku = true;
        // Cleared for each send, so only failures in this run keep the trigger set.
        chybaPoslani = false;
        for(int i = 0;i<nejlepsiSkore.Length;i++)
        {
            while(muzuDalsiTabulku == false)
            {
                yield return new WaitForSeconds(0.5f);
            }
            muzuDalsiTabulku = false;

            // Copied to a local so the report callback sees this table's index and not the shared
            // loop variable.
            int indexTabulky = i;
            {
                float nejlepsiSkoreHodnota = 0;
                switch (nejlepsiSkore[indexTabulky].pocetDesetinnychMist)
                {
                    case NejlepsiSkore.PocetDesetinnychMist.Zadne:
                        nejlepsiSkoreHodnota = EncryptedPlayerPrefs.GetInt(nejlepsiSkore[indexTabulky].encryptedPlayerPrefsSkore);
                        break;
                    case NejlepsiSkore.PocetDesetinnychMist.Jedno:
                        nejlepsiSkoreHodnota = EncryptedPlayerPrefs.GetFloat(nejlepsiSkore[indexTabulky].encryptedPlayerPrefsSkore) * 10;
                        break;
                    case NejlepsiSkore.PocetDesetinnychMist.Dve:
                        nejlepsiSkoreHodnota = EncryptedPlayerPrefs.GetFloat(nejlepsiSkore[indexTabulky].encryptedPlayerPrefsSkore) * 100;
                        break;
                    case NejlepsiSkore.PocetDesetinnychMist.Tri:
                        nejlepsiSkoreHodnota = EncryptedPlayerPrefs.GetFloat(nejlepsiSkore[indexTabulky].encryptedPlayerPrefsSkore) * 1000;
                        break;
                    case NejlepsiSkore.PocetDesetinnychMist.CasFloatAndroid:
                        nejlepsiSkoreHodnota = EncryptedPlayerPrefs.GetFloat(nejlepsiSkore[indexTabulky].encryptedPlayerPrefsSkore) * 1000;
                        break;
                    case NejlepsiSkore.PocetDesetinnychMist.CasIntAndroid:
                        nejlepsiSkoreHodnota = EncryptedPlayerPrefs.GetInt(nejlepsiSkore[indexTabulky].encryptedPlayerPrefsSkore) * 1000f;
                        break;
                }

                string idTabulky = string.Empty;
                switch (Application.platform)
                {
                    case RuntimePlatform.Android:
                        idTabulky = nejlepsiSkore[indexTabulky].idTabulkyAndroid;
                        break;
                    case RuntimePlatform.IPhonePlayer:
                    case RuntimePlatform.tvOS:
                        idTabulky = nejlepsiSkore[indexTabulky].idTabulkyIphone;
                        break;
                }

                // If the trigger is in use and not 1, the loop ends at the first table and nothing
                // is reported.
                if ((PlayerPrefs.GetInt(spoustecPoslani) == 1) || (pouzijSpoustecPoslani == false))
                {
                    // A zero value counts as no score and is skipped, as is a value above a
                    // non-zero maximalniSkore; for example, a maximum of 5000 skips 6200, while a
                    // maximum of 0 lets any value through.
                    if ((nejlepsiSkoreHodnota != 0) && (nejlepsiSkoreHodnota <= nejlepsiSkore[indexTabulky].maximalniSkore || nejlepsiSkore[indexTabulky].maximalniSkore == 0))
                    {
                        if (Application.isEditor)
                        {
                            SkoreUspesnePoslano(nejlepsiSkoreHodnota, indexTabulky);
                        }
                        else
                        {
                            // The float is cut to a long, so any fraction left after scaling is
                            // dropped; for example, 1234.9 sends 1234.
                            Social.ReportScore((long)nejlepsiSkoreHodnota, idTabulky, (bool skoreUspesnePoslano) =>
                            {
                                if (skoreUspesnePoslano)
                                {
                                    SkoreUspesnePoslano(nejlepsiSkoreHodnota, indexTabulky);
                                }
                                else
                                {
                                    // A failure still opens the gate, so the remaining tables are
                                    // still tried.
                                    chybaPoslani = true;
                                    muzuDalsiTabulku = true;
                                    print("SM: Chyba, skore nebylo poslano");
                                }
                            });
                        }
                    }
                    else
                    {
                        print("SM: Zadna hodnota pro: " + nejlepsiSkore[indexTabulky].popisTabulky);
                        muzuDalsiTabulku = true;
                    }
                }
                else
                {
                    print("SM: Zadny rekord nebyl prekonan, nic neposilam");
                    break;
                }
            }
        }
    }

    bool chybaPoslani;

    /// <summary>
    /// Runs from the report callback, or directly in the editor, where nothing is actually sent.
    /// </summary>
    void SkoreUspesnePoslano(float hodnota, int jakaTabulka)
    {
        // The trigger is cleared only when the last table succeeds and no earlier one failed. If
        // the last table is skipped or any fails, it stays set.
        if (jakaTabulka == nejlepsiSkore.Length - 1 && !chybaPoslani)
        {
            PlayerPrefs.SetInt(spoustecPoslani, 0);
        }
        muzuDalsiTabulku = true;
        print("SM: Nove skore poslano: " + nejlepsiSkore[jakaTabulka].popisTabulky + ": " + hodnota);
    }
    #endregion

    #region Zobrazeni
    public void ZobrazSkore(int indexTabulky)
    {
        print("SM: Zobrazuji: " + nejlepsiSkore[indexTabulky].popisTabulky);
        StartCoroutine(ZobrazTabulkyCekej("skore", indexTabulky));
    }

    public void ZobrazSkoreVsechna()
    {
        print("SM: Zobrazuji vsechna skore");
        StartCoroutine(ZobrazTabulkyCekej("skoreVsechna", 0));
    }

    /// <summary>
    /// In the editor this only waits and shows nothing. Elsewhere it logs in if needed, with the
    /// same 20 second limit, then opens the chosen leaderboard.
    /// </summary>
    IEnumerator ZobrazTabulkyCekej(string typTabulky, int indexTabulky)
    {
        if (Application.isEditor)
        {
            yield return new WaitForSeconds(0);
        }
        else
        {
            if (prihlasen == false)
            {
                print("SM: Nebylo prihlaseno, prihlasuji");
                Prihlaseni();
                int pocetPokusu = 0;
                while (prihlasen == false)
                {
                    pocetPokusu++;
                    yield return new WaitForSeconds(0.5f);
                    if (pocetPokusu >= 40)
                    {
                        print("SM: Nemohl jsem se dlouho prihlasit, prerusuji ...");
                        yield break;
                    }
                }
            }

            if (vynutPoslaniPriZobrazeni == true)
            {
                // Starts a separate coroutine, so the leaderboard opens right away without waiting
                // for the scores to be reported.
                PosliSkore();
            }

            switch (typTabulky)
            {
                case "skore":
                    // iPhone and tvOS use the iPhone id; every other platform uses the Android id.
                    bool iphone = Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.tvOS;
                    ((GooglePlayGames.PlayGamesPlatform)Social.Active).ShowLeaderboardUI(iphone ? nejlepsiSkore[indexTabulky].idTabulkyIphone : nejlepsiSkore[indexTabulky].idTabulkyAndroid);
                    break;
                case "skoreVsechna":
                    Social.ShowLeaderboardUI();
                    break;
                default:
                    break;
            }
        }
    }
    #endregion
}
