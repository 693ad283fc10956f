/*
 * Handles the menu buttons that switch the VR mode. Most switch-on paths check the device with
 * TestVR (gyroscope, optional gamepad, landscape orientation). NastavVR then stores the chosen
 * mode in VR_System and PlayerPrefs, shows an optional loading panel, reloads the configured scene
 * at end of frame and reinitialises ads. Switching off skips TestVR. Start resolves the
 * "<current>" scene name, hides the menu button on platforms where switching isn't offered, and
 * colours the icon red while VR is on.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class VR_Menu : MonoBehaviour {

    [Header("Pozadavky")]
    public bool vyzadujeOvladac;
    /// <summary>
    /// Only left landscape is accepted. These flags are private, so TestVR rejects LandscapeRight
    /// unless the code changes.
    /// </summary>
    private bool landscapeLeft = true;
    private bool landscapeRight = false;
    [Header("Defaultni VR")]
    [Tooltip("Nastavuji kdyz mam pouze jednu VR")]
    public VR_System.VR defaultniVR;

    [Header("Panely")]
    [Tooltip("Tento panel se zobrazi kdyz se meni VR - hodi se")]
    public GameObject loadingPanel;
    [Tooltip("Panel se seznamem typu VR v hlavnim menu\n\npouze pro metodu: ProvedZobrazPanelVRsVypinacem();")]
    public GameObject typyVRPanel;
    [Header("Ikonka hlavni menu")]
    [Tooltip("Pro schovani, kdyz je ATV, Shield, Desktop nebo vynucena - nepovinne")]
    public GameObject VRMenuTlacitko;
    [Tooltip("Ikonka aktivace VR (cervena kdyz aktivni) - nepovinne")]
    public RawImage VRIkonka;

    [Header("Nastaveni")]
    [Tooltip("Jaka scena se bude nacitat po provedeni, slouzi k restartu nebo skoku do menu")]
    public bool nactiScenu = true;
    public string jmenoSceny = "<current>";

    /// <summary>
    /// Works as a toggle: when VR is on, the button turns it off; otherwise it opens the panel
    /// listing VR types.
    /// </summary>
    public void ProvedZobrazPanelVRsVypinacem() {
        if (VR_System._normalniVR != VR_System.VR.Vypnuto) {
            ProvedVypnutiVR();
        } else {
            FindObjectOfType<PanelManager>().ZobrazPanel(typyVRPanel);
        }
    }

    public void ProvedNastavDefaultniVRsVypinacem() {
        if (VR_System._normalniVR != VR_System.VR.Vypnuto) {
            ProvedVypnutiVR();
        } else if (TestVR()) {
            NastavVR(defaultniVR);
        }
    }

    /// <summary>
    /// Cardboard with the "vrBezTlacitek" flag set, which VR_Reticle and VR_Selectable read to
    /// enable dwell (gaze) clicking.
    /// </summary>
    public void ProvedBezTlacitekVR() {
        if (TestVR()) {
            NastavVR(VR_System.VR.Cardboard, true);
        }
    }

    public void ProvedCardboardVR() {
        if (TestVR()) {
            NastavVR(VR_System.VR.Cardboard);
        }
    }

    public void ProvedSyvoNo() {
        if (TestVR()) {
            NastavVR(VR_System.VR.SyvoNo);
        }
    }

    public void ProvedVypnutiVR() {
        // Requires an object tagged MainCamera to exist, because the result of the tag search is
        // used without a check.
        GameObject.FindWithTag("MainCamera").tag = "Untagged";
        NastavVR(VR_System.VR.Vypnuto);
        NastavReklamu();
    }

    private void Start() {
        if (jmenoSceny == "<current>") {
            jmenoSceny = SceneManager.GetActiveScene().name;
        }
        if (VRMenuTlacitko != null) {
            if (VR_System.MamVynucenouVR() || KonfigurujJoystickyNastaveni.shield || PlatformyManager._TV || KonfigurujJoystickyNastaveni.MamDesktop()) {
                VRMenuTlacitko.SetActive(false);
            }
        }
        if (VRIkonka != null) {
            if (VR_System.MamVR()) {
                VRIkonka.color = Color.red;
            } else {
                VRIkonka.color = Color.white;
            }
        }
    }

    /// <summary>
    /// Every call made without bezTlacitek deletes the "vrBezTlacitek" key, so switching mode or
    /// turning VR off clears dwell clicking. The mode is stored as its enum integer under
    /// "VRSystem".
    /// </summary>
    private void NastavVR(VR_System.VR typVR, bool bezTlacitek = false) {
        if (bezTlacitek) {
            PlayerPrefs.SetInt("vrBezTlacitek", 1);
        } else {
            PlayerPrefs.DeleteKey("vrBezTlacitek");
        }
        VR_System._normalniVR = typVR;
        PlayerPrefs.SetInt("VRSystem", (int)typVR);
        if (loadingPanel != null) {
            FindObjectOfType<PanelManager>().ZobrazPanel(loadingPanel);
        }
        if (nactiScenu) {
            // The load waits in a coroutine until end of frame, so the frame that shows the
            // loading panel finishes rendering before the scene is replaced.
            StartCoroutine(NactiLevel());
        }
        NastavReklamu();
    }

    private void NastavReklamu() {
        var r = FindObjectOfType<ReklamaManager>();
        if (r != null) {
            r.InitReklama();
        }
    }

    private IEnumerator NactiLevel() {
        yield return new WaitForEndOfFrame();
        SceneManager.LoadScene(jmenoSceny);
    }

    /// <summary>
    /// Returns true only with a gyroscope, a gamepad when one is required, and an accepted
    /// orientation. Each failure shows a dialog when a DialogManager exists.
    /// </summary>
    private bool TestVR() {
        var d = FindObjectOfType<DialogManager>();
        if (!SystemInfo.supportsGyroscope) {
            if (d != null) {
                d.ZobrazDialog("YOU NEED DEVICE WITH GYROSCOPE!", 6);
            }
            return false;
        }
        if (vyzadujeOvladac) {
            if (!KonfigurujJoystickyNastaveni.MamOvladac()) {
                if (d != null) {
                    d.ZobrazDialog("YOU NEED A GAMEPAD!", 6);
                }
                return false;
            }
        }
        // With the default flags, a device in LandscapeRight gets the "rotate 180°" hint, and
        // portrait gets the plain landscape-left message.
        if (Screen.orientation == ScreenOrientation.LandscapeLeft && landscapeLeft) {
            return true;
        } else if (Screen.orientation == ScreenOrientation.LandscapeRight && landscapeRight) {
            return true;
        } else {
            if (d != null) {
                if (landscapeLeft && landscapeRight) {
                    d.ZobrazDialog("DEVICE HAS TO BE IN THE LANDSCAPE MODE!", 6);
                } else if (landscapeLeft) {
                    if (Screen.orientation == ScreenOrientation.LandscapeRight) {
                        d.ZobrazDialog("DEVICE HAS TO BE IN THE LANDSCAPE LEFT MODE\n(ROTATE 180°)!", 6);
                    } else {
                        d.ZobrazDialog("DEVICE HAS TO BE IN THE LANDSCAPE LEFT MODE!", 6);
                    }
                } else if (landscapeRight) {
                    if (Screen.orientation == ScreenOrientation.LandscapeLeft) {
                        d.ZobrazDialog("DEVICE HAS TO BE IN THE LANDSCAPE RIGHT MODE\n(ROTATE 180°)!", 6);
                    } else {
                        d.ZobrazDialog("DEVICE HAS TO BE IN THE LANDSCAPE RIGHT MODE!", 6);
                    }
                }
            } else {
                print("DEVICE HAS TO BE IN LANDSCAPE MODE!");
            }
        }
        return false;
    }

}
