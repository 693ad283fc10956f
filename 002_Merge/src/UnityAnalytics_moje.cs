/*
 * Sends Unity Analytics custom events with one or two key-value pairs. For each scene it tracks
 * how many times the scene was loaded before a one-time "Level Splnen" event. Each scene load
 * raises a PlayerPrefs counter for the scenes the filter admits, and UdalostLevelSplnen sends the
 * latest counter once per scene. The object persists across scenes, so the counter and the
 * dictionary live for the whole run.
 */
using UnityEngine;
using UnityEngine.Analytics;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class UnityAnalytics_moje : MonoBehaviour
{
    public enum TypVylouceni
    {
        Vyloucene,
        Zahrnute
    };

    [Header("Level Splnen")]
    [Tooltip("Vyloucene - Nebude se pocitat\nZahrnute - Bude se pocitat pouze tam")]
    public TypVylouceni typVylouceni;
    [Tooltip("Na konci levelu zavolam:\nUdalostLevelSplnen()\nVe statistikach uvidim kolikrat jsem ho musel hrat abych mel splneno")]
    public string[] sceny = new string[] { "Init" };

    int kolikratHrano;
    /// <summary>
    /// Every Udalost overload reuses this dictionary and clears it first, so each event carries
    /// only its own pairs.
    /// </summary>
    Dictionary<string, object> data = new Dictionary<string, object>();

    public void Udalost(string jmenoUdalosti, string nazevPolozky, string polozka)
    {
        data.Clear();
        data.Add(nazevPolozky, polozka);
        OdesliUdalost(jmenoUdalosti, data);
    }

    /// <summary>
    /// Whole numbers are sent as float.
    /// </summary>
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
        // Dictionary.Add throws if nazevPolozky equals nazevBodu.
        data.Add(nazevPolozky, polozka);
        data.Add(nazevBodu, body);
        OdesliUdalost(jmenoUdalosti, data);
    }

    /// <summary>
    /// The flag key sceneName + "_udalostLevelSplnen_poslano" makes this send once per scene across
    /// sessions. For example, after four counted loads it sends "Level Splnen" with {sceneName: 4}.
    /// </summary>
    public void UdalostLevelSplnen()
    {
        string sceneName = SceneManager.GetActiveScene().name;
        if (PlayerPrefs.GetInt(sceneName + "_udalostLevelSplnen_poslano") != 1)
        {
            PlayerPrefs.SetInt(sceneName + "_udalostLevelSplnen_poslano", 1);
            Udalost("Level Splnen", sceneName, kolikratHrano);
        }
    }

    void OdesliUdalost(string jmenoUdalosti, Dictionary<string, object> dataUdalosti)
    {
        Analytics.CustomEvent(jmenoUdalosti, dataUdalosti);
        print("UA: " + jmenoUdalosti);
        foreach (string nazev in dataUdalosti.Keys)
        {
            print("UA: [" + nazev + " " + dataUdalosti[nazev] + "]");
        }
    }

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    void OnLevelWasLoaded()
    {
        LevelSplnenPocitadlo();
    }

    /// <summary>
    /// Vyloucene counts every scene not in sceny, so the default {"Init"} counts all scenes but
    /// Init. Zahrnute counts only the listed scenes.
    /// </summary>
    void LevelSplnenPocitadlo()
    {
        string sceneName = SceneManager.GetActiveScene().name;
        bool zapocitej = false;

        if (typVylouceni == TypVylouceni.Vyloucene)
        {
            foreach (string s in sceny)
            {
                if (sceneName == s)
                {
                    zapocitej = false;
                    return;
                }
            }
            zapocitej = true;
        }
        else if (typVylouceni == TypVylouceni.Zahrnute)
        {
            foreach (string s in sceny)
            {
                if (sceneName == s)
                {
                    zapocitej = true;
                    break;
                }
            }
        }

        if (zapocitej)
        {
            // For example, a stored 2 becomes 3, and kolikratHrano keeps that value for
            // UdalostLevelSplnen.
            kolikratHrano = PlayerPrefs.GetInt(sceneName + "_udalostLevelSplnen") + 1;
            PlayerPrefs.SetInt(sceneName + "_udalostLevelSplnen", kolikratHrano);

        }
        


    }
}
