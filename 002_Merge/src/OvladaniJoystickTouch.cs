using UnityEngine;

/// <summary>
/// Virtual joystick under the first finger: where the touch starts is the centre, and the drag
/// away from it, in parts of polomerJoysticku, gives the result. Reads deaktivujX/Y and both
/// speeds from the OvladaniJoystick on the same object.
/// </summary>
[RequireComponent(typeof(OvladaniJoystick))]
public class OvladaniJoystickTouch : MonoBehaviour {
    [Tooltip("Nacitam pak od jinud [-1..1], pouze pro cteni")]
    [Header("Vysledek")]
    public Vector2 vysledekJoysticku;
    Vector2 hledanyVysledekJoysticku;
    bool nastavJoystick;
    bool vratJoystick;

    OvladaniJoystick ovladaniJoystick;

    [Header("Nastaveni")]
    [Tooltip("Posun prstu pro plnou vychylku, cast vysky obrazovky")]
    [Range(0.01f, 1)]
    public float polomerJoysticku = 0.15f;

    Vector2 stredJoysticku;
    bool dotykAktivni;

    void Start() {
        ovladaniJoystick = GetComponent<OvladaniJoystick>();
    }

    void Update() {
        DotykoveOvladani();
        NastaveniHodnotJoysticku();
    }

    void DotykoveOvladani() {
        if (Input.touchCount > 0) {
            Touch dotyk = Input.GetTouch(0);

            // The first frame of a touch sets the centre, even when its Began phase was missed.
            if (!dotykAktivni) {
                dotykAktivni = true;
                stredJoysticku = dotyk.position;
            }

            if (dotyk.phase == TouchPhase.Ended || dotyk.phase == TouchPhase.Canceled) {
                PustJoystick();
                return;
            }

            // For example, a drag of 81 pixels right on a 1080 high screen with 0.15 gives x = 0.5.
            hledanyVysledekJoysticku = Vector2.ClampMagnitude((dotyk.position - stredJoysticku) / (Screen.height * polomerJoysticku), 1);
            if (ovladaniJoystick.deaktivujX) {
                hledanyVysledekJoysticku.x = 0;
            }
            if (ovladaniJoystick.deaktivujY) {
                hledanyVysledekJoysticku.y = 0;
            }
            nastavJoystick = true;
            vratJoystick = false;
        } else if (dotykAktivni) {
            PustJoystick();
        }
    }

    void PustJoystick() {
        dotykAktivni = false;
        nastavJoystick = false;
        vratJoystick = true;
    }

    void NastaveniHodnotJoysticku() {
        if (nastavJoystick) {
            vysledekJoysticku = Vector2.Lerp(vysledekJoysticku, hledanyVysledekJoysticku, Time.deltaTime * ovladaniJoystick.vysledekJoystickuRychlost);
        } else if (vratJoystick) {
            vysledekJoysticku = Vector2.Lerp(vysledekJoysticku, Vector2.zero, Time.deltaTime * ovladaniJoystick.vysledekJoystickuRychlostVraceni);
            // Snaps to exact zero below 0.001 so the return ends.
            if (vysledekJoysticku.magnitude < 0.001f) {
                vratJoystick = false;
                vysledekJoysticku = Vector2.zero;
            }
        }
    }
}
