/*
 * Turns the named input axes into a smoothed joystick value that OvladaniJoystick adds to its
 * total. Each Update first reads the target, zeroing any axis disabled on the sibling
 * OvladaniJoystick, and chooses to follow it or return to rest. It then moves vysledekJoysticku
 * toward that target using speeds read from OvladaniJoystick.
 */
using UnityEngine;

[RequireComponent(typeof(OvladaniJoystick))]
public class OvladaniJoystickKlavesy : MonoBehaviour {
    [Tooltip("Nacitam pak od jinud [-1..1], pouze pro cteni")]
    [Header("Vysledek")]
    public Vector2 vysledekJoysticku;
    Vector2 hledanyVysledekJoysticku;
    bool nastavJoystick;
    bool vratJoystick;

    OvladaniJoystick ovladaniJoystick;

    [Header("Nastaveni")]
    public string horizontal = "Horizontal";
    public string vertical = "Vertical";
    [Tooltip("Pro nastaveni citlivosti")]
    [Space(10)]
    [Range(0, 2)]
    public float vysledekNasobic = 1;

    void Start() {
        // RequireComponent keeps the sibling present, and every Update dereferences it.
        ovladaniJoystick = GetComponent<OvladaniJoystick>();
    }

    void Update() {
        KlavesoveOvladani();
        NastaveniHodnotJoysticku();
    }

    void KlavesoveOvladani() {
        hledanyVysledekJoysticku = new Vector2(Input.GetAxis(horizontal), Input.GetAxis(vertical));
        if (ovladaniJoystick.deaktivujX) {
            hledanyVysledekJoysticku.x = 0;
        }
        if (ovladaniJoystick.deaktivujY) {
            hledanyVysledekJoysticku.y = 0;
        }

        // Any nonzero input means follow; exactly zero switches to returning toward rest.
        if (hledanyVysledekJoysticku.magnitude > 0) {
            nastavJoystick = true;
            vratJoystick = false;
        } else {
            nastavJoystick = false;
            vratJoystick = true;
        }
    }

    void NastaveniHodnotJoysticku() {
        if (nastavJoystick) {
            // Moves about 16/60 ≈ 0.27 of the gap per frame at speed 16 and 60 fps.
            // vysledekNasobic scales the input, so the value settles on input * vysledekNasobic.
            vysledekJoysticku = Vector2.Lerp(vysledekJoysticku, hledanyVysledekJoysticku * vysledekNasobic, Time.deltaTime * ovladaniJoystick.vysledekJoystickuRychlost);
        } else if (vratJoystick) {
            vysledekJoysticku = Vector2.Lerp(vysledekJoysticku, Vector2.zero, Time.deltaTime * ovladaniJoystick.vysledekJoystickuRychlostVraceni);
            // Lerp only approaches zero geometrically, so the value is snapped below 0.001 and
            // returning stops. At speed 5 and 60 fps, each frame keeps about 92% of the value.
            if (vysledekJoysticku.magnitude < 0.001f) {
                vratJoystick = false;
                vysledekJoysticku = Vector2.zero;
            }
        }
    }
}
