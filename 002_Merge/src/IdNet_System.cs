using UnityEngine;

/// <summary>
/// Persists across scenes and keeps score state for the portal hooks, which are empty.
/// </summary>
public class IdNet_System : MonoBehaviour
{
    [Header("Nastaveni")]
    public string appId = "YOUR_IDNET_APP_ID";
    public bool reklamaPriLoadingu;

    int skore;
    bool vetsiJeLepsi;
    string jmenoTabulky;

    public void NastavSkore(int _skore, bool _vetsiJeLepsi, string _jmenoTabulky)
    {
    }

    public void SchovejGUI()
    {
    }

    public void PosliSkore()
    {
    }

    public void PosliSkoreZobrazTabulku()
    {
    }

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
    }

    public void PosliAchievementNaServer(string jmenoAchievementu, string klic)
    {
        if (PlatformyManager._IDNet)
        {
            // The encrypted pref under klic marks the achievement as sent, so each key is reported
            // once per device.
            if (EncryptedPlayerPrefs.GetInt(klic) != 1)
            {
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
