/*
 * Turns the device gyroscope attitude into a smoothed orientation relative to a calibrated
 * starting pose, published in vysledekQuaternion and vysledekEuler for other scripts to read.
 * Start can load the on/off state from the PlayerPrefs key "ovladanigyro" and passes it to
 * Aktivace. Aktivace depends on OvladaniGyroSystem.podporovano having been set by that class's
 * Awake. Enabling stores the current attitude as the offset, and each Update slerps toward the
 * attitude measured from that offset.
 */
using UnityEngine;

public class OvladaniGyro : MonoBehaviour {
    [Space(10)]
    [Tooltip("Ktery objekt bude ukazovat debug caru, se kterym se hybe - obvykle kamera")]
    public Transform debugObjekt;
    [Header("Aktivace")]
    public bool aktivni;
    public bool nactiAktivaci;
    [Header("Vysledek")]
    public Vector3 vysledekEuler;
    public Quaternion vysledekQuaternion;
    [Tooltip("Pouzije se taky pro Apple TV")]
    public bool appleTV = true;
    Quaternion orientace;
    Quaternion orientaceLerp;
    Quaternion gyroOffset;
    [Header("Nastaveni")]
    [Range(0, 100)]
    public float rychlostLerpu = 20;
    [Header("Nasobeni vysledku")]
    [Range(-1, 1)]
    public int multiplyX = 1;
    [Range(-1, 1)]
    public int multiplyY = 1;
    [Range(-1, 1)]
    public int multiplyZ = -1;
    [Range(-1, 1)]
    public int multiplyW = -1;

    public void NastavGyroOffset() {
        gyroOffset = Input.gyro.attitude;
    }

    public void Aktivace(bool stav) {
        if (OvladaniGyroSystem.podporovano) {
            aktivni = stav;
            if (stav == true) {
                NastavGyroOffset();
                orientaceLerp = OrientaceNaklonem();
            }
        } else {
            aktivni = false;
            print("OvladaniGyro: Zarizeni nepodporuje gyro, vypinam");
        }
    }

    void Start() {
        if (nactiAktivaci) {
            if (PlayerPrefs.GetInt("ovladanigyro") == 1) {
                aktivni = true;
            } else {
                aktivni = false;
            }
        }
        Aktivace(aktivni);
    }

    void Update() {
        if (aktivni) {
            // The slerp factor is deltaTime * rychlostLerpu, so at 20 and 60 fps about 0.33 of the
            // remaining rotation is covered per frame. Slerp clamps factors above 1, so the value
            // then snaps to the target.
            orientaceLerp = Quaternion.Slerp(orientaceLerp, OrientaceNaklonem(), Time.deltaTime * rychlostLerpu);
            vysledekEuler = new Vector3(orientaceLerp.eulerAngles.x, orientaceLerp.eulerAngles.y, orientaceLerp.eulerAngles.z);
            vysledekQuaternion = orientaceLerp;
        }
    }

    Quaternion OrientaceNaklonem() {
        // Inverse(offset) * attitude gives the rotation since calibration. The multipliers then
        // flip component signs; by default z and w are negated.
        Quaternion temp = Quaternion.Inverse(gyroOffset) * Input.gyro.attitude;
        return new Quaternion(
                    temp.x * multiplyX,
                    temp.y * multiplyY,
                    temp.z * multiplyZ,
                    temp.w * multiplyW
                );
    }
}
