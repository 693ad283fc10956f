/*
 * Enables the gyroscope on Awake if the device supports it and stores the result in the static
 * podporovano, which OvladaniGyro checks.
 */
using UnityEngine;

public class OvladaniGyroSystem : MonoBehaviour {
    public static bool podporovano;
    // Use this for initialization
    void Awake() {
        if (SystemInfo.supportsGyroscope) {
            Input.gyro.enabled = true;
            podporovano = true;
        } else {
            podporovano = false;
        }
    }
}
