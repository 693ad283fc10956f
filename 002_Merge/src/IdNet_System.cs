/*
 * Holds one score with its board name and ordering. NastavSkore sets these, and the submit and
 * board calls use them. The IDNet portal is initialised at Start. Every portal call is skipped off
 * the IDNet platform.
 */
using UnityEngine;

/// <summary>
/// Persists across scenes and keeps the score for the IDNet portal, sends it and shows its board; achievements go once.
/// </summary>
public class IdNet_System : MonoBehaviour
{
    [Header("Nastaveni")]
    public string appId = "YOUR_IDNET_APP_ID";
    public bool reklamaPriLoadingu;

    /// <summary>
    /// Until NastavSkore runs, these hold 0, false and null.
    /// </summary>
    int skore;
    bool vetsiJeLepsi;
    string jmenoTabulky;

    public void NastavSkore(int _skore, bool _vetsiJeLepsi, string _jmenoTabulky)
    {
        skore = _skore;
        vetsiJeLepsi = _vetsiJeLepsi;
        jmenoTabulky = _jmenoTabulky;
    }

    public void SchovejGUI()
    {
        if (PlatformyManager._IDNet)
            WebPortal.IdNet.Hide();
    }

    public void PosliSkore()
    {
        if (PlatformyManager._IDNet)
            WebPortal.IdNet.Submit(jmenoTabulky, skore, vetsiJeLepsi);
    }

    /// <summary>
    /// Submits first, then opens the board with the same name and ordering.
    /// </summary>
    public void PosliSkoreZobrazTabulku()
    {
        PosliSkore();
        if (PlatformyManager._IDNet)
            WebPortal.IdNet.ShowBoard(jmenoTabulky, vetsiJeLepsi);
    }

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        if (PlatformyManager._IDNet)
        {
            WebPortal.IdNet.Init(appId);
            if (reklamaPriLoadingu)
                WebPortal.IdNet.Show("ad");
        }
    }

    public void PosliAchievementNaServer(string jmenoAchievementu, string klic)
    {
        if (PlatformyManager._IDNet)
        {
            // A flag of 1 under klic in EncryptedPlayerPrefs marks the achievement as sent, so
            // each key is unlocked once for as long as those prefs are kept.
            if (EncryptedPlayerPrefs.GetInt(klic) != 1)
            {
                WebPortal.IdNet.Unlock(klic);
                EncryptedPlayerPrefs.SetInt(klic, 1);
                print("AM: Achievement " + klic + " poslan na server");
            }
            else
            {
                print("AM: Achievement " + klic + " poslan na server drive");
            }
        }
    }
}
