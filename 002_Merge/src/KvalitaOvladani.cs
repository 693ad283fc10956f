/*
 * Lets the player change the graphics level stored under "grafika". Buttons step it by one, the
 * toggle picks 0 or the highest level, and the slider picks any whole level. Each change stores
 * the value, calls KvalitaManager.NastavGrafiku when one exists, and re-runs the KvalitaObjekt and
 * KvalitaMaterial components collected in Awake. OnEnable first brings the toggle and slider in
 * line with the stored value.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Meni a testuje grafiku
/// </summary>
public class KvalitaOvladani : MonoBehaviour
{
    [Header("Okamzite nastaveni")]
    [Tooltip("Okamzite najde ve scene KvalitaObjekt a nastavi")]
    public bool nastavObjekty;
    [Tooltip("Okamzite najde ve scene MaterialObjekt a nastavi")]
    public bool nastavMaterialy;

    [Header("Tlacitkove nastaveni")]
    public bool tlacitkoveNastaveni;
    public Text textHodnoty;

    [Header("Toggle nastaveni")]
    public bool toggleNastaveni;
    public Toggle kvalitaToggle;

    [Header("Slider nastaveni")]
    public bool sliderNastaveni;
    [Tooltip("Slider nastavi automaticky podle poctu stupnu grafiky")]
    public Slider kvalitaSlider;

    /// <summary>
    /// Setting the toggle or slider from code fires its change callback, so this stays false while
    /// OnEnable syncs them. That keeps the callbacks from writing the value back.
    /// </summary>
    private bool muzuNastavit;
    private KvalitaSystem kvalitaSystem;
    private KvalitaManager kvalitaManager;
    private KvalitaObjekt[] kObjekty;
    private KvalitaMaterial[] mObjekty;

    public void ProvedTlacitkoNahoru()
    {
        ProvedTlacitko(1);
    }

    public void ProvedTlacitkoDolu()
    {
        ProvedTlacitko(-1);
    }

    public void ProvedToggle()
    {
        if (muzuNastavit)
        {
            // The toggle needs kvalitaSystem for the highest level, so the lookup has to come
            // first.
            NajdiKomponenty();

            if (kvalitaToggle.isOn)
            {
                // On stores the highest level, for example 5. Off stores 0.
                PlayerPrefs.SetInt("grafika", kvalitaSystem.pocetStupnuGrafiky);
            }
            else
            {
                PlayerPrefs.SetInt("grafika", 0);
            }

            if (kvalitaManager != null)
            {
                kvalitaManager.NastavGrafiku();
            }

            OkamziteNastav();
        }
    }

    public void ProvedSlider()
    {
        if (muzuNastavit)
        {
            NajdiKomponenty();

            // OnEnable sets the slider to whole numbers, so the cast loses nothing.
            PlayerPrefs.SetInt("grafika", (int)kvalitaSlider.value);

            if (kvalitaManager != null)
            {
                kvalitaManager.NastavGrafiku();
            }

            OkamziteNastav();
        }
    }

    /// <summary>
    /// Nastavi a pricte stupen grafiky
    /// </summary>
    void ProvedTlacitko(int zmena)
    {
        NajdiKomponenty();

        int nastavenaGrafika = PlayerPrefs.GetInt("grafika");
        nastavenaGrafika = nastavenaGrafika + zmena;
        // Keeps the level inside 0 to pocetStupnuGrafiky. For example, 5 + 1 gives 5 when the
        // highest level is 5, and 0 - 1 gives 0.
        nastavenaGrafika = Mathf.Clamp(nastavenaGrafika, 0, kvalitaSystem.pocetStupnuGrafiky);
        PlayerPrefs.SetInt("grafika", nastavenaGrafika);

        NastavGrafikuText();

        if (kvalitaManager != null)
        {
            kvalitaManager.NastavGrafiku();
        }

        OkamziteNastav();
    }

    void NastavGrafikuText()
    {
        if (textHodnoty != null)
        {
            textHodnoty.text = PlayerPrefs.GetInt("grafika").ToString();
        }
    }

    /// <summary>
    /// Each loop is gated by the same flag as its lookup in Awake.
    /// </summary>
    void OkamziteNastav()
    {
        if (nastavObjekty)
        {
            foreach (KvalitaObjekt objekt in kObjekty)
            {
                objekt.Proved();
            }
        }
        if (nastavMaterialy)
        {
            foreach (KvalitaMaterial objekt in mObjekty)
            {
                objekt.Proved();
            }
        }
    }

    /// <summary>
    /// Collected once, and only among active objects. A component that is added later or that is
    /// already inactive is not re-run.
    /// </summary>
    void Awake()
    {
        if (nastavObjekty)
        {
            kObjekty = FindObjectsOfType<KvalitaObjekt>();
        }

        if (nastavMaterialy)
        {
            mObjekty = FindObjectsOfType<KvalitaMaterial>();
        }
    }

    void OnEnable()
    {
        if (tlacitkoveNastaveni)
        {
            NastavGrafikuText();
        }

        if (toggleNastaveni)
        {
            muzuNastavit = false;

            // The toggle shows on for any level above 0, as switching it on stores pocetStupnuGrafiky.
            if (PlayerPrefs.GetInt("grafika") > 0)
            {
                // Any level above 0 shows the toggle as on.
                kvalitaToggle.isOn = true;
            }
            else
            {
                kvalitaToggle.isOn = false;
            }

            muzuNastavit = true;
        }

        NajdiKomponenty();
        if (sliderNastaveni && kvalitaSystem != null)
        {
            // A highest level of 5 gives six slider positions, 0 to 5.
            kvalitaSlider.maxValue = kvalitaSystem.pocetStupnuGrafiky;
            kvalitaSlider.wholeNumbers = true;

            muzuNastavit = false;
            // This assignment fires the slider's change callback. ProvedSlider ignores it while
            // muzuNastavit is false.
            kvalitaSlider.value = PlayerPrefs.GetInt("grafika");
            muzuNastavit = true;
        }
    }

    /// <summary>
    /// Pokud se hraje, potrebuji znovu nastavit
    /// </summary>
    void NajdiKomponenty()
    {
        kvalitaSystem = FindObjectOfType<KvalitaSystem>();
        kvalitaManager = FindObjectOfType<KvalitaManager>();
    }
}
