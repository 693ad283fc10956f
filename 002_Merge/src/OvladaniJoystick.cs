/*
 * Combines touch, keyboard and mouse joystick inputs into one vysledekJoysticku each frame by
 * summing whichever sources are assigned, then clamping each axis to [-1, 1]. It also holds
 * settings the sources read: the flags that disable an axis, and the follow and return speeds.
 */
using UnityEngine;

public class OvladaniJoystick : MonoBehaviour {
    [Header("Vysledek")]
    public bool deaktivujX = false;
    public bool deaktivujY = false;
    [Space(10)]
    public Vector2 vysledekJoysticku;
    [Header("Komponenty")]
    public OvladaniJoystickTouch ovladaniJoystickTouch;
    public OvladaniJoystickKlavesy ovladaniJoystickKlavesy;
    public OvladaniJoystickMys ovladaniJoystickMys;
    [Range(0, 30)]
    [Space(10)]
    public float vysledekJoystickuRychlost = 16;
    [Range(0, 30)]
    public float vysledekJoystickuRychlostVraceni = 5;

    void Update() {
        vysledekJoysticku = Vector2.zero;

        if (ovladaniJoystickTouch != null) {
            vysledekJoysticku += ovladaniJoystickTouch.vysledekJoysticku;
        }
        if (ovladaniJoystickKlavesy != null) {
            vysledekJoysticku += ovladaniJoystickKlavesy.vysledekJoysticku;
        }
        if (ovladaniJoystickMys != null) {
            vysledekJoysticku += ovladaniJoystickMys.vysledekJoysticku;
        }
        // Each axis is clamped separately; for example, touch 0.8 plus keys 0.6 on x gives 1.
        vysledekJoysticku = new Vector2(Mathf.Clamp(vysledekJoysticku.x, -1, 1), Mathf.Clamp(vysledekJoysticku.y, -1, 1));
    }
}
