/*
 * Runs the assigned button's onClick listeners when the chosen key is pressed, checking the key
 * once per frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUIVolejOnClickTlacitka : MonoBehaviour {

    [Header("Volani klavesou")] public bool volejKlavesou;
    public KeyCode klavesaZavolani;
    [Tooltip("Tlacitko pro volani klavesou")]public Button tlacitko;


    public void Proved(Button tlacitko)
    {
        tlacitko.onClick.Invoke();// zavola
    }
    // Update is called once per frame
    void Update () {
	if(volejKlavesou && Input.GetKeyDown(klavesaZavolani))
        {
            Proved(tlacitko);
        }
	}
}
