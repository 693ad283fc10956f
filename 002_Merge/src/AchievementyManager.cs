/*
 * Keeps a fixed list of achievements, stores each one's completion flag locally, plays a sound and
 * optional popup when one is completed, and reports completed ones to the platform's achievement
 * service. The object survives scene loads, and Awake restores the flags from encrypted prefs
 * keyed by the upper-cased name. AchievementSplnen completes an entry; sending runs as a coroutine
 * that first waits for the score manager's login on mobile devices. That sending starts
 * automatically on configured scenes or when the achievements screen is opened. A platform ID that
 * was reported successfully is stored under its own key, so it is not reported again.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class AchievementyManager : MonoBehaviour {

    [Serializable]
    public class Achievement
    {
        [Header("Nastaveni")]
        [Tooltip("Pouziva se jako KEY pro lokalni ulozeni")]
        public string nazev;
        [Tooltip("Neni povinne")]
        public AudioClip zvukSplneni;
        [Header("ID")]
        [Tooltip("Pouziva se jako KEY pro server uspesne poslani")]
        public string androidId;
        public string appleId;
        public string idnetId;

        [Space(10)]
        private bool stav;
        public bool Stav {
            get => stav;
            set => stav = value;
        }
    }

    [Space(10)]
    public String popis;
    [Space(10)]
    public Achievement[] achievement;

    [Header("Zvuk oznameni")]
    public AudioClip zvukObecnyAchievmentu;
    public AudioSource audioSource;

    [Space(10)]
    [Header("Vizual oznameni")]
    [Tooltip("Pro VR obvykle nechci vizual protoze to je 2D canvas")]
    public bool vizualProVR;
    [Tooltip("Kam se budou instancovat informace o Achievementu")]
    public Transform canvasAchievementu;
    public Transform instancovaneGUI;

    [Header("Externi sluzby")]
    public IdNet_System idnetSystem;

    [Header("Nastaveni")]
    public bool autoPoslani = true;
    [Tooltip("V jake scene se po loadu budou posilat Achievementy")]
    public string[] autoPoslaniScena = {"Menu"};
    [Tooltip("Pri zobrazeni tabulky se znova posle na server")]
    public bool vynutPoslaniPriZobrazeni = true;
    [Tooltip("Musim automaticky likvidovat oznameni, protoze je pod DontDestroy Canvasem")]
    [Range(2, 10)]
    public float autoDestroyGUI = 5;

    /// <summary>
    /// Names are compared case-insensitively by upper-casing both sides. Returns true only when an
    /// entry was newly completed. A match that is already complete returns false without the log
    /// message. With duplicate names, the first uncompleted match is completed.
    /// </summary>
    public bool AchievementSplnen(string _nazev) {
        bool nalezen = false;
        for(int i = 0; i < achievement.Length; i++) {
            if(_nazev.ToUpper() == achievement[i].nazev.ToUpper()) {
                nalezen = true;
                if(!achievement[i].Stav) {
                    NastavSplneniLokalni(achievement[i]);
                    return true;
                }
            }
        }

        if(!nalezen) {
            print("AchManager: Nebyl nalezen achievement: "+_nazev);
        }

        return false;
    }

    public void PosliAchievementyNaServer() {
        StartCoroutine(PosliNaServerCekej());
    }

    private void Awake() {
        DontDestroyOnLoad(gameObject);
        NactiStavyLokalni();
    }

    /// <summary>
    /// Under VR this returns at once, so VR sends only when the public methods are called directly.
    /// Scene names must match exactly, and the break keeps a name listed twice from starting two
    /// sends.
    /// </summary>
    private void OnLevelWasLoaded() {
        if(VR_System.MamVR()) {
            return;
        }
        if(autoPoslani) {
            string nazevAktualniScenyProAutoposilani = SceneManager.GetActiveScene().name;
            foreach(string nazevScene in autoPoslaniScena) {
                if (nazevScene == nazevAktualniScenyProAutoposilani) {
                    PosliAchievementyNaServer();
                    break;
                }
            }
        }
    }

    public void ZobrazAchievementy() {
        print("AM: Zobrazuji Achievementy");
        StartCoroutine(ZobrazAchievementyCekej());
    }

    /// <summary>
    /// In the editor this waits one frame and does nothing else. On other platforms it polls every
    /// 0.5 s, and 40 attempts means it gives up after about 20 seconds. The send is started as a
    /// separate coroutine and is not awaited, so the UI can open while reports are still in
    /// progress.
    /// </summary>
    IEnumerator ZobrazAchievementyCekej() {
        if(Application.isEditor) {
            yield return new WaitForSeconds(0);
        }
        else {
            if(!SkoreManager.prihlasen) {
                print("AM: Nebylo prihlaseno, prihlasuji");
                FindObjectOfType<SkoreManager>().Prihlaseni();
            }

            int pocetPokusu = 0;
            while(!SkoreManager.prihlasen) {
                pocetPokusu++;
                yield return new WaitForSeconds(0.5f);
                if(pocetPokusu >= 40) {
                    print("AM: Nemohl jsem se dlouho prihlasit, prerusuji ...");
                    yield break;
                }
            }

            if(vynutPoslaniPriZobrazeni) {
                PosliAchievementyNaServer();
            }

            Social.ShowAchievementsUI();
        }
    }

    private void NactiStavyLokalni() {
        for(int i = 0; i < achievement.Length; i++) {
            // Uses the same upper-cased key that NastavSplneniLokalni writes. Any stored value
            // other than 1 counts as not completed.
            if(EncryptedPlayerPrefs.GetInt(achievement[i].nazev.ToUpper()) == 1) {
                achievement[i].Stav = true;
                print("AM: Achievement "+achievement[i].nazev+" splnen drive");
            }
            else {
                achievement[i].Stav = false;
            }
        }
    }

    private void NastavSplneniLokalni(Achievement ach) {
        AudioVizualSplneni(ach);
        // The notification plays before the flag is saved. A name differing only in case maps to
        // the same key.
        EncryptedPlayerPrefs.SetInt(ach.nazev.ToUpper(), 1);
        ach.Stav = true;

        print("AM: Ukladam nove splneny achievment lokalne "+ach.nazev);
    }

    private void AudioVizualSplneni(Achievement ach) {
        // Notifikace

        bool vizual = true;

        if (VR_System.MamVR()) {
            vizual = vizualProVR;
        }

        if (instancovaneGUI != null && vizual) {
            var instGUI = Instantiate(instancovaneGUI);
            instGUI.SetParent(canvasAchievementu);
            instGUI.localScale = Vector3.zero;
            instGUI.GetComponentInChildren<Text>().text = ach.nazev;
            Destroy(instGUI.gameObject, autoDestroyGUI);
        }
        // Zvuk
        if (zvukObecnyAchievmentu != null) {
            // When both clips are set, PlayOneShot overlaps the general sound with the
            // achievement's own sound.
            audioSource.PlayOneShot(zvukObecnyAchievmentu);
        }
        if (ach.zvukSplneni != null) {
            audioSource.PlayOneShot(ach.zvukSplneni);
        }
    }

    IEnumerator PosliNaServerCekej() {
        // In the editor and on non-mobile platforms there is no login wait. On desktop, sending
        // goes through the IDNet branch instead.
        if(Application.isEditor || !Application.isMobilePlatform) {
            yield return new WaitForSeconds(0);
        }
        else {
            int pocetPokusu = 0;
            while(!SkoreManager.prihlasen) {
                pocetPokusu++;
                yield return new WaitForSeconds(0.5f);
                if(pocetPokusu >= 40) {
                    print("AM: Nemohl jsem se dlouho prihlasit, prerusuji ...");
                    yield break;
                }
            }
        }

        // Every completed achievement is processed on each call. Android and iOS repeats are
        // filtered in PosliNaServer, but the IDNet call is made every time. Other platforms send
        // nothing.
        for(int i = 0; i < achievement.Length; i++) {
            if(achievement[i].Stav) {
                print("AM: Achievement "+achievement[i].nazev+" je posilan na server");
                if (Application.platform == RuntimePlatform.Android) {
                    PosliNaServer(achievement[i].androidId);
                }
                else if(Application.platform == RuntimePlatform.IPhonePlayer) {
                    PosliNaServer(achievement[i].appleId);
                }
                else if(KonfigurujJoystickyNastaveni.MamDesktop() && PlatformyManager._IDNet && idnetSystem != null) {
                    idnetSystem.PosliAchievementNaServer(achievement[i].nazev, achievement[i].idnetId);
                }
            }
        }
    } 

    private void PosliNaServer(string idAchievement) {
        // The "sent" flag is keyed by the platform ID, separate from the completion key, and 100.0
        // reports full progress. The flag is written only in the success callback, so a failed
        // report is retried on the next send.
        if(EncryptedPlayerPrefs.GetInt(idAchievement) != 1) {
            Social.ReportProgress(idAchievement, 100.0, (bool poslano) =>
            {
                if(poslano) {
                    EncryptedPlayerPrefs.SetInt(idAchievement, 1);
                    print("AM: Achievement "+idAchievement+" poslan na server");
                }
                else {
                    print("AM: Achievement "+idAchievement+" chyba");
                }
            });
        }
        else {
            print("AM: Achievement " + idAchievement + " poslan na server drive");
        }
    }
}
