/*
 * Turns the position of a tracked MelmeRa multi-target, relative to a spawned centre marker, into
 * a joystick vector clamped to [-1, 1] on each axis. NulovaPozice places or removes the marker.
 * Update computes the vector only while the marker exists and MelmeRa VR is active. When tracking
 * is lost, the vector eases back to zero at OvladaniJoystick's return speed. The static instance
 * is assigned in Awake and read by NulovaPozice.
 */
using UnityEngine;

public class VR_OvladaniPozicovani : MonoBehaviour
{
    [Tooltip("Instance objektu tam kde bude stred joysticku - Nepovinne")]
    [Space]
    public Transform nulovaPozice;

    public Vector3 offset;
    public Vector3 vysledekJoysticku;

    [Header("Vysledek Joysticku")]
    [Range(0, 40)]
    public float rozsah = 10;

    Transform instanceNulova;

    public static VR_OvladaniPozicovani instance;
    public void NulovaPozice(bool zobraz)
    {
        if (nulovaPozice != null)
        {
            if (zobraz)
            {
                // The marker is parented to MelmeRaManager's transform, so it moves with it.
                instanceNulova = Instantiate(nulovaPozice, MelmeRaManager.instance.VratTransform);
                // Reads offset and rozsah from the static instance, not from this component.
                instanceNulova.localPosition = Vector3.zero - instance.offset / instance.rozsah;
                // Matching the target's z makes the z difference start at zero.
                instanceNulova.position = new Vector3(instanceNulova.position.x, instanceNulova.position.y, MelmeRaManager.instance.multiTarget.multiTarget.position.z);
            }
            else if (instanceNulova != null)
            {
                // After Destroy, instanceNulova compares equal to null, so Update stops computing.
                Destroy(instanceNulova.gameObject);
            }
        }
    }
    private void Awake()
    {
        instance = this;
    }
    private void Update()
    {
        if (VR_System.MamVR(VR_System.VR.MelmeRa) && instanceNulova != null)
        {
            if (MelmeRaManager.instance != null && MelmeRaManager.instance.Nalezeno)
            {
                // Example: with rozsah 10 and a zero offset, a 0.05 unit lead on x gives 0.5, and
                // a 0.2 unit lead gives 2, which is clamped to 1.
                vysledekJoysticku = (MelmeRaManager.instance.multiTarget.multiTarget.position - instanceNulova.position) * rozsah + offset;

                vysledekJoysticku = new Vector3(
                    Mathf.Clamp(vysledekJoysticku.x, -1, 1)
                    , Mathf.Clamp(vysledekJoysticku.y, -1, 1)
                    , Mathf.Clamp(vysledekJoysticku.z, -1, 1));
            }
            else
            {
                // Lerping by deltaTime × speed shrinks the vector toward zero a little each frame.
                // A factor of 1 or more snaps it straight to zero.
                vysledekJoysticku = Vector3.Lerp(vysledekJoysticku, Vector3.zero, Time.deltaTime * OvladaniJoystick.instance.vysledekJoystickuRychlostVraceni);
            }
        }
    }
}
