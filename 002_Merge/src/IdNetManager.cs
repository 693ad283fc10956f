using UnityEngine;

public class IdNetManager : MonoBehaviour {

    [Header("Nastaveni")]
    public string appId = "YOUR_IDNET_APP_ID";
    public bool reklamaPriLoadingu;

    private int skore;
    private bool vetsiJeLepsi;
    private string jmenoTabulky;

    public static IdNetManager instance;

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

    public void PosliSkoreZobrazTabulku()
    {
        PosliSkore();
        if (PlatformyManager._IDNet)
            WebPortal.IdNet.ShowBoard(jmenoTabulky, vetsiJeLepsi);
    }

    /// <summary>
    /// The latest instance wins the static reference; only a root object survives scene loads,
    /// because DontDestroyOnLoad applies to root objects.
    /// </summary>
    void Awake()
    {
        instance = this;

        if (transform.parent == null)
        {
            DontDestroyOnLoad(gameObject);
        }
    }

    void Start() {
        if (PlatformyManager._IDNet)
        {
            WebPortal.IdNet.Init(appId);
            if (reklamaPriLoadingu)
                WebPortal.IdNet.Show("ad");
        }
    }

 /// <summary>
 /// Runs only on the IDNet web platform. The encrypted flag under klic keeps the achievement to
 /// once per player; a repeat call just logs.
 /// </summary>
 public void PosliAchievementNaServer(string jmenoAchievementu, string klic)
    {
        if (!PlatformyManager._IDNet)
        {
            return;
        }

        //jmenoAchievementu zatim nevyuziti
        if (EncryptedPlayerPrefs.GetInt(klic) != 1)
        {
            // Set before logging so a second call takes the else branch.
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
