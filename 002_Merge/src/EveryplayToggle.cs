/*
 * Drives a UI Toggle or Button that switches the saved "everyplay" PlayerPrefs flag between 1 and
 * 0, recolouring an Image or the control and optionally playing a sound on each change. Start
 * reads the flag into the control. Proved writes the Toggle's new state back, or flips the flag on
 * a Button press. When Everyplay is unsupported, Proved shows a dialog instead and, for a Toggle,
 * puts it back. The Toggle takes priority: the Button is used only when no Toggle is assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class EveryplayToggle : MonoBehaviour
{
    /// <summary>
    /// When true, the Toggle shows the reverse of the flag, so isOn false means enabled.
    /// </summary>
    public bool toggleIsOnInverzne = false;
    [Header("Debug")]
    public bool debugVynutKompatibilitu = true;
    [Header("Nastaveni")]
    public string hlaskaNekompatibility = "IT IS NOT COMPATIBLE WITH YOUR DEVICE :(";
    [Space(10)]
    public bool zvukZmena = false;
    public AudioClip zvukAktivace;
    public AudioClip zvukDeaktivace;
    [Header("Zmena")]
    public bool zmenBarvu = true;
    public Color barvaNormalniho = Color.white;
    public Color barvaAktivovaneho = Color.red;

    [Header("Komponenty")]
    public Toggle toggleEveryplay;
    public Button buttonEveryplay;
    [Tooltip("Pokud chci zmenit barvu nejakeho Image")]
    public Image imageEveryplay;

    //Komponenty
    public AudioSource audioSource;

    //Promenne
    bool muzuToggle = false;

    public void Proved()
    {
        if(toggleEveryplay!=null)
        {
            if (muzuToggle == true)
            {
                if (Everyplay.IsSupported() == true || debugVynutKompatibilitu == true)
                {
                    bool onCheck = toggleEveryplay.isOn;

                    // With inversion, isOn true is read as disabled, so the saved flag becomes 0.
                    if(toggleIsOnInverzne == true)
                    {
                        onCheck = !onCheck;
                    }

                    if (onCheck == true)
                    {
                        PlayerPrefs.SetInt("everyplay", 1);
                        Zmena(toggleEveryplay, true);
                        print("Everyplay: Toggle zapinam");
                    }
                    else
                    {
                        PlayerPrefs.SetInt("everyplay", 0);
                        Zmena(toggleEveryplay, false);
                        print("Everyplay: Toggle vypinam");
                    }
                }
                else
                {
                    // Reverts the user's click; muzuToggle is cleared around it so any Proved call
                    // caused by this change does nothing.
                    muzuToggle = false;
                    toggleEveryplay.isOn = !toggleEveryplay.isOn;
                    FindObjectOfType<DialogManager>().ZobrazDialog(hlaskaNekompatibility);
                    muzuToggle = true;
                }
            }
        } else if(buttonEveryplay!=null)
        {
            if (Everyplay.IsSupported() == true ||debugVynutKompatibilitu == true)
            {
                // Button mode keeps no state of its own, so the saved flag decides: 0 (also what a
                // missing key reads as) turns it on, and anything else turns it off.
                if (PlayerPrefs.GetInt("everyplay") == 0)
                {
                    PlayerPrefs.SetInt("everyplay", 1);
                    Zmena(buttonEveryplay, true);
                    print("Everyplay: Button zapinam");
                }
                else
                {
                    PlayerPrefs.SetInt("everyplay", 0);
                    Zmena(buttonEveryplay, false);
                    print("Everyplay: Button vypinam");
                }
            } else
            {
                FindObjectOfType<DialogManager>().ZobrazDialog(hlaskaNekompatibility);
            }
        }
    }

    void Awake()
    {
        // Reset here, so the inspector value has no effect at runtime and only
        // Everyplay.IsSupported decides.
        debugVynutKompatibilitu = false;

        // Hidden on TV platforms and in VR; an object deactivated in Awake gets no Start, so the
        // flag is never loaded there.
        if (PlatformyManager._TV)
        {
            gameObject.SetActive(false);
        }

        if (VR_System.MamVR())
        {
            gameObject.SetActive(false);
        }
    }

    // Use this for initialization
    void Start ()
    {
        if (toggleEveryplay != null)
        {
            muzuToggle = false;
            // A flag of 1 becomes isOn true, or false when inverted; any other value gives the
            // opposite.
            if (PlayerPrefs.GetInt("everyplay") == 1)
            {
                if(toggleIsOnInverzne == true)
                {
                    toggleEveryplay.isOn = false;
                }
                else
                {
                    toggleEveryplay.isOn = true;
                }

                Zmena(toggleEveryplay, true);
                print("Everyplay: Toggle bude aktivovano");
            }
            else
            {
                if (toggleIsOnInverzne == true)
                {
                    toggleEveryplay.isOn = true;
                }
                else
                {
                    toggleEveryplay.isOn = false;
                }
                
                Zmena(toggleEveryplay, false);
                print("Everyplay: Toggle bude deaktivovano");
            }
            muzuToggle = true;
        }
        else if(buttonEveryplay!=null)
        {
            if (PlayerPrefs.GetInt("everyplay") == 1)
            {
                Zmena(buttonEveryplay, true);
                print("Everyplay: Toggle bude aktivovano");
            }
            else
            {
                Zmena(buttonEveryplay, false);
                print("Everyplay: Toggle bude deaktivovano");
            }
        }
    }

    /// <summary>
    /// Gives feedback for state stav: it sets the Image colour if one is assigned, otherwise the
    /// control's normal colour; the sound plays only when zvukZmena is on and needs audioSource.
    /// </summary>
    void Zmena(Selectable uiPrvek, bool stav)
    {
        if(zmenBarvu == true)
        {
            if (imageEveryplay != null)
            {
                if (stav == true)
                {
                    imageEveryplay.color = barvaAktivovaneho;
                }
                else
                {
                    imageEveryplay.color = barvaNormalniho;
                }
            }
            else
            {
                ColorBlock barva = uiPrvek.colors;

                if (stav == true)
                {
                    barva.normalColor = barvaAktivovaneho;
                }
                else
                {
                    barva.normalColor = barvaNormalniho;
                }

                uiPrvek.colors = barva;
                // Disabling and re-enabling makes the Selectable re-apply its colour transition,
                // so the new normal colour shows at once.
                uiPrvek.enabled = false;
                uiPrvek.enabled = true;
            }
        }

        if (zvukZmena == true)
        {
            if (stav == true)
            {
                audioSource.PlayOneShot(zvukAktivace);
            }
            else
            {
                audioSource.PlayOneShot(zvukDeaktivace);
            }
        }
    }
}
