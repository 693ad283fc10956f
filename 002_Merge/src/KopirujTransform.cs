/*
 * Makes one transform follow another's position and rotation, either instantly or smoothed. Start
 * resolves the leading and following objects, by tag or by falling back to this object's
 * transform. When no separate offset parent is given, the follower itself becomes the pivot that
 * moves. On each activation LateUpdate first snaps the pivot onto the leader while the follower
 * keeps its world pose, which preserves the follower's current offset. After that the pivot copies
 * or lerps toward the leader every frame.
 */
using UnityEngine;

public class KopirujTransform : MonoBehaviour {

    [Space(10)]
    public string popis;
    [Header("Aktivace")]
    public bool aktivni;
    [Tooltip("Plynule prechazi misto okamzite kopie hodnot")]
    [Space(10)]
    public bool lerp;
    [Range(0, 100)]
    public float lerpRychlost = 10;
    [Tooltip("Nekdy ho potrebuju teprve najit")]
    [Header("Ridici objekt")]
    public bool najdiRidiciObjekt;
    public string ridiciObjektTag = "Player";
    [Tooltip("Pokud neni vyplnen, nastavi se soucasny")]
    public Transform ridiciObjekt;
    [Header("Rizeny objekt")]
    public bool najdiRizenyObjekt;
    public string rizenyObjektTag = "Zbran";
    [Tooltip("Kdyz nenastavim pouzije se soucasny")]
    public Transform rizenyObjekt;
    [Tooltip("Nepovinne, ale skoci to pri zapinani (Parent rizeneho objektu)")]
    public Transform rizenyObjektOffset;
    /// <summary>
    /// Marks that the pivot has been snapped during the current activation. It is cleared whenever
    /// aktivni is off, so the next activation snaps again.
    /// </summary>
    private bool provedeno;

    [Space(10)]
    public bool pozice = true;
    public bool rotace = true;

    private void Start() {
        ridiciObjekt = NastavObjekt(najdiRidiciObjekt, ridiciObjektTag, ridiciObjekt);
        rizenyObjekt = NastavObjekt(najdiRizenyObjekt, rizenyObjektTag, rizenyObjekt);
        // Without an explicit offset parent, the follower is moved directly and keeps no offset
        // from the leader.
        if (rizenyObjektOffset == null) {
            rizenyObjektOffset = rizenyObjekt;
        }
        if (!najdiRidiciObjekt) {
            ridiciObjektTag = string.Empty;
        }
        if (!najdiRizenyObjekt) {
            rizenyObjektTag = string.Empty;
        }
    }

    /// <summary>
    /// With tag search on, returns the tagged object's transform, or falls back to objekt if
    /// nothing carries the tag. That fallback may be null, and then LateUpdate does nothing.
    /// Without tag search, a null objekt falls back to this component's own transform.
    /// </summary>
    private Transform NastavObjekt(bool najdiPodleTagu, string tag, Transform objekt) {
        if (najdiPodleTagu) {
            var nalezenyObjekt = GameObject.FindWithTag(tag);
            if (nalezenyObjekt != null) {
                return nalezenyObjekt.transform;
            }
        } else if (objekt == null) {
            return transform;
        }
        return objekt;
    }

    /// <summary>
    /// Moving the parent pivot would drag the child with it. Saving the child's world pose and
    /// restoring it afterwards leaves the child in place, so its offset from the leader is kept.
    /// When pivot and follower are the same transform, the restore undoes the snap.
    /// </summary>
    private void NastavOffsetPivotu() {
        var p = rizenyObjekt.position;
        var r = rizenyObjekt.rotation;
        rizenyObjektOffset.position = ridiciObjekt.position;
        rizenyObjektOffset.rotation = ridiciObjekt.rotation;
        rizenyObjekt.position = p;
        rizenyObjekt.rotation = r;
    }

    /// <summary>
    /// Runs after Update, so whatever the leader did this frame is already applied.
    /// </summary>
    private void LateUpdate() {
        if (ridiciObjekt == null || rizenyObjekt == null) {
            return;
        }
        if (aktivni && !provedeno) {
            NastavOffsetPivotu();
            provedeno = true;
        }
        if (aktivni) {
            if (pozice) {
                if (lerp) {
                    // The lerp factor is lerpRychlost times deltaTime. A value of 10 at 60 fps
                    // gives about 0.17, closing roughly a sixth of the gap per frame; factors
                    // above 1 are clamped, which makes it an instant copy.
                    rizenyObjektOffset.position = Vector3.Lerp(rizenyObjektOffset.position, ridiciObjekt.position, lerpRychlost * Time.deltaTime);
                } else {
                    rizenyObjektOffset.position = ridiciObjekt.position;
                }
            }
            if (rotace) {
                if (lerp) {
                    rizenyObjektOffset.rotation = Quaternion.Lerp(rizenyObjektOffset.rotation, ridiciObjekt.rotation, lerpRychlost * Time.deltaTime);
                } else {
                    rizenyObjektOffset.rotation = ridiciObjekt.rotation;
                }
            }
        } else {
            provedeno = false;
        }
    }

}
