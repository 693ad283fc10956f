using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Nuti hrace pouzit ovladac, shield, klavesnici a pro Desktop vypne highlight v GUI <para/>
/// Der Spieler muss den Controller, shield, Tastatur verwenden
/// </summary>
[RequireComponent(typeof(PlatformyManager))]
public class KonfigurujJoystickyNastaveni : MonoBehaviour
{
    [Header("Debug")]
    public DebugVynuceni debugVynuceni;
    public enum DebugVynuceni
    {
        Vypnuto,
        VynutGamepad,
        VynutShield,
        VynutDotyk
    }

    [Header("Nastaveni")]
    public bool vypniHighlightProDesktop;

    public static bool gamepad;
    public static bool shield;
    public static bool klavesoveOvladani;
    public static bool _vypniHighlightProDesktop = false;

    /// <summary>
    /// Jsem v Desktop verzi?
    /// </summary>
    public static bool MamDesktop()
    {
        // A web portal build runs in the web player, a desktop build in the standalone players.
        return Application.platform == RuntimePlatform.WebGLPlayer || Application.platform == RuntimePlatform.WindowsPlayer
            || Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.LinuxPlayer;
    }

    /// <summary>
    /// Jsem v obecne verzi?
    /// </summary>
    public static bool MamOvladac()
    {
        if (gamepad || shield)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Jsem v pocitacove verzi?
    /// </summary>
    public static bool MamKlavesoveOvladani()
    {
        if (klavesoveOvladani)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Pri prechodu nezrusi plugin
    /// </summary>
    void Awake()
    {
        // Kept across scene loads so that the static controller flags survive and OnLevelWasLoaded
        // runs again for each new scene.
        DontDestroyOnLoad(this.gameObject);
    }

    void OnLevelWasLoaded()
    {
        NajdiJoysticky();
    }

    public void Init()
    {
        NajdiJoysticky();

        // Copies the inspector value into a static field that KonfigurujJoysticky reads without a
        // reference to this instance.
        _vypniHighlightProDesktop = vypniHighlightProDesktop;

        if (MamDesktop())
        {
            klavesoveOvladani = true;
            print("KJoysN: Zapinam klavesy pro Desktop");
        }
    }

    public static void NajdiJoysticky()
    {
        string[] aktivniOvladace = Input.GetJoystickNames();
        foreach (string ovladac in aktivniOvladace)
        {

            // Any name containing "NVIDIA" counts as a Shield. Empty names, which Unity can report
            // for disconnected slots, are not counted as a gamepad.
            if (ovladac.Contains("NVIDIA"))
            {
                shield = true;
                print("KJoysN: nVidia Shield nalezen");
            }
            else if (ovladac.Length > 0)
            {
                gamepad = true;
                print("KJoysN: Obecny joystick nalezen: " + ovladac);
            }
        }

        // A found controller forces key control. With none found, all flags are reset, so a
        // gamepad flag set earlier is cleared after it is unplugged.
        if (MamOvladac())
        {
            klavesoveOvladani = true;
        }
        else
        {
            klavesoveOvladani = false;
            gamepad = false;
            shield = false;
        }
    }
}
