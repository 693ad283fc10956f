/*
 * Sets music volume from a slider, from up and down buttons, or from an on/off toggle, and all
 * three share the PlayerPrefs float hudbaHlasitost in the range 0 to 1. Each input writes the
 * pref. At 0 it then stops the music through HudbaManager, and at any other value it restarts the
 * music, using the HudbaSpoustec collection when that has tracks. OnEnable reads the pref back
 * into whichever controls are enabled. Awake runs first and finds the manager.
 */
using UnityEngine;
using UnityEngine.UI;

public class HudbaOvladani : MonoBehaviour 
{

    [Header("Tlacitkove nastaveni")]
    public bool tlacitkoveNastaveni;
    [Range(0,1)]
    public float tlacitkoveNastaveniZmena = 0.1f;

    [Header("Toggle nastaveni")]
    public bool toggleNastaveni;
    [Tooltip("Kdyz pouzivam krizek misto checku")]
    public bool toggleInvertne;
    public Toggle hudbaToggle;

    [Header("Slider nastaveni")]
    public bool sliderNastaveni;
    public Slider hudbaSlider;

    [Tooltip("Text 50% nebo 5 u tlacitkoveho (neni povinne u togglu nema smysl)")]
    public Text textHlasitost;
    [Header("Text hlasitosti")]
    [Tooltip("Pouze pro zobrazeni v grafice")]
    public int textHlasitostNasobic = 100;
    public string textHlasitostPostfix = "%";
    [Tooltip("Spoustec musi byt definovany")]
    [Space(10)]
    public HudbaSpoustec hudbaSpoustec;

    /// <summary>
    /// Cleared while OnEnable sets the toggle, because changing isOn raises the toggle's change
    /// event. A ProvedToggle call hooked to that event then does nothing.
    /// </summary>
    bool toggleMuzuNastavit;
    HudbaManager hudbaManager;
    
    /// <summary>
    /// The manager may be absent, and the pref and the text still update.
    /// </summary>
    public void ProvedSlider()
    {
        float hudbaHlasitost = hudbaSlider.value;
        PlayerPrefs.SetFloat("hudbaHlasitost", hudbaHlasitost);

        if (hudbaManager != null)
        {
            if (hudbaHlasitost == 0)
            {
                hudbaManager.ZastavHudbu();
            }
            else
            {
                SpustHudbu();
            }
        } 

        NastavHlasitostText();
    }

    public void ProvedTlacitkoNahoru()
    {
        ProvedTlacitko(1);
    }

    public void ProvedTlacitkoDolu()
    {
        ProvedTlacitko(-1);
    }

    /// <summary>
    /// Unlike the slider and the buttons, this path needs hudbaManager. Turning on stores the
    /// manager's defaultniHlasitost and turning off stores 0. With toggleInvertne a checked box
    /// means muted.
    /// </summary>
    public void ProvedToggle()
    {
        if (toggleMuzuNastavit)
        {
            bool isOn = hudbaToggle.isOn;
            if (toggleInvertne)
            {
                isOn = !isOn;
            }

            if (isOn)
            {
                PlayerPrefs.SetFloat("hudbaHlasitost", hudbaManager.defaultniHlasitost);
                SpustHudbu();
            }
            else
            {
                PlayerPrefs.SetFloat("hudbaHlasitost", 0);
                hudbaManager.ZastavHudbu();
            }
        }
    }

    void Awake()
    {
        hudbaManager = FindObjectOfType<HudbaManager>();
    }

    void OnEnable()
    {
        if (sliderNastaveni)
        {
            hudbaSlider.value = PlayerPrefs.GetFloat("hudbaHlasitost");
            NastavHlasitostText();
        }

        if (tlacitkoveNastaveni)
        {
            NastavHlasitostText();
        }

        if (toggleNastaveni)
        {
            toggleMuzuNastavit = false;
            // Only a stored value of exactly 1 shows as on, so 0.5 shows as off, or as checked
            // when inverted.
            if (PlayerPrefs.GetFloat("hudbaHlasitost") == 1)
            {
                if (toggleInvertne)
                {
                    hudbaToggle.isOn = false;
                }
                else
                {
                    hudbaToggle.isOn = true;
                }
            }
            else
            {
                if (toggleInvertne)
                {
                    hudbaToggle.isOn = true;
                }
                else
                {
                    hudbaToggle.isOn = false;
                }
            }
            toggleMuzuNastavit = true;
        }
    }

    void NastavHlasitostText()
    {
        if (textHlasitost != null)
        {
            // Rounds, e.g. 0.57 times 100 gives "57%", and a float sum like 0.7 from step 0.1 shows 70.
            textHlasitost.text = Mathf.RoundToInt(PlayerPrefs.GetFloat("hudbaHlasitost") * textHlasitostNasobic).ToString() + textHlasitostPostfix;
        }
    }

    /// <summary>
    /// smerZmeny is +1 or -1. With a step of 0.1, 0.95 goes up to 1.05 and clamps to 1, and 0.05
    /// going down gives 0 and stops the music.
    /// </summary>
    void ProvedTlacitko(int smerZmeny)
    {
        float hlasitostZvuku = PlayerPrefs.GetFloat("hudbaHlasitost");

        hlasitostZvuku += tlacitkoveNastaveniZmena * smerZmeny;
        hlasitostZvuku = Mathf.Clamp01(hlasitostZvuku);

        PlayerPrefs.SetFloat("hudbaHlasitost", hlasitostZvuku);
        NastavHlasitostText();

        // As with the slider, the pref is kept even when no HudbaManager exists.
        if (hudbaManager == null) return;
        if (hlasitostZvuku == 0)
        {
            hudbaManager.ZastavHudbu();
        }
        else
        {
            SpustHudbu();
        }
    }

    /// <summary>
    /// hudbaSpoustec must be assigned. An empty kolekce leaves the choice of track to HudbaManager.
    /// </summary>
    void SpustHudbu()
    {
        if (hudbaSpoustec.kolekce.Length > 0)
        {
            hudbaManager.SpustHudbuNovou(hudbaSpoustec.kolekce);
        }
        else
        {
            hudbaManager.SpustHudbuNovou();
        }
    }
}
