/*
 * Proved switches the IDNet session. After a successful login callback it shows the user's name
 * and runs the configured actions. Start repeats the name and hiding steps for a session that
 * already exists. Off the IDNet platform nothing happens.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Login button for the IDNet portal: logs in (a second press logs out), shows the name and runs the
/// actions after login.
/// </summary>
public class IdNet_PrihlaseniTlacitko : MonoBehaviour 
{
    /// <summary>
    /// Vypnuto is passed over by the action loop.
    /// </summary>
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
        if (!PlatformyManager._IDNet)
            return;

        // Without umozniOdhlaseni a press while logged in does nothing. Logging out clears the
        // name text.
        if (WebPortal.IdNet.LoggedIn)
        {
            if (umozniOdhlaseni)
            {
                WebPortal.IdNet.Logout();
                UkazJmeno(string.Empty);
            }
            return;
        }

        // The callback runs later. A failed login leaves both the text and the visibility
        // unchanged.
        WebPortal.IdNet.Login((bool prihlasen) =>
        {
            if (!prihlasen)
                return;
            UkazJmeno(WebPortal.IdNet.UserName);
            IdNet_System idNet = FindObjectOfType<IdNet_System>();
            // Actions run in array order against the IdNet_System found at this point.
            // SchovejTlacitko only deactivates the object, so the actions after it still run.
            foreach (AkcePoPrihlaseni akce in akcePoPrihlaseni)
            {
                if (akce == AkcePoPrihlaseni.PosliSkore)
                    idNet.PosliSkore();
                else if (akce == AkcePoPrihlaseni.PosliSkoreAZobrazTabulku)
                    idNet.PosliSkoreZobrazTabulku();
                else if (akce == AkcePoPrihlaseni.SchovejTlacitko)
                    gameObject.SetActive(false);
            }
            if (schovejKdyzJePrihlasen)
                gameObject.SetActive(false);
        });
    }

    void Start()
    {
        if (PlatformyManager._IDNet && WebPortal.IdNet.LoggedIn)
        {
            UkazJmeno(WebPortal.IdNet.UserName);
            if (schovejKdyzJePrihlasen)
                gameObject.SetActive(false);
        }
    }

    // The font size follows the name's length: up to 10 characters, up to 20, longer.
    void UkazJmeno(string jmeno)
    {
        if (textJmeno == null)
            return;
        textJmeno.text = jmeno;
        // For example, a 15-character name gets stredniJmeno, which is 30 by default.
        textJmeno.fontSize = jmeno.Length <= 10 ? kratkeJmeno : (jmeno.Length <= 20 ? stredniJmeno : dlouheJmeno);
    }
}
