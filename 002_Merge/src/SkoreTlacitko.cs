/*
 * Button that opens leaderboards through SkoreManager, either the single table at
 * indexKonkretniTabulky or the full list. It handles VR the same way as the achievements button,
 * hiding, disabling or warning as nepodporovane selects.
 */
using UnityEngine;

public class SkoreTlacitko : MonoBehaviour
{
    [Header("Nastaveni")]
    public Tabulka tabulka;
    [Tooltip("Co se ma udelat, kdyz neni podporovano (VR)")]
    public Nepodporovane nepodporovane;
    /// <summary>
    /// Indexes SkoreManager.nejlepsiSkore; the range limits only the inspector, so the index must
    /// still exist in that array.
    /// </summary>
    [Range(0,6)]
    public int indexKonkretniTabulky;

    public enum Tabulka
    {
        KonkretniTabulka,
        SeznamTabulek
    }

    public enum Nepodporovane
    {
        Schovat,
        Varovani,
        Deaktivovat
    }

    public void Proved()
    {
        if (VR_System.MamVR() && nepodporovane == Nepodporovane.Varovani)
        {
            FindObjectOfType<DialogManager>().ZobrazDialog("IT IS NOT\nSUPPORTED\nWITH VR!");
        }else
        {
            if (tabulka == Tabulka.SeznamTabulek)
            {
                FindObjectOfType<SkoreManager>().ZobrazSkoreVsechna();
            }
            else
            {
                FindObjectOfType<SkoreManager>().ZobrazSkore(indexKonkretniTabulky);
            }
        }
    }

    void Start()
    {
        if (VR_System.MamVR())
        {
            if (nepodporovane == Nepodporovane.Schovat)
            {
                gameObject.SetActive(false);
            }
            else if( nepodporovane == Nepodporovane.Deaktivovat)
            {
                // Expects a Selectable, such as a Button, on the same object.
                gameObject.GetComponent<UnityEngine.UI.Selectable>().interactable = false;
            }
        }
    }
}
