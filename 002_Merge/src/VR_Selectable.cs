/*
 * Holds per-control settings that VR_Reticle reads: disabling dwell clicking, an override dwell
 * time, and an image used as a progress fill. Start empties that image. In no-button mode it also
 * disables the Selectable when deaktivuj is set, so the control stops responding.
 */
using UnityEngine;
using UnityEngine.UI;

public class VR_Selectable : MonoBehaviour {
    [Header("Nastaveni")]
    [Tooltip("Nekdy chci mit automaticke spusteni vypnute\nTlacitko pro tutorial skip")]
    public bool deaktivuj;
    [Header("Cas")]
    public bool casOverrideAktivni;
    [Range(1, 10)]
    public float casOverride = 1f;
    [Tooltip("Pokud je uz spravne nastaven Progress Image, budu ho umet vyplnit\nNepovinny - muzu pouzit jine nastaveni")]
    [Header("Komponenty")]
    public Image image;

    private void Start() {
        if (image != null) {
            image.fillAmount = 0;
        }
        if (PlayerPrefs.GetInt("vrBezTlacitek") == 1) {
            if (deaktivuj) {
                var s = GetComponent<Selectable>();
                if (s != null) {
                    s.enabled = false;
                }
            }
        }
    }


}
