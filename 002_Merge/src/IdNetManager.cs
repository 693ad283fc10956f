/*
 * Keeps a static IdNetManager reference and records each achievement key once in encrypted
 * preferences, when the IdNet platform flag allows it.
 */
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
        // The most recently awakened manager replaces any earlier one in the static field.
        instance = this;

        // DontDestroyOnLoad applies only to root objects, so a parented manager is unloaded with
        // its scene.
        if (transform.parent == null)
        {
            DontDestroyOnLoad(gameObject);
        }
    }

    void Start() {
        
    }

 public void PosliAchievementNaServer(string jmenoAchievementu, string klic)
    {
        // PlatformyManager._IDNet being false makes the call return without touching preferences
        // or logging.
        if (!PlatformyManager._IDNet)
        {
            return;
        }

        //jmenoAchievementu zatim nevyuziti
        if (EncryptedPlayerPrefs.GetInt(klic) != 1)
        {
            // Storing 1 under klic makes every later call with the same klic take the else branch
            // and only log.
            EncryptedPlayerPrefs.SetInt(klic, 1);
            print("AM: Achievement " + klic + " poslan na server");        
        }
        else
        {
            print("AM: Achievement " + klic + " poslan na server drive");
        }
    }
}
