/*
 * Sets which UI object the event system treats as selected, either at once or after a delay, and
 * on enable can select its own object. All three paths share one flag that records that a
 * selection change has run. With provedJednou set, only the first change takes effect for the life
 * of this component.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class GUIJoystickHighlight : MonoBehaviour {

    [Space(10f)]
    public string popis;
    private bool provedeno;
    [Header("Nastaveni"),Tooltip("Provede jenom jednou, dokud znova nenactu scenu")]public bool provedJednou;
    [Tooltip("Vybere soucasny objekt")]public bool highlightSoucasnemuObjektu;
    [Range(0f, 10f)]public float cekani;


    public void ZrusHighlightOkamzite()
    {
        if (provedJednou == false || provedeno == false)
        {
            EventSystem.current.SetSelectedGameObject(null);
            provedeno = true;
        }
    }

    public void ZmenHighlightOkamzite(GameObject objekt)
    {
        if (provedJednou == false || provedeno == false)
        {
            EventSystem.current.SetSelectedGameObject(objekt);
            provedeno = true;
        }
    }

    public void ZmenHighlightCekej(GameObject objekt)
    {
        StartCoroutine(ZmenHighlightCoroutine(objekt));
    }

    private void OnEnable()
    {
        if (highlightSoucasnemuObjektu)
        {
            GameObject objekt = gameObject;
            if (cekani > 0f)
            {
                ZmenHighlightCekej(objekt);
            } else
            {
                ZmenHighlightOkamzite(objekt);
            }
        }
    }

    IEnumerator ZmenHighlightCoroutine(GameObject objekt)
    {
        // The provedJednou check runs after the wait, so an immediate change made during the delay
        // can make this one skip.
        yield return new WaitForSeconds(cekani);

        if (provedJednou == false || provedeno == false)
        {
            EventSystem.current.SetSelectedGameObject(objekt);
            provedeno = true;
        }
    
    }

}
