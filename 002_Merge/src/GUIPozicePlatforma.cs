/*
 * Moves, resizes or rotates a UI element only when the chosen platform check passes, running from
 * Start or OnEnable as selected. Proved picks the platform test, then applies one of three
 * position modes to the RectTransform and an optional Euler rotation. In OnEnable mode it reruns
 * each time the object is enabled, which is why the offset mode keeps its own base position.
 */
using UnityEngine;

public class GUIPozicePlatforma : MonoBehaviour {

    public enum TypAnchoru{Absolute,AbsoluteWithOffset,Stretched}
    public enum Platforma { TV,VR}
    public enum AutoProvadeni {OnEnable,Start}
    
    [Header("Nastaveni")] public AutoProvadeni autoProvadeni;
    public Platforma platforma;
    public TypAnchoru typAnchoru;
    public Vector2 pozice;
    public float poziceZ;



    [Header("Rotace")] public bool nastavRotaci;
    public Vector3 rotace;

    [Space(10f), Header("Pozice"),Tooltip("Pouzivam primo na komponentech, nebo Streched na celem panelu\nAbsolute - absolutni hodnoty\nAbsoluteWithOffset - absolutni offset od puvodni\nStretched - scale (pro ATV overscan)")]
    public bool nastavPozici = true;

    private RectTransform rectTr;
    /// <summary>
    /// Nullable so the first call can tell that the base position has not been captured yet.
    /// </summary>
    private Vector2? puvodniPozice;
    [Header("Debug")]
    public bool debugVynutAktivaci;
	// Use this for initialization
	void Start () {
        if (autoProvadeni == AutoProvadeni.Start)
        {
            Proved();
        }
        

    } // Start


    private void OnEnable()
    {
        if (autoProvadeni == AutoProvadeni.OnEnable)
        {
            Proved();
        }
    }

    void Proved()
    {
        // Outside the editor the debug override is cleared, so builds apply changes only when the
        // platform check passes.
        if (Application.isEditor == false)
        {
            debugVynutAktivaci = false;
        }

        bool platformaOK = false;
        switch (platforma)
        {
            case Platforma.TV:
                if (PlatformyManager._TV)
                {
                    platformaOK = true;
                }
                else
                {
                    platformaOK = false;
                }
                break;

            case Platforma.VR:
                if (VR_System.MamVR())
                {
                    platformaOK = true;
                }else
                {
                    platformaOK = false;
                }
                break;
        }

        if (platformaOK || debugVynutAktivaci)
        {
            rectTr = GetComponent<RectTransform>();
            
            if (nastavPozici)
            {
                switch (typAnchoru)
                {
                    case TypAnchoru.Absolute:
                        // A zero Z sets only X and Y and leaves the element's current Z as it is.
                        if(poziceZ != 0f)
                        {
                            rectTr.anchoredPosition3D = new Vector3(pozice.x, pozice.y, poziceZ);
                        }
                        else
                        {
                            rectTr.anchoredPosition = pozice;
                        }
                            
                        break;
                    case TypAnchoru.AbsoluteWithOffset:
                        // The offset is from the position before the first call, so repeated calls keep it.
                        if (puvodniPozice == null) puvodniPozice = rectTr.anchoredPosition;
                        rectTr.anchoredPosition = puvodniPozice.Value + pozice;
                        break;
                    case TypAnchoru.Stretched:
                        // With stretched anchors, sizeDelta is the size beyond the anchor area.
                        // Pozice (20, 10) gives (-40, -20): an inset of 20 on the left and right
                        // and 10 on the top and bottom.
                        rectTr.sizeDelta = -pozice * 2f;
                        break;
                }
            }

            if (nastavRotaci)
            {
                rectTr.rotation = Quaternion.Euler(rotace);
            }
        } // platformaOK
    } // Proved






} // tr
