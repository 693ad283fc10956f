/*
 * Makes a startup choice once per process: either a one-time action or loading the normal scene.
 * Proved is guarded by a static flag. It works out whether the current platform (desktop, TV,
 * Shield, forced VR or no gyroscope) should skip the one-time action. It then either performs that
 * action, remembered in PlayerPrefs under the scene and object name, or loads nactenaScena.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class NactiScenuInit : MonoBehaviour {

    public enum AkceJednou { Vypnuto, NactiScenu, ZobrazPanel }

    [Header("Debug")]
    public bool debugDeaktivuj;
    [Header("Proved jednou")]
    [Tooltip("Vynuti pusteni pokazde")]
    public bool debug;
    [Space(10)]
    public AkceJednou akceJednou;
    public GameObject zobrazenyPanelJednou;
    [Header("Nacteni sceny")]
    [Tooltip("Scena, ktera se nacte")]
    public string nactenaScena = "Menu";
    public string nactenaScenaJednou = "InitObecnaVR";
    [Space(10)]
    public bool ignorujNaDesktopu = true;
    public bool ignorujNaVynuceneVR = true;
    public bool ignorujNaShieldu = true;
    public bool ignorujNaTV = true;
    [Tooltip("Pokud nema zarizeni Gyroscope, bude ignorovano")]
    public bool ignorujBezGyra = true;
    /// <summary>
    /// Static and set before any other check, so only the first Proved call from any instance in
    /// the process does anything.
    /// </summary>
    public static bool init = false;

    public void Proved() {
        if (!Application.isEditor) {
            debug = false;
        }
        if (init) {
            return;
        }
        init = true;
        var ignorujToTentokrat = false;
        if (ignorujNaDesktopu && KonfigurujJoystickyNastaveni.MamDesktop()) {
            ignorujToTentokrat = true;
        }
        if (ignorujNaTV && PlatformyManager._TV) {
            ignorujToTentokrat = true;
        }
        if (ignorujNaShieldu && KonfigurujJoystickyNastaveni.shield) {
            ignorujToTentokrat = true;
        }
        if (ignorujNaVynuceneVR && VR_System.MamVynucenouVR()) {
            ignorujToTentokrat = true;
        }
        // The gyroscope check is skipped in the editor, where no gyroscope is expected.
        if (ignorujBezGyra && !Application.isEditor && !SystemInfo.supportsGyroscope) {
            ignorujToTentokrat = true;
        }
        // The ignore flags only block the one-time branch, so skipped platforms fall through to
        // loading nactenaScena. Debug bypasses both the ignore flags and the stored PlayerPrefs
        // flag.
        if (debug || (!ignorujToTentokrat && akceJednou != AkceJednou.Vypnuto && PlayerPrefs.GetInt(SceneManager.GetActiveScene().name + "_" + gameObject.name) != 1)) {
            PlayerPrefs.SetInt(SceneManager.GetActiveScene().name + "_" + gameObject.name, 1);
            if (akceJednou == AkceJednou.NactiScenu) {
                SceneManager.LoadScene(nactenaScenaJednou);
            } else if (akceJednou == AkceJednou.ZobrazPanel) {
                FindObjectOfType<PanelManager>().ZobrazPanel(zobrazenyPanelJednou);
            }
        } else {
            SceneManager.LoadScene(nactenaScena);
        }
    }

}
