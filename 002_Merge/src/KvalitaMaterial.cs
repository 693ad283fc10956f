/*
 * Swaps a renderer's material when the stored graphics level is strictly lower or strictly higher
 * than stupenGrafiky. It runs once on Start and again when KvalitaOvladani calls Proved. The swap
 * is one-way, because the original material is never put back.
 */
using UnityEngine;

/// <summary>
/// Nastavi jiny material podle vypnuti nebo zapnuti grafiky
/// </summary>
public class KvalitaMaterial : MonoBehaviour
{
    [Header("Nastaveni")]
    public TypPorovnani typPorovnani;
    public enum TypPorovnani
    {
        nizsi,
        vyssi
    }

    [Range(0, 5)]
    public int stupenGrafiky;
    public Material novyMaterial;

    [Header("Komponenty")]
    public Renderer meshRenderer;


    public void Proved()
    {
        int grafika = PlayerPrefs.GetInt("grafika");

        // The comparison is strict. For example, with stupenGrafiky 2, level 1 swaps under nizsi,
        // level 3 swaps under vyssi, and level 2 swaps under neither.
        switch (typPorovnani)
        {
            case TypPorovnani.nizsi:
                if (grafika < stupenGrafiky)
                {
                    meshRenderer.material = novyMaterial;
                }
                break;
            case TypPorovnani.vyssi:
                if (grafika > stupenGrafiky)
                {
                    meshRenderer.material = novyMaterial;
                }
                break;
        }
    }

    void Start()
    {
        Proved();
    }
}
