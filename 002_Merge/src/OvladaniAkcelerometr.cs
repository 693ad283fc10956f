using UnityEngine;

/// <summary>
/// Tilt steering from the accelerometer, on while the saved "ovladanigyro" setting is 1. The
/// device is held in landscape left, so its y axis turns into x and its x axis into z.
/// </summary>
public class OvladaniAkcelerometr : MonoBehaviour {
    [Header("Aktivace")]
    [Tooltip("Nastavuje se kazdy snimek z PlayerPrefs \"ovladanigyro\", pouze pro cteni")]
    public bool aktivni;
    [Header("Vysledek")]
    [Tooltip("x do stran, z nahoru a dolu, pouze pro cteni")]
    public Vector3 vysledek;
    [Header("Nastaveni")]
    [Range(0, 100)]
    public float rychlostLerpu = 20;

    void Update() {
        // Read every frame, so the settings toggle in the same scene takes effect at once.
        aktivni = PlayerPrefs.GetInt("ovladanigyro") == 1;

        if (aktivni) {
            // Landscape left with the home button on the right: device -y points right and device
            // x points away from the player.
            Vector3 naklon = new Vector3(-Input.acceleration.y, 0, Input.acceleration.x);
            if (naklon.sqrMagnitude > 1) {
                naklon.Normalize();
            }
            vysledek = Vector3.Lerp(vysledek, naklon, Time.deltaTime * rychlostLerpu);
        }
    }
}
