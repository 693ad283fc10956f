using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Z  LevelManager.cs vyclenuju to, co je ke konkretnimu levelu a dam to do "zakladny"
/// Jsem zavisly na tom, aby na scene byl: <para/>
/// LevelManager.cs, SetrvacnostLevel.cs, SkoreManager.cs, DialogManager.cs
/// </summary>
public class LevelManager : MonoBehaviour
{
    [Header("Debug")]
    public bool debugVseSplneno;

    [Tooltip("Musi byt postupne!")]
    public LevelSpousteni[] levelSpousteni;

    [Header("Nastaveni Skore")]
    public TypPromenne typPromenne;

    /// <summary>
    /// Pokud chci proste pouzit int nebo float
    /// </summary>
    public enum TypPromenne
    {
        Int,
        Float
    }

    [Tooltip("Nepovinny")]
    [Header("Loading GUI")]
    public GameObject guiLoading;

    [Header("Text v menu")]
    public Text textCelkoveSkore;

    [Tooltip("Kolik levelu musim splnit, aby byl uspech, Giftiz se aktivuje pres symboly")]
    [Header("Giftiz")]
    public int giftizKolikLevelu = 3;

    [Tooltip("At si to muzu od jinud cist, ale stejne si to tady upravim")]
    [Header("Vystup (pouze pro cteni)")]
    public bool vseSplneno;
    public float celkoveSkore;
    public int pocetSplnenychLevelu;
    public static LevelSpousteni jakyLevelSpoustimRewardemSkript;
    private float soucetCasuLevelu;

    [Header("Nastaveni Obecne")]
    public string jmenaScenPrefix = "Level";
    public string jmenaSkorePostfix = "_skore";

    [Header("Dialogy")]
    [Multiline(2)]
    public string vseMusiBytDohranoDialog =
        "YOU HAVE TO COMPLETE\n" +
        "ALL LEVELS";

    [Multiline(2)]
    public string rewardOdemknutiDialog =
       "LEVEL IS\n" +
       "UNLOCKED NOW";

    [Multiline(2)]
    public string levelZamcenDialog =
       "LEVEL IS\n" +
       "LOCKED ELSE";

    [Tooltip("Stejny pak posilam pres Skore Manager")]
    public string encryptedPlayerPrefsSkore = "celkovyCas";
    public string barvaPrePostFixu = "#AAAAAA";
    public string napisPrefix = "TOTAL TIME IS";
    public string napisPostfix = "SECONDS";
    public string barvaSkore = "#FFFFFF";
    /// <summary>
    /// -2 is the start value passed to the first level's button setup, and each level then passes
    /// its result on to the next. The array order must therefore match the level numbering.
    /// </summary>
    private int predchoziStav = -2;  // -2 = IDE PRVNI LEVEL

    /// <summary>
    /// Zobrazi tabulku, nastaveni tlacitka se provede v Start,1
    /// </summary>
    public void ZobrazSkore(int indexTabulky)
    {
        if (vseSplneno)
        {
            FindObjectOfType<SkoreManager>().ZobrazSkore(indexTabulky);
        }
        else
        {
            FindObjectOfType<DialogManager>().ZobrazDialog(vseMusiBytDohranoDialog);
        }
    }

    void Start()
    {
        vseSplneno = true;
        celkoveSkore = 0f;
        pocetSplnenychLevelu = 0;

        // Odemkne prvni level, pokud neni odemknut zadny
        if (PlayerPrefs.GetInt("prvniLevelOdemknut") != 1)
        {
            // Stores -1 for Level1 as its first unlocked state. The separate plain flag keeps this
            // from running again, so an existing level value is never reset.
            EncryptedPlayerPrefs.SetInt(jmenaScenPrefix + "1", -1);
            PlayerPrefs.SetInt("prvniLevelOdemknut", 1);
            print("LM: Odemykam prvni level");
        }

        // Nastavi komponenty levelu
        int pocitadlo = 0;
        foreach (LevelSpousteni level in levelSpousteni)
        {
            pocitadlo++;

            // Scene names are numbered from 1 in array order, for example Level1, Level2.
            level.jmenoLevelu = jmenaScenPrefix + pocitadlo;
            level.lm = this;

            // Nastavi tlacitko levelu
            predchoziStav = level.NastavStavTlacitka(predchoziStav);

            // Spocita pozice vsech mesicku a jestli je vse splneno
            if (!level.levelSplnen)
            {
                vseSplneno = false;
            }
            else
            {
                pocetSplnenychLevelu++;
            }
            // Spocita celkove skore 
            celkoveSkore = celkoveSkore + level.skore;
        }


        // Nastaveni cele hvezdy
        if (vseSplneno)
        {
            // Celkove skore v HUD
            if (textCelkoveSkore != null)
            {
                // Unity rich text with the colours from the inspector. The total is cast to int,
                // so fractions of a second are cut off, not rounded.
                textCelkoveSkore.text = "<color=" + barvaPrePostFixu + ">" + napisPrefix + "</color> " +
                    "<color=" + barvaSkore + ">" + (int)celkoveSkore + "</color> " +
                "<color=" + barvaPrePostFixu + ">" + napisPostfix + "</color>";
            }

            // Typy porodnych promennych
            if (typPromenne == TypPromenne.Float)
            {
                EncryptedPlayerPrefs.SetFloat(encryptedPlayerPrefsSkore, celkoveSkore);
            }
            else if (typPromenne == TypPromenne.Int)
            {
                EncryptedPlayerPrefs.SetInt(encryptedPlayerPrefsSkore, (int)celkoveSkore);
            }

            print("LM: Vsechny levely dohrany");
        }
        else
        {
            // Celkove skore v HUD
            if (textCelkoveSkore != null)
            {
                textCelkoveSkore.text = string.Empty;
            }

            // The total is deleted while any level is still unfinished, so a stored total always
            // comes from every level being finished.
            EncryptedPlayerPrefs.DeleteKey(encryptedPlayerPrefsSkore);
            print("LM: Vsechny levely nejsou dohrany mazu soucet");
        }

        // Ulozi pocet splnenych levelu
        EncryptedPlayerPrefs.SetInt("pocetSplnenychLevelu", pocetSplnenychLevelu);

        // Automaticke zaslani
        SkoreManager skoreManager = FindObjectOfType<SkoreManager>();
        if (skoreManager != null)
        {
            skoreManager.AutomatickePoslani();
        }
    }
}
