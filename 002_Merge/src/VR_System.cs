/*
 * Holds the active VR mode in static fields that any script can read through MamVR, VratVR and the
 * related methods. Awake keeps the object across scene loads and records the starting screen
 * orientation. It then takes the forced mode from the inspector, or reads the saved mode from
 * PlayerPrefs, and switches GUI objects to match. Start locks the screen to landscape-left when a
 * saved (normal) VR mode is active, then calls nactiScenuInit.Proved(). OmezOrientaci(false)
 * restores whatever ZjistiPuvodniOrientaci recorded.
 */
using UnityEngine;

[RequireComponent(typeof(PlatformyManager))]
public class VR_System : MonoBehaviour
{

    [Header("Nastaveni")]
    [Tooltip("Ma Unity nastavenou automatickou orientaci?\nZapni i kdyz mas dva Landscapy")]
    public bool autoOrientace;
    public VRGUI[] VRGui;



    /// <summary>
    /// These statics are written only in Init and are shared by every reader, including
    /// VR_Ovladani.
    /// </summary>
    public static VR _normalniVR;
    public static VR _vynucenaVR;
    [Header("Vynucena VR")]
    public VR vynucenaVR;

    ScreenOrientation puvodniOrientace;
    bool[] puvodniAutoOrientace = new bool[4];

    [Header("Komponenty")]
    public NactiScenuInit nactiScenuInit;

    #region GetSet
    /// <summary>
    /// 0 = vypnuto, 1 = Cardboard, 2 = SyvoNo, 3 = MVRVxMask;
    /// </summary>
    public enum VR { Vypnuto, Cardboard, SyvoNo, MVRVxMask }

    public static bool MamVR()
    {
        if (_normalniVR == VR.Vypnuto && _vynucenaVR == VR.Vypnuto)
            return false;
        else
            return true;
    }
    /// <summary>
    /// True when either slot equals typVR; passing Vypnuto therefore returns true whenever either
    /// slot is off.
    /// </summary>
    public static bool MamVR(VR typVR)
    {
        if (_normalniVR == typVR || _vynucenaVR == typVR)
            return true;
        else
            return false;
    }

    public static bool MamNormalniVR()
    {
        if (_normalniVR == VR.Vypnuto)
            return false;
        else
            return true;
    }

    public static bool MamVynucenouVR()
    {
        if (_vynucenaVR == VR.Vypnuto)
            return false;
        else
            return true;
    }

    /// <summary>
    /// Ma prioritu normalni VR, pak vynucena
    /// </summary>
    public static VR VratVR()
    {
        // With normal Cardboard and forced SyvoNo this returns Cardboard; SyvoNo is returned only
        // when normal is Vypnuto.
        if (_normalniVR != VR.Vypnuto)
            return _normalniVR;
        else if (_vynucenaVR != VR.Vypnuto)
            return _vynucenaVR;
        else
            return VR.Vypnuto;
    }
    #endregion
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
        // Records the orientation before Init or Start can change it, so a later restore has the
        // right values.
        ZjistiPuvodniOrientaci();
        Init();
    }

    void Start()
    {
        // Only a saved (normal) mode locks the orientation; a forced mode leaves it as it is.
        if (_normalniVR != VR.Vypnuto)
        {
            OmezOrientaci(true);
        }
        nactiScenuInit.Proved();
    }

    void Init()
    {
        _vynucenaVR = vynucenaVR;

        if (_vynucenaVR == VR.Vypnuto)
        {
            // A missing key yields 0, which is Vypnuto; while a forced mode is set, _normalniVR is
            // not read and keeps its current static value.
            _normalniVR = (VR)PlayerPrefs.GetInt("VRSystem");
        }
        else
        {
            Debug.Log("<color=green>" + _vynucenaVR.ToString() + " vynucen</color>");
        }
        NastavVRGUI();
    }



    void NastavVRGUI()
    {
        VR typVR = VratVR();

        bool nalezeno = false;

        // Only the first entry whose typVR lists the current mode is applied; later entries that
        // list it are ignored, and with no match no GameObject changes. Vypnuto can be listed to
        // set the non-VR GUI.
        foreach (var popisy in VRGui)
        {
            foreach (var item in popisy.typVR)
            {
                // testuje jestli existuje VR ze seznamu
                if (item == typVR)
                {
                    foreach (var gui in popisy.zobrazGUI)
                    {
                        gui.SetActive(true);
                    }
                    foreach (var gui in popisy.schovejGUI)
                    {
                        gui.SetActive(false);
                    }
                    nalezeno = true;
                    break;
                }
            }
            if (nalezeno)
                break;
        }


    }

    public void NastavSkoreManager(bool aktivni)
    {
        // Calls only the first SkoreManager found in the loaded scenes, and does nothing when
        // there is none.
        SkoreManager skoreManager = FindObjectOfType<SkoreManager>();
        if (skoreManager != null)
            skoreManager.NastavSkoreManager(aktivni);
    }

    // orientace
    void ZjistiPuvodniOrientaci()
    {
        // Records only one of the two sets: the four autorotate flags when autoOrientace is on,
        // otherwise the fixed orientation, which matches how OmezOrientaci restores it.
        if (autoOrientace)
        {
            puvodniAutoOrientace[0] = Screen.autorotateToLandscapeLeft;
            puvodniAutoOrientace[1] = Screen.autorotateToLandscapeRight;
            puvodniAutoOrientace[2] = Screen.autorotateToPortrait;
            puvodniAutoOrientace[3] = Screen.autorotateToPortraitUpsideDown;
        }
        else
        {
            puvodniOrientace = Screen.orientation;
        }
    }

    /// <summary>
    /// Zakaze orientaci podle Unity.
    /// </summary>
    public void OmezOrientaci(bool stav)
    {
        if (stav)
        {
            if (autoOrientace)
            {
                // All autorotation is switched off first, so the forced landscape-left is not
                // rotated away again.
                Screen.autorotateToLandscapeLeft = false;
                Screen.autorotateToLandscapeRight = false;
                Screen.autorotateToPortrait = false;
                Screen.autorotateToPortraitUpsideDown = false;
            }

            if (Screen.orientation != ScreenOrientation.LandscapeLeft)
            {
                Screen.orientation = ScreenOrientation.LandscapeLeft;
            }
        }
        else
        {
            if (autoOrientace)
            {
                // AutoRotation is set back before the saved flags are restored, so rotation
                // resumes with exactly the sides that were allowed before.
                Screen.orientation = ScreenOrientation.AutoRotation;
                Screen.autorotateToLandscapeLeft = puvodniAutoOrientace[0];
                Screen.autorotateToLandscapeRight = puvodniAutoOrientace[1];
                Screen.autorotateToPortrait = puvodniAutoOrientace[2];
                Screen.autorotateToPortraitUpsideDown = puvodniAutoOrientace[3];
            }
            else
            {
                Screen.orientation = puvodniOrientace;
            }
        }
    }
    [System.Serializable]
    public class VRGUI
    {
        /// <summary>
        /// Serves only as a label for the entry; the shown code never reads it.
        /// </summary>
        public string popis;
        [Space(10)]
        public VR[] typVR;
        public GameObject[] zobrazGUI;
        public GameObject[] schovejGUI;
    }
}
