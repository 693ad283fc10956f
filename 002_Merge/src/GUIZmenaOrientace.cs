/*
 * Sets the CanvasScaler's width-height match and the main camera's field of view for portrait or
 * landscape. When KonfigurujJoystickyNastaveni.MamDesktop() is true, the landscape values are
 * applied once in Start. Otherwise the orientation is polled every second, and polling does
 * nothing while detekujOrientaci is off. soucasneFOV holds the last FOV applied so other scripts
 * can read it.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUIZmenaOrientace : MonoBehaviour {

    //Aktivace
    [Header("Aktivace")]
    public bool detekujOrientaci = true;
    [Range(0, 1)]
    public float landscapeMatch = 1;

    [Header("Nastaveni")]
    [Range(0, 1)]
    public float portraitMatch;

    [Space(10)]
    public int portraitFOV = 60;
    public int landscapeFOV = 60;

    [Header("FOV")]
    [Tooltip("Urceno pro cteni jinych skriptu")]
    public int soucasneFOV;

    //Ostatni
    private CanvasScaler canvasScaler;
    private Camera kamera;

//--------------------------------------------------------------------------

	void Start ()
    {
        canvasScaler = GetComponent<CanvasScaler>();
        kamera = Camera.main;

        if(KonfigurujJoystickyNastaveni.MamDesktop())
        {
            NastavLandscape();
        }
        else
        {
            InvokeRepeating("NastavScalerPodleOrientace", 0, 1);
        }
	}

    void OnLevelWasLoaded()
    {
        // Camera.main may be a different object after a scene load, and the next poll applies the
        // FOV to it.
        kamera = Camera.main;
    }

    void NastavScalerPodleOrientace()
    {
        if (!detekujOrientaci)
            return;

        // Any other orientation value leaves the last settings in place.
        var orientace = Screen.orientation;
        
        if(orientace == ScreenOrientation.Portrait || orientace == ScreenOrientation.PortraitUpsideDown)
        {
            NastavPortrait();
        }
        else if (orientace == ScreenOrientation.LandscapeLeft || orientace == ScreenOrientation.LandscapeRight)
        {
            NastavLandscape();
        }
    }

    void NastavPortrait()
    {
        canvasScaler.matchWidthOrHeight = portraitMatch;

        // Without a main camera, only the scaler changes and soucasneFOV keeps its old value.
        if (kamera != null)
        {
            kamera.fieldOfView = portraitFOV;
            soucasneFOV = portraitFOV;
        }
    }

    void NastavLandscape()
    {
        canvasScaler.matchWidthOrHeight = landscapeMatch;

        if(kamera != null)
        {
            kamera.fieldOfView = landscapeFOV;
            soucasneFOV = landscapeFOV;
        }
    }
}
