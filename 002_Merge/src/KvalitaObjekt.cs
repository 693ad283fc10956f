/*
 * Hides this object when the stored graphics level is below minimalniStupenGrafiky, and shows it
 * again only when umozniZobrazeni is set. It runs on Start and whenever KvalitaOvladani calls
 * Proved. For example, level 1 with a minimum of 2 hides the object.
 */
using UnityEngine;

/// <summary>
/// Nastavi stupen grafiky pro jeden objekt
/// </summary>
public class KvalitaObjekt : MonoBehaviour
{
    [Header("Nastaveni")]
    [Range(0, 5)]
    [Tooltip("Pokud nedosashne tohoto stupne, objekt bude skryt")]
    public int minimalniStupenGrafiky;

    [Tooltip("Bude moci zobrazovat, ne pouze skryvat\nBez manualniho zavolani nema smysl")]
    public bool umozniZobrazeni;


    public void Proved()
    {
        int grafikaHrace = PlayerPrefs.GetInt("grafika");
        if (grafikaHrace < minimalniStupenGrafiky)
        {
            gameObject.SetActive(false);
        }
        else if (umozniZobrazeni)
        {
            gameObject.SetActive(true);
        }
    }

    void Start()
    {
        Proved();
    }
}
