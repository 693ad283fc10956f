/*
 * Button handler that opens the achievements screen through AchievementyManager. In VR,
 * nepodporovane decides what happens: Start hides the button or makes it non-interactable, or
 * leaves it active so that Proved shows a warning dialog instead.
 */
using UnityEngine;

public class AchievementyTlacitko : MonoBehaviour
{
    [Space(10)]
    [Tooltip("Co se ma udelat, kdyz neni podporovano (VR)")]
    public Nepodporovane nepodporovane;

    public void Proved()
    {
        if (VR_System.MamVR() && nepodporovane == Nepodporovane.Varovani)
        {
            FindObjectOfType<DialogManager>().ZobrazDialog("IT IS NOT\nSUPPORTED\nWITH VR!");
        }
        else
        {
            FindObjectOfType<AchievementyManager>().ZobrazAchievementy();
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
            else if(nepodporovane == Nepodporovane.Deaktivovat)
            {
                gameObject.GetComponent<UnityEngine.UI.Selectable>().interactable = false;
            }
        }
    }

    /// <summary>
    /// Only Varovani keeps the button usable in VR.
    /// </summary>
    public enum Nepodporovane
    {
        Schovat,
        Varovani,
        Deaktivovat
    }
}
