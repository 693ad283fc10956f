/*
 * Applies the graphics level stored in PlayerPrefs under "grafika" to the scene. NastavGrafiku
 * first sets Unity's quality level, but only when KvalitaSystem has set its static flag. It then
 * turns off the effect components of every level and turns on those of the active level, using the
 * desktop list on desktop and the mobile list elsewhere. Next it applies the chosen antialiasing
 * override, and finally switches StereoController directRender when VR is present.
 * KvalitaSystem.Start, KvalitaOvladani and OnLevelWasLoaded all call it.
 */
using UnityEngine;

/// <summary>
/// Prepina stupne grafiky, zapina efekty<para/>
/// Cteni grafiky:  PlayerPrefs.GetInt("grafika")
/// </summary>
public class KvalitaManager : MonoBehaviour
{
    /// <summary>
    /// The entry at index i belongs to graphics level i, so the stored level is used directly as
    /// the index.
    /// </summary>
    [Header("Stupne grafiky")]
    public Stupne[] stupne;

    [System.Serializable]
    public class Stupne
    {
        [Header("Mobilni")]
        public MonoBehaviour[] aktivniEfekty;

        /// <summary>
        /// Vypnuto matches no case in NastavAA, so it leaves the current antiAliasing value
        /// unchanged.
        /// </summary>
        public enum AntialiasingOverride
        {
            Vypnuto,
            x0,
            x2,
            x4,
            x8,
        }
        public AntialiasingOverride antialiasingOverride;

        [Header("Desktop")]
        [Tooltip("Standalone a WebGL")]
        public MonoBehaviour[] aktivniEfektyDesktop;

        public AntialiasingOverride antialiasingOverrideDesktop;
    }

    /// <summary>
    /// Pokud se hraje, potrebuji znovu nastavit
    /// </summary>
    public void NastavGrafiku()
    {
        // Returns 0 when the key has never been stored.
        int grafika = PlayerPrefs.GetInt("grafika");


        // Unity, nastavi kvalitu
        if (KvalitaSystem._unityQualitySettings)
        {
            // Passing false asks Unity to skip expensive changes such as antialiasing. NastavAA
            // sets antialiasing itself when an override is chosen.
            QualitySettings.SetQualityLevel(grafika, false);
        }


        // Hlasene efekty, zapna pouze co ma
        if (stupne.Length > 0)
        {
            // Nastavi vsem stupnum grafiky, vypne efekty
            foreach (Stupne stupenGrafiky in stupne)
            {
                // Every level is cleared first, so an effect listed only in a higher level goes
                // off. For example, an effect listed only in level 3 turns off when switching to
                // level 1.
                foreach (MonoBehaviour efekt in stupenGrafiky.aktivniEfektyDesktop)
                {
                    if (efekt != null)
                    {
                        efekt.enabled = false;
                    }
                }
                foreach (MonoBehaviour efekt in stupenGrafiky.aktivniEfekty)
                {
                    if (efekt != null)
                    {
                        efekt.enabled = false;
                    }
                }
            }

            // V aktivnim stupni grafiky zapne hlasene efekty, na Desktopu ty desktopove
            bool desktop = KonfigurujJoystickyNastaveni.MamDesktop();
            // An effect listed in several levels was just disabled and is enabled again here if
            // the active level lists it.
            foreach (MonoBehaviour efekt in desktop ? stupne[grafika].aktivniEfektyDesktop : stupne[grafika].aktivniEfekty)
            {
                if (efekt != null)
                {
                    efekt.enabled = true;
                }
            }

            // Pokud vynucuji antialiasing
            NastavAA(desktop ? stupne[grafika].antialiasingOverrideDesktop : stupne[grafika].antialiasingOverride);
        }

        NastavVRKvalitu();
    }

    private void NastavVRKvalitu()
    {
        // VR - kdyz ma VR, navrati renderice na normalni
        if (VR_System.MamVR())
        {
            // The choice always uses the mobile list aktivniEfekty, even on desktop. An empty list
            // turns directRender on.
            if (FindObjectOfType<StereoController>() != null && stupne.Length > 0)
            {
                // Kdyz nemam zadne efekty, jsem nejnizsi kvality a je to VR
                if (stupne[PlayerPrefs.GetInt("grafika")].aktivniEfekty.Length == 0)
                {
                    FindObjectOfType<StereoController>().directRender = true;
                }
                else
                {
                    FindObjectOfType<StereoController>().directRender = false;
                }
            }
        }
    }

    void OnLevelWasLoaded()
    {
        // Waits until KvalitaSystem.Start has finished the first setup, which already calls
        // NastavGrafiku once.
        if (KvalitaSystem._init)
        {
            NastavGrafiku();
        }
    }

    private void NastavAA(Stupne.AntialiasingOverride AA)
    {
        switch (AA)
        {
            case Stupne.AntialiasingOverride.x0:
                // QualitySettings.antiAliasing takes 0, 2, 4 or 8 samples. x0 turns multisampling
                // off, while Vypnuto changes nothing.
                QualitySettings.antiAliasing = 0;
                print("KVALITA: AA 0");
                break;
            case Stupne.AntialiasingOverride.x2:
                QualitySettings.antiAliasing = 2;
                print("KVALITA: AA 2");
                break;
            case Stupne.AntialiasingOverride.x4:
                QualitySettings.antiAliasing = 4;
                print("KVALITA: AA 4");
                break;
            case Stupne.AntialiasingOverride.x8:
                QualitySettings.antiAliasing = 8;
                print("KVALITA: AA 8");
                break;
        }
    }
}
