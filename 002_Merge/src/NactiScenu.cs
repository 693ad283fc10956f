/*
 * Loads scenes on request or automatically in Awake or Start, behind several gates that can skip
 * the load. Proved first replaces placeholder strings. It then checks a once-only key shared by
 * all instances through a static dictionary, an optional test that the searched object is still
 * missing, and an editor/build filter. Finally it calls Nacti directly or after a delay. Nacti
 * either performs a one-time action, remembered in PlayerPrefs per scene and object name, or loads
 * the next build scene plus the listed scenes in single and additive mode.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class NactiScenu : MonoBehaviour {

    public enum AkceJednou {
        Vypnuto, NactiScenu
    }
    public enum AutoProvadeni {
        Vypnuto, Awake, Start
    }
    public enum Provadeni {
        GameplayAUnityEditor, Gameplay, UnityEditor
    }

    [Header("Nastaveni")]
    public AutoProvadeni autoProvadeni;
    public Provadeni provadeni;
    [Header("Provedeni jednou")]
    public bool provedPouzeJednou;
    [Header("Provedeni kdyz chybi")]
    public bool provedPouzeKdyzChybi;
    [Header("Provedeni se spozdenim")]
    public bool provedSeSpozdenim;
    [Range(0, 100)]
    public float casSpozdeni;
    [Header("Sceny")]
    [Tooltip("Pro prechod do dalsiho levelu, smaz pole scen pro pouziti\nBeru podle indexu v Build Options dialogu")]
    public bool nactiDalsiScenu;
    public string[] scenaPridana;
    [Header("Akce jednou")]
    [Tooltip("Vynuti pusteni pokazde - pouze editor")]
    public bool debug;
    [Space(10)]
    public AkceJednou akceJednou;
    [Space(10)]
    public string popis = string.Empty;
    public string klicProvedeniJednou = "<automatic>";
    public string hledanyObjekt = "SYSTEM";
    [Tooltip("Kdyz jsem u posledni sceny, skocim na tuto scenu (navrat do menu)")]
    public string posledniScena = "Menu";
    [Space(10)]
    public string[] scenaNactena = new string[] { "InitMenu", "InitLevel", "<current>" };
    public string nactenaScenaJednou = "Tutorial";
    /// <summary>
    /// Static, so keys survive scene loads and are shared by every instance for the whole process.
    /// Only the presence of a key is checked; the stored bool is never read.
    /// </summary>
    public static Dictionary<string, bool> provedPouzeJednouProvedeno = new Dictionary<string, bool>();

    public void Proved() {
        NahradAutomatic();
        NahradCurrent(scenaNactena);
        NahradCurrent(scenaPridana);
        // The key is recorded before the remaining gates, so a call later stopped by the
        // missing-object test or the platform filter still counts as done.
        if (provedPouzeJednou) {
            bool byloProvedeno;
            if (provedPouzeJednouProvedeno.TryGetValue(klicProvedeniJednou, out byloProvedeno)) {
                return;
            } else {
                provedPouzeJednouProvedeno[klicProvedeniJednou] = true;
            }
        }
        if (provedPouzeKdyzChybi && GameObject.Find(hledanyObjekt) != null) {
            return;
        }
        switch (provadeni) {
            case Provadeni.GameplayAUnityEditor:
                if (provedSeSpozdenim) {
                    // Invoke looks the method up by its string name, so the name must match Nacti.
                    // The delay is in seconds of scaled time.
                    Invoke("Nacti", casSpozdeni);
                } else {
                    Nacti();
                }
                break;
            case Provadeni.Gameplay:
                if (!Application.isEditor) {
                    if (provedSeSpozdenim) {
                        Invoke("Nacti", casSpozdeni);
                    } else {
                        Nacti();
                    }
                }
                break;
            case Provadeni.UnityEditor:
                if (Application.isEditor) {
                    if (provedSeSpozdenim) {
                        Invoke("Nacti", casSpozdeni);
                    } else {
                        Nacti();
                    }
                }
                break;
        }
    }

    private void Awake() {
        if (autoProvadeni == AutoProvadeni.Awake) {
            Proved();
        }
    }

    private void Start() {
        if (autoProvadeni == AutoProvadeni.Start) {
            Proved();
        }
    }

    /// <summary>
    /// Only runs while the key is still "&lt;automatic&gt;", so the generated key is built once and
    /// reused. It is built before NahradCurrent runs, so "&lt;current&gt;" appears literally in it.
    /// Example: scenaNactena {InitMenu}, no added scenes, hledanyObjekt "SYSTEM", object "Loader"
    /// in scene "Level1" gives "InitMenu_SYSTEMLoader_Level1".
    /// </summary>
    private void NahradAutomatic() {
        if (provedPouzeJednou && klicProvedeniJednou == "<automatic>") {
            klicProvedeniJednou = string.Empty;
            foreach (var i in scenaNactena) {
                klicProvedeniJednou += i + "_";
            }
            foreach (var i in scenaPridana) {
                klicProvedeniJednou += i + "_";
            }
            klicProvedeniJednou += hledanyObjekt.Replace(" ", "_");
            klicProvedeniJednou += gameObject.name.ToString() + "_" + SceneManager.GetActiveScene().name;
        }
    }

    /// <summary>
    /// Replaces the placeholder in place, so the array keeps the concrete scene name for every
    /// later call on this instance.
    /// </summary>
    private void NahradCurrent(string[] seznamScen) {
        for (int i = 0; i < seznamScen.Length; i++) {
            if (seznamScen[i] == "<current>") {
                seznamScen[i] = SceneManager.GetActiveScene().name;
            }
        }
    }

    /// <summary>
    /// Outside the editor, debug is forced off. The one-time branch runs when debug is set, or when
    /// an action is chosen and the "scene_object" PlayerPrefs flag isn't 1. The flag is written
    /// before loading, so the branch runs once per device; otherwise the normal loading below
    /// happens.
    /// </summary>
    private void Nacti() {
        if (!Application.isEditor) {
            debug = false;
        }
        if (debug || (akceJednou != AkceJednou.Vypnuto && PlayerPrefs.GetInt(SceneManager.GetActiveScene().name + "_" + gameObject.name) != 1)) {
            PlayerPrefs.SetInt(SceneManager.GetActiveScene().name + "_" + gameObject.name, 1);
            if (akceJednou == AkceJednou.NactiScenu) {
                SceneManager.LoadScene(nactenaScenaJednou);
            }
        } else {
            if (nactiDalsiScenu) {
                // At the last build index, loads posledniScena by name instead of index+1. With 5
                // scenes and active index 4, the scene "Menu" is loaded.
                if (SceneManager.GetActiveScene().buildIndex == SceneManager.sceneCountInBuildSettings - 1) {
                    SceneManager.LoadScene(posledniScena);
                } else {
                    SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
                }
            }
            // Listed scenes are requested in array order, after any next-scene request above:
            // these in single mode, the ones below additively.
            if (scenaNactena.Length > 0) {
                foreach (var i in scenaNactena) {
                    SceneManager.LoadScene(i);
                    print("Nacitam scenu: " + i);
                }
            }
            if (scenaPridana.Length > 0) {
                foreach (var i in scenaPridana) {
                    SceneManager.LoadScene(i, LoadSceneMode.Additive);
                    print("Pridavam scenu: " + i);
                }
            }
        }
    }

}
