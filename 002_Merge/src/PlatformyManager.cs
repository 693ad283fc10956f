/*
 * Persists across scene loads and settles the platform mode during Awake. It raises the static _TV
 * flag on tvOS, on Android when the device's UI mode is television, or when debugVynutTV is on in
 * the editor, and then forces gamepad and keyboard control on. It then raises one static flag for
 * the special platform chosen in the inspector and initialises the joystick settings, plus the
 * joystick configurator if one is assigned. The static flags are only ever set to true here.
 */
using UnityEngine;

[RequireComponent(typeof(KonfigurujJoystickyNastaveni))]
public class PlatformyManager : MonoBehaviour {

    public enum Platforma { Vypnuto, IDNet, Kongregate, SuperHry, TV };

    [Header("Debug")]
    public bool debugVynutTV;

    [Header("Nastaveni")]
	public Platforma platforma;
	[Tooltip("Menu tlacitko jde do Launcheru\nNepouzije se vraceni do menu")]
	[Header("tvOS")]
	public bool menuTlacitkoDoLauncheru;

    [Header("Komponenty")]
    [Tooltip("Potrebuji pro TV")]
    public KonfigurujJoystickyNastaveni konfigurujJoystickyNastaveni;

    [Tooltip("Nepovinne, pokud neni ve scene. Kdyz vyplnim, jeho Init bude hned v Awaku (pro Init sceny, aby mi ve startu neskocil dal)")]
    public KonfigurujJoysticky konfigurujJoysticky;

	public static bool _IDNet = false;
	public static bool _kongregate = false;
	public static bool _superHry = false;

    public static bool _TV = false;

	void Awake() {
        DontDestroyOnLoad(gameObject);

        if (!Application.isEditor) {
            // Outside the editor the debug override is cleared, so a built game relies only on
            // platform detection.
            debugVynutTV = false;
        }

        // Nastaveni pro TV platformu
        // The Java bridge exists only on Android, so the Android TV test runs only there.
        if (Application.platform == RuntimePlatform.tvOS || (Application.platform == RuntimePlatform.Android && JeToAndroidTV()) || debugVynutTV) {
            _TV = true;

            // Nastaveni je vynucene
            KonfigurujJoystickyNastaveni.gamepad = true;
            KonfigurujJoystickyNastaveni.klavesoveOvladani = true;

            print("TV aktivovan, gamepad je vynuceny");
        }

        // Nastaveni pro specialni platformu
        switch (platforma) {
            case Platforma.IDNet:
                _IDNet = true;
                Debug.Log("<color=green>ID.net aktivovan</color>");
                break;
            case Platforma.Kongregate:
                _kongregate = true;
                Debug.Log("<color=green>Kongregate aktivovan</color>");
                break;
            case Platforma.SuperHry:
                _superHry = true;
                Debug.Log("<color=green>SuperHry aktivovan</color>");
                break;
        }

        // Nastav Joystick/GamePad
        konfigurujJoystickyNastaveni.Init();
        if (konfigurujJoysticky != null) {
            // Automatic init is switched off before the explicit Init call that follows.
            konfigurujJoysticky.autoInit = false;
            konfigurujJoysticky.Init();
        }
	}

    // Funkce vraci zda clovek pouziva TV!
    public static bool JeToAndroidTV()
    {
        // Asks Android's UI mode service, through the Java bridge, for the current mode type and
        // compares it with Configuration.UI_MODE_TYPE_TELEVISION. All Java proxies are disposed
        // before the comparison.
        AndroidJavaClass unityPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = unityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity");

        AndroidJavaClass contextClass = new AndroidJavaClass("android.content.Context");

        AndroidJavaObject uiModeService = contextClass.GetStatic<AndroidJavaObject>("UI_MODE_SERVICE");
        AndroidJavaObject uiMode = activity.Call<AndroidJavaObject>("getSystemService", uiModeService);

        int modeValInt = uiMode.Call<int>("getCurrentModeType");

        AndroidJavaClass configClass = new AndroidJavaClass("android.content.res.Configuration");
        int tvInt = configClass.GetStatic<int>("UI_MODE_TYPE_TELEVISION");
        unityPlayerClass.Dispose(); activity.Dispose(); contextClass.Dispose(); uiModeService.Dispose(); uiMode.Dispose(); configClass.Dispose();

        if (tvInt == modeValInt)
        {
            return true;
        }

        return false;
    }
}
