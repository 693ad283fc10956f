/*
 * Moves an object between two positions along a curve and spins it around chosen axes every frame.
 * Awake caches the transform and, in one-shot mode, seeds the weight from the offset. Update
 * advances a time counter, turns it into a 0–1 weight, maps that through the curve and lerps the
 * position. Rotation runs independently of the movement mode.
 */
using UnityEngine;

public class AnimaceTransform : MonoBehaviour {

    public enum TypPosunu {
        Vypnuto, PingPong, Jednou
    }

    [Header("Pozice")]
    public TypPosunu typPosunu;
    [Range(0, 10)]
    public float rychlostPosunu = 0.1f;
    [Tooltip("Startovni pozice")]
    [Range(0, 1)]
    public float offsetPosunu;
    public AnimationCurve prubehPozice;
    public Vector3 poziceA, poziceB;
    [Header("Rotace")]
    public float rychlostOtaceni = 200;
    public bool rotX, rotY, rotZ;

    private float pocitadlo, vaha;
    private Transform tr;

    private void Awake() {
        tr = transform;
        if (typPosunu == TypPosunu.Jednou) {
            vaha = offsetPosunu;
        }
    }

    private void Update() {
        if (typPosunu != TypPosunu.Vypnuto) {
            pocitadlo += Time.deltaTime;
            if (typPosunu == TypPosunu.PingPong) {
                // PingPong bounces the value between 0 and 1, and the offset shifts the starting
                // phase; offset 0.5 starts halfway along the path.
                vaha = Mathf.PingPong(pocitadlo * rychlostPosunu + offsetPosunu, 1);
            } else if (typPosunu == TypPosunu.Jednou) {
                // Adds the accumulated time, not the frame delta, so the step grows each frame: at
                // speed 1 after 2 s it adds 0.0002 per frame. The clamp then holds the weight at
                // 1.
                vaha += pocitadlo * rychlostPosunu * 0.0001f;
                vaha = Mathf.Clamp01(vaha);
            }
            tr.position = Vector3.Lerp(poziceA, poziceB, prubehPozice.Evaluate(vaha));
        }
        if (rotX) {
            tr.Rotate(rychlostOtaceni * Time.deltaTime, 0, 0);
        }
        if (rotY) {
            tr.Rotate(0, rychlostOtaceni * Time.deltaTime, 0);
        }
        if (rotZ) {
            tr.Rotate(0, 0, rychlostOtaceni * Time.deltaTime);
        }
    }

}
