/*
 * Applies a configured anchored position, size or rotation to the object's RectTransform, either
 * when Proved is called or automatically in Start or OnEnable. The TV, VR and ovladac flags make
 * this conditional: each flag that is set is checked in that order against PlatformyManager._TV,
 * VR_System.MamVR() and KonfigurujJoystickyNastaveni.MamOvladac(), and the first match applies the
 * change. With no flag set the change always applies. With flags set but none matching, it applies
 * only when debugVynutAktivaci is on, and that flag is forced off outside the editor.
 */
using UnityEngine;

public class GUITransform : MonoBehaviour
{
    //Debug
    [Header("Debug")]
    public bool debugVynutAktivaci;

    //Nastaveni
    [Header("Nastaveni")]
    [Tooltip("Provadi ve startu, kdyz nenastavim podminku, provedu vzdy")]
    public AutoProvadeni autoProvadeni;
	[Space(10)]
	public bool TV;
    public bool VR;
    public bool ovladac;
    [Tooltip("Pouzivam primo na komponentech, nebo Streched na celem panelu\n\nAbsolute - absolutni hodnoty\nAbsoluteWithOffset - absolutni offset od puvodni\nStretched - scale (pro ATV overscan)")]
	[Header("Pozice")]
    public bool nastavPozici = true;
    public TypAnchoru typAnchoru;
    [Space(10)]
    public Vector2 pozice;
    [Tooltip("Pro aktivaci nenulovou hodnotu")]
    public float poziceZ;
    [Space(10)]
    [Tooltip("Width parametr\nPro aktivaci nenulovou hodnotu")]
    public float sirka;
    [Tooltip("Height parametr\nPro aktivaci nenulovou hodnotu")]
    public float vyska;

    //Rotace
    [Header("Rotace")]
    public bool nastavRotaci;
    public Vector3 rotace;

    //Ostatni
    private RectTransform rectTr;
    /// <summary>
    /// Stays null until the first AbsoluteWithOffset call records the base position.
    /// </summary>
    private Vector2? puvodniPozice;
    
//--------------------------------------------------------------------------------

    public enum AutoProvadeni
    {
        Vypnuto,
        Start,
        OnEnable,
    }

    public enum TypAnchoru
    {
        Absolute,
        AbsoluteWithOffset,
        Stretched,
    }

    public void Proved()
    {
        if (!Application.isEditor)
            debugVynutAktivaci = false;

        bool provedStandard = true;

        if(TV)
        {
            provedStandard = false;

            if(PlatformyManager._TV)
            {
                ZmenPozici();
                return;
            }
        }

        if (VR) 
        {
            provedStandard = false;

            if(VR_System.MamVR())
            {
                ZmenPozici();
                return;
            }
        }

        if(ovladac)
        {
            provedStandard = false;

            if(KonfigurujJoystickyNastaveni.MamOvladac())
            {
                ZmenPozici();
                return;
            }
        }

        if (provedStandard || debugVynutAktivaci)
        {
            ZmenPozici();
        }
    }

//--------------------------------------------------------------------------------

    void Start()
    {
        if(autoProvadeni == AutoProvadeni.Start)
            Proved();
    }

    void OnEnable()
    {
        if(autoProvadeni == AutoProvadeni.OnEnable)
            Proved();
    }

    void ZmenPozici()
    {
        // Looked up on each call, so the object must have a RectTransform.
        rectTr = GetComponent<RectTransform>();

        //zmenim anchor
        if(nastavPozici)
        switch (typAnchoru)
        {
            case TypAnchoru.Absolute:
				// A zero poziceZ, sirka or vyska leaves that value unchanged. Example: sirka 200
				// and vyska 0 on a 100 by 50 rect give sizeDelta (200, 50).
				if(poziceZ != 0f)
				{
                	rectTr.anchoredPosition3D = new Vector3(pozice.x, pozice.y, poziceZ);
				}
				else
				{
                    rectTr.anchoredPosition = pozice;
				}
				if(sirka != 0f)
					rectTr.sizeDelta = new Vector2(sirka, rectTr.sizeDelta.y);
				if(vyska != 0f)
					rectTr.sizeDelta = new Vector2(rectTr.sizeDelta.x, vyska);
				break;

            case TypAnchoru.AbsoluteWithOffset:
		        // The offset is from the position before the first call, so repeated calls keep it.
		        if (puvodniPozice == null) puvodniPozice = rectTr.anchoredPosition;
		        rectTr.anchoredPosition = puvodniPozice.Value + pozice;
                break;

            case TypAnchoru.Stretched:
                // With stretched anchors, a negative sizeDelta shrinks the rect: pozice (20, 10)
                // gives (-40, -20), which is 40 narrower and 20 shorter than the span between the
                // anchors.
                rectTr.sizeDelta = -pozice * 2;
                break;
        }

        //zmenim rotaci
        if(nastavRotaci)
        {
            // Sets the world rotation, so any parent rotation is replaced rather than added to.
            rectTr.transform.rotation = Quaternion.Euler(rotace);
        }
    }
}
