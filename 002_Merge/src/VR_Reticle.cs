/*
 * Implements dwell clicking for UI when the no-button mode is stored in PlayerPrefs. Proved
 * receives the object under the reticle, finds the Selectable in its parents, and starts a timer
 * coroutine whenever the target changes. The coroutine fills an optional progress image; once the
 * dwell time passes it clicks a Button, flips a Toggle or steps a Slider. Leaving or switching
 * targets stops the timer and resets the fill. A VR_Selectable on the target can override the time
 * or disable dwell.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class VR_Reticle : MonoBehaviour {

    Selectable selectable;
    Selectable selectablePredchozi;
    Selectable selectableNovy;
    VR_Selectable vrSelectable;

    [Range(0, 10)]
    [Header("Nastaveni")]
    public float casPotvrzeni = 3f;

    public void Proved(GameObject go) {
        if (PlayerPrefs.GetInt("vrBezTlacitek") != 1) {
            return;
        }
        selectable = go.GetComponentInParent<Selectable>();
        if (selectable != null) {
            // Staying on the same target doesn't restart the timer. After it fires, it won't fire
            // again until gaze leaves and returns.
            if (selectable != selectablePredchozi) {
                ZastavProvadeniTlacitka();
                // The target is remembered even when it isn't interactable, so it won't start a
                // timer until gaze leaves it.
                selectablePredchozi = selectable;
                if (selectable.interactable) {
                    StartCoroutine("ProvedTlacitko");
                    print("VR Reticle: " + selectable.name);
                }
            }
        } else {
            ZastavProvadeniTlacitka();
            selectablePredchozi = null;
        }
    }

    /// <summary>
    /// The coroutine was started by its string name, so it must also be stopped by that name.
    /// </summary>
    private void ZastavProvadeniTlacitka() {
        StopCoroutine("ProvedTlacitko");
        if (vrSelectable != null && vrSelectable.image != null) {
            vrSelectable.image.fillAmount = 0;
        }
    }

    IEnumerator ProvedTlacitko() {
        var pocitadlo = 0f;
        var cas = casPotvrzeni;
        var deaktivni = false;
        vrSelectable = selectable.GetComponent<VR_Selectable>();
        if (vrSelectable != null) {
            if (vrSelectable.casOverrideAktivni) {
                cas = vrSelectable.casOverride;
            }
            deaktivni = vrSelectable.deaktivuj;
        }
        if (!deaktivni) {
            while (true) {
                // Uses unscaled time, so dwell still completes while the game is paused with
                // timeScale 0.
                pocitadlo += Time.unscaledDeltaTime;
                if (vrSelectable != null && vrSelectable.image != null) {
                    vrSelectable.image.fillAmount = pocitadlo / cas;
                }
                if (pocitadlo >= cas) {
                    if (selectable != null) {
                        var b = selectable.GetComponent<Button>();
                        if (b != null) {
                            b.onClick.Invoke();
                        }
                        var t = selectable.GetComponent<Toggle>();
                        if (t != null) {
                            t.isOn = !t.isOn;
                        }
                        var s = selectable.GetComponent<Slider>();
                        if (s != null) {
                            // At maximum the slider wraps to its minimum; otherwise it steps a
                            // tenth of its range, at least 1 for whole numbers. A whole-number
                            // range of 0–5 gives 0.5, which is raised to 1. A float range of 0–1
                            // steps 0.1, and the slider clamps any overshoot.
                            if (s.value == s.maxValue) {
                                s.value = s.minValue;
                            } else {
                                var zmenaHodnota = (s.maxValue - s.minValue) / 10;
                                if (s.wholeNumbers && zmenaHodnota < 1) {
                                    zmenaHodnota = 1;
                                }
                                s.value += zmenaHodnota;
                            }
                        }
                    }
                    if (vrSelectable != null && vrSelectable.image != null) {
                        vrSelectable.image.fillAmount = 0;
                    }
                    break;
                }
                yield return 0;
            }
        }
    }

}
