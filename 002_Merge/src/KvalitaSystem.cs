/*
 * Picks a default graphics level on the first launch and then applies the stored level through
 * KvalitaManager. On a Shield it stores the highest level. Otherwise it walks defaultniGrafika in
 * order, keeps the last row whose CPU and RAM minimums the device meets, and stores that row's
 * desktop or mobile level. The key "prvniSpusteni_grafika" stops this from running again. Start
 * also publishes the static flags that KvalitaManager reads.
 */
using UnityEngine;

/// <summary>
/// Automaticke vyhodnoceni grafiky, ktere rekne unity kterou kvalitu nastavit<para/>
/// Cteni grafiky:  PlayerPrefs.GetInt("grafika")
/// </summary>
public class KvalitaSystem : MonoBehaviour
{
    [Header("Nastaveni")]
    [Tooltip("Bude pouzivat Quality Settings od Unity")]
    public bool unityQualitySettings = true;

    /// <summary>
    /// This is the index of the highest level, counting from 0. A value of 5 means levels 0 to 5.
    /// </summary>
    [Range(0, 5)]
    [Tooltip("0 je prvni stupen")]
    public int pocetStupnuGrafiky = 5;

    /// <summary>
    /// Rows must rise in their requirements, because the search stops at the first row that fails.
    /// </summary>
    [Tooltip("Jaka bude grafika pri prvnim spusteni, Shield je na maximum")]
    public DefaultniGrafika[] defaultniGrafika;

    /// <summary>
    /// Statics let KvalitaManager read the setting without a reference. They stay at their defaults
    /// until Start runs.
    /// </summary>
    public static bool _unityQualitySettings = false;
    /// <summary>
    /// Set only after the first NastavGrafiku, so KvalitaManager.OnLevelWasLoaded does not apply
    /// the level before then.
    /// </summary>
    public static bool _init;

    [System.Serializable]
    public class DefaultniGrafika
    {
        [Header("Minimalni pozadavky")]
        public PozadavkyCpu pozadavkyCPU;
        public PozadavkyRam pozadavkyRAM;

        [Header("Nastavena grafika")]
        [Range(0, 5)]
        public int mobilniGrafika;
        [Range(0, 5)]
        public int desktopGrafika;
    }

    void Start()
    {
        PrvniSpusteni();

        // Must be set before NastavGrafiku, which reads this flag.
        _unityQualitySettings = unityQualitySettings;

        // Pokud existuje KvalitaManager, nastavi ho
        KvalitaManager kManager = FindObjectOfType<KvalitaManager>();
        if (kManager != null)
        {
            kManager.NastavGrafiku();
        }

        _init = true;
    }

    /// <summary>
    /// Definuje co potrebuji za hardware
    /// </summary>
    public enum PozadavkyCpu
    {
        MHZ_1000,
        MHZ_1400,
        MHZ_2000,
    }

    /// <summary>
    /// Definuje co potrebuji za hardware
    /// </summary>
    public enum PozadavkyRam
    {
        MB_1000,
        MB_1500,
        MB_2000,
        MB_2500,
    }

    /// <summary>
    /// Nastavi grafiku podle pluginu nVidieShield
    /// </summary>
    void PrvniSpusteni()
    {
        // Nastavi se, pokud jiz neexistuje
        if (PlayerPrefs.GetInt("prvniSpusteni_grafika") != 1)
        {
            // Rovna nastavene grafice na shieldu
            if (KonfigurujJoystickyNastaveni.shield)
            {
                // Uses the static shield flag as KonfigurujJoystickyNastaveni.NajdiJoysticky last
                // left it.
                PlayerPrefs.SetInt("grafika", pocetStupnuGrafiky);
            }
            else // Jine zarizeni
            {
                // Defaultni grafika nastaveni pro zvolenou platformu
                int vybranyStupen = 0;

                // Zjisteni hardwaru
                int cpuMhz = SystemInfo.processorFrequency;
                // processorFrequency is in MHz and returns 0 when it cannot be determined. In that
                // case every row fails and row 0 is used.
                print("KvalitaSystem CPU: " + cpuMhz);
                int ramMB = SystemInfo.systemMemorySize;
                print("KvalitaSystem RAM: " + ramMB);

                // Kontroluje parametry zarizeni
                for (int i = 0; i < defaultniGrafika.Length; i++)
                {
                    // Example with rows requiring 1000/1000, 1400/1500 and 2000/2500: a device
                    // with 1800 MHz and 2048 MB passes rows 0 and 1, fails row 2 on CPU and stops,
                    // so vybranyStupen is 1.
                    if (ZjisteniHardwaru(defaultniGrafika[i].pozadavkyCPU, cpuMhz, defaultniGrafika[i].pozadavkyRAM, ramMB))
                    {
                        // Row 0 stays selected even when the device fails it.
                        vybranyStupen = i;
                    }
                    else
                    {
                        break;
                    }
                }

                if (KonfigurujJoystickyNastaveni.MamDesktop())
                {
                    PlayerPrefs.SetInt("grafika", defaultniGrafika[vybranyStupen].desktopGrafika);
                }
                else
                {
                    PlayerPrefs.SetInt("grafika", defaultniGrafika[vybranyStupen].mobilniGrafika);
                }
            }

            // The flag is written only after the level is stored.
            PlayerPrefs.SetInt("prvniSpusteni_grafika", 1);


            print("Kvalita: Nastavuji defaultni grafiku");
        }
    }

    /// <summary>
    /// Vraci true, pokud to zarizeni zvlada
    /// </summary>
    bool ZjisteniHardwaru(PozadavkyCpu cpu, int cpuMhz, PozadavkyRam ram, int ramMB)
    {
        bool cpuKvalita = false;
        if (cpu == PozadavkyCpu.MHZ_1000 && cpuMhz >= 1000)
        {
            cpuKvalita = true;
        }
        else if (cpu == PozadavkyCpu.MHZ_1400 && cpuMhz >= 1400)
        {
            cpuKvalita = true;
        }
        else if (cpu == PozadavkyCpu.MHZ_2000 && cpuMhz >= 2000)
        {
            cpuKvalita = true;
        }

        bool ramKvalita = false;
        if (ram == PozadavkyRam.MB_1000 && ramMB >= 1000)
        {
            ramKvalita = true;
        }
        else if (ram == PozadavkyRam.MB_1500 && ramMB >= 1500)
        {
            ramKvalita = true;
        }
        else if (ram == PozadavkyRam.MB_2000 && ramMB >= 2000)
        {
            ramKvalita = true;
        }
        else if (ram == PozadavkyRam.MB_2500 && ramMB >= 2500)
        {
            ramKvalita = true;
        }

        // Both the CPU and the RAM requirement must pass. For example, MHZ_1400 with 1500 MHz
        // passes, but MB_2000 with 1900 MB fails, so the result is false.
        if (cpuKvalita && ramKvalita)
        {
            return true;
        }
        return false;
    }
}
