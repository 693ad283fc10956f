/*
 * Sends custom Unity Analytics events through one shared dictionary and uses PlayerPrefs to count
 * level completions and to send some events only once per key. Every Udalost overload clears the
 * dictionary, adds one or two entries and hands it to OdesliUdalost, which sends it and logs each
 * pair; int points become float first. PocitadloLevelSplnen has to run before UdalostLevelSplnen,
 * because it sets the flag and the count the event reports. After each scene load a one-time
 * scene-start event may be sent unless the scene is excluded.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;

public class UnityAnalyticsManager : MonoBehaviour {

    [Header("Spusteni Sceny (pouze jednou)")]
    public bool spusteniSceny = false;
            
    public string[] vylouceneSceny = { "Init", "Menu" };

    private bool pocitadloVolano = false;
    private int kolikratHrano = 0;

    public static UnityAnalyticsManager instance;

    /// <summary>
    /// Shared by all overloads, which is why each clears it first; entries from one event never
    /// carry into the next.
    /// </summary>
    private Dictionary<string, object> data = new Dictionary<string, object>();

    public void Udalost(string jmenoUdalosti, string nazevPolozky, string polozka)
    {
        data.Clear();
        data.Add(nazevPolozky, polozka);

        OdesliUdalost(jmenoUdalosti, data);
    }

    public void Udalost(string jmenoUdalosti, string nazevBodu, int body)
    {
        Udalost(jmenoUdalosti, nazevBodu, (float)body);
    }

    public void Udalost(string jmenoUdalosti, string nazevBodu, float body)
    {
        data.Clear();
        data.Add(nazevBodu, body);

        OdesliUdalost(jmenoUdalosti, data);
    }

    public void Udalost(string jmenoUdalosti, string nazevPolozky, string polozka, string nazevBodu, int body)
    {
        Udalost(jmenoUdalosti, nazevPolozky, polozka, nazevBodu, (float)body);
    }

    public void Udalost(string jmenoUdalosti, string nazevPolozky, string polozka, string nazevBodu, float body)
    {
        data.Clear();
        // Dictionary.Add throws ArgumentException when nazevPolozky and nazevBodu are the same
        // string.
        data.Add(nazevPolozky, polozka);
        data.Add(nazevBodu, body);

        OdesliUdalost(jmenoUdalosti, data);
    }

    public void PocitadloLevelSplnen()
    {
        PocitadloLevelSplnen(SceneManager.GetActiveScene().name);
    }

    public void PocitadloLevelSplnen(string nazev)
    {
        pocitadloVolano = true;

        // GetInt returns 0 for a missing key, so level nazev stores 1 on its first completion and
        // 2 on the next.
        kolikratHrano = PlayerPrefs.GetInt("udalostLevelSplnen_" + nazev) + 1;
        PlayerPrefs.SetInt("udalostLevelSplnen_" + nazev, kolikratHrano);
    }

    public void UdalostLevelSplnen()
    {
        UdalostLevelSplnen(SceneManager.GetActiveScene().name);
    }

    public void UdalostLevelSplnen(string nazev)
    {
        if (pocitadloVolano)
        {
            // The sent-flag key joins the active scene name with nazev, while the event reports
            // the active scene with the last stored count, e.g. scene Level1 at count 3 sends
            // Level Splnen {Level1: 3.0}.
            string jmenoLevelu = SceneManager.GetActiveScene().name;

            // Only the first completion per key sends; later ones still raise the count but send
            // nothing.
            if (PlayerPrefs.GetInt(jmenoLevelu + "_udalostLevelSplnen_poslano_" + nazev) != 1)
            {
                PlayerPrefs.SetInt(jmenoLevelu + "_udalostLevelSplnen_poslano_" + nazev, 1);
                Udalost("Level Splnen", jmenoLevelu, kolikratHrano);
            }
        }
        else
        {
            print("UA: Pocitadlo splneni nebylo volano!");
        }
    }

    void OdesliUdalost(string jmenoUdalosti, Dictionary<string, object> dataUdalosti)
    {
        Analytics.CustomEvent(jmenoUdalosti, dataUdalosti);

        foreach (string klic in dataUdalosti.Keys)
        {
            print("UA: " + jmenoUdalosti + " [" + klic + ": " + dataUdalosti[klic] + "]");
        }
    }

    void Awake()
    {
        instance = this;

        if (transform.parent == null)
        {
            DontDestroyOnLoad(gameObject);
        }          
        
    }

    void OnLevelWasLoaded()
    {
        SpusteniSceny();
    }

   void SpusteniSceny()
    {
        if (spusteniSceny)
        {
            // Scenes listed in vylouceneSceny, Init and Menu by default, return without sending.
            foreach (string scena in vylouceneSceny) {
                if (scena == SceneManager.GetActiveScene().name) {
                    return;
                }
            }

            string klic = "spusteni_jednou_" + SceneManager.GetActiveScene().name + "_volano";

            // A missing key reads 0, so each other scene sends its start event once until
            // PlayerPrefs are cleared.
            if (PlayerPrefs.GetInt(klic) == 0)
            {
                PlayerPrefs.SetInt(klic, 1);
                Udalost("Spusteni Sceny", "Jednou", SceneManager.GetActiveScene().name);
            }     
        }

        return;
    }
}
