/*
 * Switches between a set of UI panels, keeping only the requested listed panel active. On each
 * switch it applies that panel's settings: pausing or resuming time, optionally requesting an ad,
 * toggling the VR cursor, choosing the selected UI element and playing a highlight sound. All
 * public ZobrazPanel calls end in ProvedZobrazeniPanelu, whether they name a panel by GameObject
 * or by name and whether they run at once or after an unscaled delay. The Exit variants set
 * highlightExit so focus moves to the previous panel's exit target. The current and previous panel
 * records drive back navigation, and Update turns Cancel or a VR trigger into a click on the
 * current panel's escape button.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PanelManager : MonoBehaviour {

    /// <summary>
    /// Per-panel settings set in the inspector. The panel GameObject is the key:
    /// ProvedZobrazeniPanelu matches it by reference and NajdiPanelPodleJmena matches it by name.
    /// </summary>
    [System.Serializable]
    public class Panely {
        /// <summary>
        /// Vypnuto leaves Time.timeScale untouched, Aktivace sets it to 0 and Deaktivace sets it
        /// back to 1.
        /// </summary>
        public enum Pauza { Vypnuto, Aktivace, Deaktivace };

        [Tooltip("Pro rychle nalezeni")]
        public string popis;

        [Header("Nastaveni")]
        public GameObject panel;

        [Header("Pauza")]
        [Tooltip("Vypnuto - Nic se nebude delat\nAktivace - Pauza se aktivuje\nDeaktivace - Pauza se deaktivuje")]
        public Pauza pauza;

        [Header("Reklama")]
        [Tooltip("Zobrazi se reklama pri aktivaci reklamy?")]
        public bool reklama;
        /// <summary>
        /// A positive value is passed to ZobrazReklamu as an argument, while 0 calls the overload
        /// without one.
        /// </summary>
        [Range(0f, 2f)]
        public float reklamaCas;

        [Tooltip("Pro zobrazeni tohoto panelu se deaktivuje highlight")]
        [Header("Highlight")]
        public bool highlightDeaktivace;
        [Tooltip("Co bude vybrane na soucasnem panelu pri jeho zobrazeni")]
        [Space(10)]
        public GameObject highlight;
        [Tooltip("Kdyz je hlavni highlight deaktivni nebo schovany")]
        public GameObject highlightNahradni;
        [Tooltip("Co bude vybrane, kdyz se zobrazi novy panel")]
        [Space(10)]
        public GameObject highlightExit;
        [Tooltip("Kdyz je hlavni highlight exit deaktivni nebo schovany")]
        public GameObject highlightExitNahradni;

        [Header("Escape/Cancel chovani")]
        [Tooltip("Jake tlacitko se provadi navrat (Cancel, ESC, Back)")]
        public Button escapeButton;

        [Header("Zvuk override")]
        public bool bezZvuku;
        public AudioClip audioHighlight;
        public AudioClip audioHighlightExit;

        [Header("VR")]
        [Tooltip("VR Trigger (tap nebo magnet) bude volat Escape Button, musi byt vyplnen")]
        public bool triggerJeEscapeButton;

        public bool zobrazKurzor = true;

        [HideInInspector]
        public GameObject prvniPanel;
    }

    [Space(10)]
    public bool debugVypisVybrane;

    [Header("Nastaveni")]
    public GameObject prvniPanel;

    [Header("Panely")]
    public Panely[] panely;

    [Header("Audio")]
    public AudioSource audioSource;
    public AudioClip audioHighlight;
    public AudioClip audioHighlightExit;

    /// <summary>
    /// Every public show call sets this before switching. When true, the switch selects the
    /// previous panel's exit highlight instead of the new panel's highlight.
    /// </summary>
    bool                    highlightExit;

    VR_Nastaveni vrNastaveni;
    GvrViewer gvrViewer;

    /// <summary>
    /// Each successful switch moves the current entry into the previous one, so calling
    /// ZobrazMinulyPanel twice returns to the panel it started from.
    /// </summary>
    Panely minulyPanel;
    Panely soucasnyPanel;

    /// <summary>
    /// Elapsed unscaled seconds for the pending delayed switch. The field is shared and reset
    /// whenever a delayed switch starts.
    /// </summary>
    float pocitaniCasu;

    // Public
    public void ZobrazPanel(GameObject jakyPanel)
    {
        // Cancels any pending delayed switch, so the most recent request wins.
        StopAllCoroutines();

        highlightExit = false;

        ProvedZobrazeniPanelu(jakyPanel);
    }

    public void ZobrazPanel(GameObject jakyPanel, float zaJakDlouhoZobrazit)
    {
        StopAllCoroutines();

        highlightExit = false;
        StartCoroutine(ProvedZobrazeniPaneluCekej(jakyPanel, zaJakDlouhoZobrazit));
    }

    public void ZobrazPanelExit(GameObject jakyPanel)
    {
        StopAllCoroutines();

        highlightExit = true;
        ProvedZobrazeniPanelu(jakyPanel);
    }

    public void ZobrazPanelExit(GameObject jakyPanel, float zaJakDlouhoZobrazit)
    {
        StopAllCoroutines();

        highlightExit = true;
        StartCoroutine(ProvedZobrazeniPaneluCekej(jakyPanel, zaJakDlouhoZobrazit));
    }

    public void ZobrazPanel(string jakyPanel)
    {
        // An unknown name yields null, which ProvedZobrazeniPanelu logs and ignores.
        ZobrazPanel(NajdiPanelPodleJmena(jakyPanel));
    }

    public void ZobrazPanel(string jakyPanel, float zaJakDlouhoZobrazit)
    {
        ZobrazPanel(NajdiPanelPodleJmena(jakyPanel), zaJakDlouhoZobrazit);
    }


    public void ZobrazEscapePanel()
    {
        // While any DialogOkno exists in the scene, escape input does nothing.
        if (FindObjectOfType<DialogOkno>() == null)
        {
            if (soucasnyPanel != null && soucasnyPanel.escapeButton != null)
            {
                // Going back is handed to the button's own onClick listeners rather than to a
                // fixed panel.
                soucasnyPanel.escapeButton.onClick.Invoke();
            }
        }
    }

    public void ZobrazMinulyPanel()
    {
        if (minulyPanel != null)
        {
            // This takes the non-exit path, so highlightExit is cleared and the previous panel's
            // main highlight is selected.
            ZobrazPanel(minulyPanel.panel);
        }
        else
        {
            Debug.Log("<color=red>PanelManager: Zadny minuly panel nebyl nastaven!</color>");
        }
    }

    public string VratSoucasnyPanel()
    {
        // Requires a panel to have been shown first, because soucasnyPanel starts as null.
        return soucasnyPanel.panel.name;
    }

    // Private
    void Start()
    {
        vrNastaveni = FindObjectOfType<VR_Nastaveni>();
        gvrViewer = FindObjectOfType<GvrViewer>();

        if (prvniPanel != null)
        {
            // The first panel is shown without a highlight sound, and highlightExit is still at
            // its default of false.
            ProvedZobrazeniPanelu(prvniPanel, false);
        }
    }

    void Update()
    {
        if (Input.GetButtonDown("Cancel"))
        {
            ZobrazEscapePanel();
        }

        // The VR trigger acts as escape only for panels that set triggerJeEscapeButton.
        if (VR_System.MamVR() && soucasnyPanel != null && soucasnyPanel.triggerJeEscapeButton)
        {
            VR_System.VR vr = VR_System.VratVR();
            switch (vr)
            {
                case VR_System.VR.SyvoNo:
                    // Merge input!
                    if (Merge.MergeInputCardboard.GetInputDown(0))
                    {
                        ZobrazEscapePanel();
                    }
                    break;
                default:
                    // Outside SyvoNo this needs a GvrViewer in the scene; it is looked up once in
                    // Start.
                    if (gvrViewer.Triggered)
                    {
                        ZobrazEscapePanel();
                    }
                    break;
            }
        }
    }

    GameObject NajdiPanelPodleJmena(string jmenoPanelu)
    {
        // An empty name is only logged. The search still runs and normally ends with the not-found
        // log and a null result.
        if (jmenoPanelu.Length == 0)
        {
            Debug.Log("<color=red>PanelManager: Nebylo zadano jmeno panelu</color>");
        }

        foreach(Panely panel in panely)
        {
            // The first entry whose panel name matches exactly, including case, is returned.
            if (panel.panel.name.ToString() == jmenoPanelu)
            {
                return panel.panel;
            }
        }

        Debug.Log("<color=red>PanelManager: Panel " + jmenoPanelu + " nebyl nalezen</color>");
        return null;
    }

    IEnumerator ProvedZobrazeniPaneluCekej(GameObject jakyPanel, float zaJakDlouhoZobrazit)
    {
        pocitaniCasu = 0f;

        while (true)
        {
            // Yields before counting, so even a zero delay waits one frame. Unscaled time keeps
            // the countdown running while Time.timeScale is 0; for example, a 0.5 s delay at 60
            // fps finishes after about 30 frames.
            yield return 0;

            pocitaniCasu += Time.unscaledDeltaTime;

            if (pocitaniCasu >= zaJakDlouhoZobrazit)
            {
                break;
            }
        }
        ProvedZobrazeniPanelu(jakyPanel);
    }

    void ProvedZobrazeniPanelu(GameObject jakyPanel, bool zvuk = true)
    {
        if (jakyPanel == null)
        {
            Debug.Log("<color=red>PanelManager: Zadny panel nebyl prepnut</color>");
            return;
        }

        // Kdyz je videt reklama, neprepinam
        ReklamaManager reklamaManager = FindObjectOfType<ReklamaManager>();
        // While an ad is shown the request is dropped entirely, including a delayed one whose wait
        // has already finished.
        if (reklamaManager != null && reklamaManager.JeReklamaZobrazena())
        {
            return;
        }

        // Every entry is visited: the match is activated and all others are deactivated. If
        // jakyPanel is not in panely, every listed panel ends up hidden and the current and
        // previous records stay unchanged.
        foreach (Panely panel in panely)
        {
            if (panel.panel == jakyPanel)
            {
                // Nastav zaznam o panelech
                minulyPanel = soucasnyPanel;
                soucasnyPanel = panel;

                // Aktivuj panel
                soucasnyPanel.panel.SetActive(true);

                // Aktivovat/Deaktivuj pauzu
                if (soucasnyPanel.pauza == Panely.Pauza.Aktivace)
                {
                    // Freezes scaled time, while delayed switches keep working because they count
                    // unscaled time.
                    Time.timeScale = 0f;


                    EveryplayManager em = FindObjectOfType<EveryplayManager>();
                    if (em != null)
                    {
                        em.Pauza();
                    }

                    // Zobraz reklamu?
                    if (soucasnyPanel.reklama)
                    {
                        // Ads are requested only for panels that also activate the pause.
                        reklamaManager = FindObjectOfType<ReklamaManager>();

                        if (soucasnyPanel.reklamaCas > 0f)
                        {
                            reklamaManager.ZobrazReklamu(soucasnyPanel.reklamaCas);
                        }
                        else
                        {
                            reklamaManager.ZobrazReklamu();
                        }
                    }
                }
                else if (soucasnyPanel.pauza == Panely.Pauza.Deaktivace)
                {
                    Time.timeScale = 1f;


                    EveryplayManager em = FindObjectOfType<EveryplayManager>();
                    if (em != null)
                    {
                        em.Pokracuj();
                    }
                }

                // VR
                if (VR_System.MamVR() && vrNastaveni != null)
                {
                    vrNastaveni.ZobrazKurzor(panel.zobrazKurzor);
                }

                // Vyber highlight
                if (soucasnyPanel.highlightDeaktivace)
                {
                    // With the selection cleared, nothing is focused for gamepad or keyboard
                    // navigation.
                    EventSystem.current.SetSelectedGameObject(null);
                }
                else if (highlightExit)
                {
                    // With no previous panel, the exit path selects nothing and plays no sound.
                    if (minulyPanel != null)
                    {
                        HighlightTlacitka(minulyPanel, true);

                        // Kdyz je panel s vlastnim zvukem, nepouzije se Exit audio
                        if (zvuk && !soucasnyPanel.bezZvuku)
                        {
                            // The incoming panel's own clip takes precedence over the manager-wide
                            // clip. Setting bezZvuku, or passing zvuk as false, silences both.
                            if (soucasnyPanel.audioHighlightExit != null)
                            {
                                audioSource.PlayOneShot(soucasnyPanel.audioHighlightExit);
                            }
                            else if (audioHighlightExit != null)
                            {
                                audioSource.PlayOneShot(audioHighlightExit);
                            }
                        }
                    }
                }
                else
                {
                    HighlightTlacitka(soucasnyPanel, false);

                    // Kdyz je panel s vlastnim zvukem, nepouzije se hlavni audio
                    if (zvuk && !soucasnyPanel.bezZvuku)
                    {
                        if (soucasnyPanel.audioHighlight != null)
                        {
                            audioSource.PlayOneShot(soucasnyPanel.audioHighlight);
                        }
                        else if (audioHighlight != null)
                        {
                            audioSource.PlayOneShot(audioHighlight);
                        }
                    }
                }
            }
            else
            {
                // Deaktivuj ostatni panely
                panel.panel.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Selects highlight or highlightExit on the given panel, falling back to the matching Nahradni
    /// variant when the main highlight is inactive or its Selectable is not interactable. In both
    /// modes the fallback test looks only at highlight. A null fallback leaves the current
    /// selection unchanged, while a null main target clears it.
    /// </summary>
    void HighlightTlacitka(Panely panel, bool exitHighlight)
    {
        bool pouzijNahradni = false;

        // Je naplnen highlight?
        if (panel.highlight != null)
        {
            // Je na scene?
            if (!panel.highlight.activeSelf)
            {
                pouzijNahradni = true;
            }

            // Je interactable?
            if (!pouzijNahradni && panel.highlight.GetComponent<Selectable>() != null)
            {
                if (!panel.highlight.GetComponent<Selectable>().interactable)
                {
                    pouzijNahradni = true;
                }
            }
        }

        if (pouzijNahradni)
        {
            if (exitHighlight)
            {
                if (panel.highlightExitNahradni != null)
                {
                    EventSystem.current.SetSelectedGameObject(panel.highlightExitNahradni);
                }
            }
            else
            {
                if (panel.highlightNahradni != null)
                {
                    EventSystem.current.SetSelectedGameObject(panel.highlightNahradni);
                }
            }
        }
        else
        {
            if (exitHighlight)
            {
                EventSystem.current.SetSelectedGameObject(panel.highlightExit);
            }
            else
            {
                EventSystem.current.SetSelectedGameObject(panel.highlight);
            }
        }
    }
}
