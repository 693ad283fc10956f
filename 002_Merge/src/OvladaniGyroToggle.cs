/*
 * Keeps a UI Toggle in step with the saved gyro preference in the PlayerPrefs key "ovladanigyro".
 * Proved writes the toggle state back and, if ovladaniGyro is assigned, calls its Aktivace at
 * once. Otherwise the saved value only matters when an OvladaniGyro with nactiAktivaci reads it in
 * Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class OvladaniGyroToggle : MonoBehaviour {
    [Header("Komponenty")]
    public Toggle toggle;
    [Tooltip("Pokud chci okamzite zmenit, tak priradim - nepovinne")]
    public OvladaniGyro ovladaniGyro;
    bool toggleMuzuNastavit = false;

    public void Proved() {
        if (toggleMuzuNastavit == true) {
            if (toggle.isOn == true) {
                if (ovladaniGyro != null) {
                    ovladaniGyro.Aktivace(true);
                    print("Gyro: Zapinam okamzite");
                } else {
                    print("Gyro: Zapinam");
                }
                PlayerPrefs.SetInt("ovladanigyro", 1);
            } else {
                if (ovladaniGyro != null) {
                    ovladaniGyro.Aktivace(false);
                    print("Gyro: Vypinam okamzite");
                } else {
                    print("Gyro: Vypinam");
                }
                PlayerPrefs.SetInt("ovladanigyro", 0);
            }
        }
    }

    // Use this for initialization
    void OnEnable() {
        // Setting isOn can fire the toggle's change event. The false flag makes Proved ignore
        // those calls, so loading the value does not write it back.
        toggleMuzuNastavit = false;
        if (PlayerPrefs.GetInt("ovladanigyro") == 1) {
            toggle.isOn = true;
        } else {
            toggle.isOn = false;
        }
        toggleMuzuNastavit = true;
    }
}
