/*
 * Turns the yaw, pitch and roll of gyroObjekt into three signed angles, limits each to
 * ±rozsahEuler, smooths them every frame and publishes them as values between -1 and 1 in
 * vysledekEuler. Update does this only while VR_System reports active VR and gyroObjekt is set.
 * Start can also run an orientation warning: one coroutine drives canvasVarovani, and a second one
 * ends that test on the first touch. A static flag makes the warning run once per application run
 * rather than once per scene.
 */
using UnityEngine;
using System.Collections;

public class VR_Ovladani : MonoBehaviour
{
    private enum DetekceOsy { X, Y, Z }
    /// <summary>
    /// Static, so it is shared by every instance and survives scene loads; once set, later
    /// instances skip the warning until a start without VR resets it.
    /// </summary>
    public static bool orientaceTestovana = false;
    [Space(10)]
    [Tooltip("Pokud nebude Landscape left, zobrazi se Canvas Varovani")]
    public bool testLandscapeLeft;

    [Tooltip("Co se zobrazi kdyz neni Landscape left")]
    public GameObject canvasVarovani;

    [Tooltip("Potrebuji Vysledek Objekt pro spravny Euler")]
    public Vector3 vysledekEuler;

    [HideInInspector]
    public Transform gyroObjekt;

    public Vector3 offsetEuler;

    [Header("Testuj orientaci")]
    public bool debugZobraz = true;


    /// <summary>
    /// uhelLerp is this frame's clamped target, and uhel is the smoothed value carried between
    /// frames.
    /// </summary>
    private Vector3 uhelLerp, uhel;

    [Header("Vysledek")]
    [Range(0f, 100f)]
    public float rychlostLerpu = 20;
    [Range(0f, 40f)]
    [Space(10)]
    public float rozsahEuler = 20;

    #region Landscape left
    void Start()
    {
        if (testLandscapeLeft && canvasVarovani != null)
        {
            // The warning starts hidden, so nothing shows when VR is off or when an earlier
            // instance already ran the test.
            canvasVarovani.SetActive(false);
            if (VR_System.MamVR())
            {
                if (!orientaceTestovana)
                {
                    orientaceTestovana = true;
                    StartCoroutine("TestOrientace");
                    // Both coroutines are started by name, which lets SchovejTestOrientace stop
                    // TestOrientace through StopCoroutine with the same string.
                    StartCoroutine("SchovejTestOrientace");
                }
            }
            else
            {
                // Clearing the flag lets the test run again the next time a scene starts with VR
                // active.
                orientaceTestovana = false;
            }
        }
    }

    IEnumerator TestOrientace()
    {
        float pocitadlo = 0;
        // testuje v editoru
        if (Application.isEditor)
        {
            if (debugZobraz)
            {
                canvasVarovani.SetActive(true);
                pocitadlo = 0;
                while (true)
                {
                    // Unscaled time keeps the 2 s preview running even when Time.timeScale is 0.
                    pocitadlo += Time.unscaledDeltaTime;
                    if (pocitadlo >= 2)
                        break;
                    yield return 0;
                }
                canvasVarovani.SetActive(false);
            }
            yield return 0;
        }
        else // testuje se na zarizeni
        {
            pocitadlo = 0;
            while (true)
            {
                // Waits 3 s before it checks anything, then keeps checking every frame until
                // SchovejTestOrientace stops the loop.
                pocitadlo += Time.unscaledDeltaTime;
                if (pocitadlo >= 3)
                    break;
                yield return 0;
            }
            while (true)
            {
                // The warning is hidden while the accelerometer's y is below 0.01 and shown from
                // 0.01 upward.
                if (Input.acceleration.y < 0.01f)
                {
                    canvasVarovani.SetActive(false);
                }
                else
                {
                    canvasVarovani.SetActive(true);
                }
                yield return 0;
            }
        }
    }

    IEnumerator SchovejTestOrientace()
    {
        while (true)
        {
            // Polls once per frame until the first touch of any kind.
            if (Input.touchCount > 0)
                break;
            yield return 0;
        }
        canvasVarovani.SetActive(false);
        StopCoroutine("TestOrientace");
        print("VROvladani: Schovavam dotykem, koncim testovanim");
    }
    #endregion
    void Update()
    {
        if (VR_System.MamVR())
            if (gyroObjekt != null)
            {
                // The angle between world forward and the horizontal projection of
                // gyroObjekt.forward is always 0–180°, so NastavStranu adds the sign; offsetEuler
                // shifts it before the clamp.
                float uhelX = Vector3.Angle(Vector3.forward, new Vector3(gyroObjekt.forward.x, 0, gyroObjekt.forward.z));
                uhelX = NastavStranu(uhelX, DetekceOsy.X);
                uhelX = Mathf.Clamp(uhelX + offsetEuler.x, -rozsahEuler, rozsahEuler);

                float uhelY = Vector3.Angle(Vector3.forward, new Vector3(0, gyroObjekt.forward.y, gyroObjekt.forward.z));
                uhelY = NastavStranu(uhelY, DetekceOsy.Y);
                uhelY = Mathf.Clamp(uhelY + offsetEuler.y, -rozsahEuler, rozsahEuler);

                float uhelZ = Vector3.Angle(Vector3.right, new Vector3(gyroObjekt.right.x, gyroObjekt.right.y, 0));
                uhelZ = NastavStranu(uhelZ, DetekceOsy.Z);
                uhelZ = Mathf.Clamp(uhelZ + offsetEuler.z, -rozsahEuler, rozsahEuler);

                uhelLerp = new Vector3(uhelX, uhelY, uhelZ);
                // The lerp factor is rychlostLerpu × deltaTime, for example 20 × 0.016 = 0.32 of
                // the remaining gap per frame; Lerp caps it at 1, so slow frames snap straight to
                // the target.
                uhel = Vector3.Lerp(uhel, uhelLerp, rychlostLerpu * Time.deltaTime);
                vysledekEuler = uhel / rozsahEuler;

            }
    }

    float NastavStranu(float uhel, DetekceOsy osa)
    {
        switch (osa)
        {
            case DetekceOsy.X:
                // For a 10° yaw to the right, forward is (sin10, 0, cos10) and the cross product
                // is (0, sin10, 0), so y > 0 keeps the angle positive; a yaw to the left makes it
                // negative.
                Vector3 y = Vector3.Cross(Vector3.forward, gyroObjekt.forward);
                if (y.y < 0)
                {
                    uhel = -uhel;
                }
                break;
            case DetekceOsy.Y:
                // The cross product's x equals -forward.y, so looking down (y < 0) makes x
                // positive and negates the pitch angle.
                y = Vector3.Cross(Vector3.forward, gyroObjekt.forward);
                if (y.x > 0)
                {
                    uhel = -uhel;
                }
                break;
            case DetekceOsy.Z:
                // The cross product's z equals right.y, so rolling the right vector upward negates
                // the roll angle.
                y = Vector3.Cross(Vector3.right, gyroObjekt.right);
                if (y.z > 0)
                {
                    uhel = -uhel;
                }
                break;
        }
        return uhel;
    }
}
