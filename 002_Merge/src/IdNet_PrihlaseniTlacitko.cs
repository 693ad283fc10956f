using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Login button for the web portal; Proved is an empty hook, so the settings below have no effect
/// yet.
/// </summary>
public class IdNet_PrihlaseniTlacitko : MonoBehaviour 
{
    public enum AkcePoPrihlaseni 
    {
        Vypnuto,
        PosliSkore,
        PosliSkoreAZobrazTabulku,
        SchovejTlacitko
    };

    public enum DebugJmeno
    {
        Vypnuto,
        Kratke,
        Stredni,
        Dlouhe
    }

    [Header("Nastaveni")]
    public AkcePoPrihlaseni[] akcePoPrihlaseni;
    public bool schovejKdyzJePrihlasen;
    [Tooltip("Druhym stiskem tlacitka se odhlasim")]
    public bool umozniOdhlaseni = true;

    public Text textJmeno;
    [Space(10)]
    public int kratkeJmeno = 46;
    public int stredniJmeno = 30;
    public int dlouheJmeno = 20;
    [Header("Text prihlaseni")]
    [Tooltip("Nepovinne, pouzije se jenom kdyz neni null")]
    public DebugJmeno debugJmeno;

    public void Proved()
    {
    }
}
