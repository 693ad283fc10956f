/*
 * Sets or clears the EventSystem's selected UI object, either at once or after cekani seconds
 * counted in unscaled time, so Time.timeScale does not stretch or stop the wait. With
 * provedJednou, the private provedeno flag lets only the first change through for the life of this
 * component instance, and the delayed path checks it only after waiting. OnEnable can select the
 * host object itself.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;

public class GUIHighlight : MonoBehaviour {

    //Nastaveni puvodni
    [Space(10)]
    public string popis;
    [Tooltip("Provede jenom jednou, dokud znova nenactu scenu")]
	[Header("Nastaveni")]
    public bool provedJednou;
    [Tooltip("Vybere soucasny objekt, nacita v OnEnable")]
    public bool highlightSoucasnemuObjektu;
    [Range(0, 10)]
    public float cekani;

    //Ostatni
	private bool provedeno;

//--------------------------------------------------------------------------

    public void ZrusHighlightOkamzite()
    {
        // Reduces to !provedJednou || !provedeno, and clearing the selection also uses up the
        // single allowed change.
        if (!provedJednou || (provedJednou && !provedeno))
        {
            EventSystem.current.SetSelectedGameObject(null);

            provedeno = true;
        }
    }

    public void ZmenHighlightOkamzite(GameObject objekt)
    {
        if(!provedJednou || (provedJednou && !provedeno))
        {
            EventSystem.current.SetSelectedGameObject(objekt);
            
            provedeno = true;
        }
    }

    public void ZmenHighlightCekej(GameObject objekt)
    {
        StartCoroutine(ZmenHighlightCoroutine(objekt));
    }

//--------------------------------------------------------------------------

	void OnEnable()
	{
		if(highlightSoucasnemuObjektu)
        {
            var objekt = gameObject;

            if (cekani > 0)
                ZmenHighlightCekej(objekt);
            else
                ZmenHighlightOkamzite(objekt);
        }
	}

    IEnumerator ZmenHighlightCoroutine(GameObject objekt)
    {
        var pocitadlo = 0f;

        while (true)
        {
            pocitadlo += Time.unscaledDeltaTime;

            // Example: cekani 0.5 at about 0.016 s per frame breaks on roughly the 32nd frame.
            if (pocitadlo >= cekani)
                break;

            yield return 0;
        }
        
        if(!provedJednou || (provedJednou && !provedeno))
        {
            EventSystem.current.SetSelectedGameObject(objekt);
            provedeno = true;
        }
    }
}
