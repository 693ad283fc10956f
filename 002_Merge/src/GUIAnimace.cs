/*
 * Oscillates a UI element's anchored position or scale with a sine wave each frame, around the
 * values read in Start. While animation is switched off, it can snap the element back to those
 * values. The sine phase comes from game time plus a time offset, and the result is scaled by the
 * range and then shifted by a value offset.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUIAnimace : MonoBehaviour {

    [Header("Aktivace")] public bool animuj = true;
    public float rychlostAnimace = 6f;
    [Tooltip("Rozsah je na obe strany (pozitivni i negativni)")]public float rozsahAnimace = 1.0f;
    

    [Tooltip("Kdyz se vypne animace (animuj), vrati se do puvodni pozice"), Space(10f)]
    public bool vratTranslate;
    public bool vratScale;
    [Header("Nastaveni animace"), Space(10f)] public TypAnimace typAnimace;
    [Header("Offsety animace",order=4)]
    [Tooltip("Hodnotovy posun",order=5)]public float offsetHodnoty;
    [Tooltip("Casovy posun animace",order=6)]public float offsetAnimace;

    private float animace;
    private Vector3 puvodniScale;
    private Vector3 puvodniTranslate;
    private RectTransform rt;

    public enum TypAnimace { Horizontalni, Vertikalni, Scale }
    
    // Use this for initialization
    void Start () {
        rt = GetComponent<RectTransform>();
        puvodniTranslate = rt.anchoredPosition;
        puvodniScale = rt.localScale;
    }
	
	// Update is called once per frame
	void Update () {
        if (animuj)
        {
            // Example: with range 1 and both offsets 0 the value swings from -1 to 1, and speed 6
            // gives one full cycle every 2π/6 ≈ 1.05 seconds.
            animace = Mathf.Sin((Time.time * rychlostAnimace) + offsetAnimace) * rozsahAnimace + offsetHodnoty;

            switch (typAnimace)
            {
                case TypAnimace.Horizontalni:
                    rt.anchoredPosition = new Vector3(puvodniTranslate.x + animace, puvodniTranslate.y, puvodniTranslate.z);
                    break;
                case TypAnimace.Vertikalni:
                    rt.anchoredPosition = new Vector3(puvodniTranslate.x, puvodniTranslate.y + animace, puvodniTranslate.z);
                    break;
                case TypAnimace.Scale:
                    // Z scale stays at its original value; only X and Y grow and shrink together.
                    rt.localScale = new Vector3(puvodniScale.x + animace, puvodniScale.y + animace, puvodniScale.z);
                    break;
            }
        }
        else
        {
            // Without these flags the element stays wherever the last animated frame left it.
            if (vratTranslate)
            {
                rt.anchoredPosition = puvodniTranslate;
            }

            if (vratScale)
            {
                rt.localScale = puvodniScale;
            }
        }
    }

}
