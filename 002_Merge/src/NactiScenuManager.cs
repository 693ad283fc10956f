/*
 * Runs a list of NactiScenu components together, on request or from Awake or Start, subject to its
 * own editor/build filter. Each listed component still applies its own once-only key,
 * missing-object test, filter and delay, so both filters must allow the platform.
 */
using UnityEngine;

public class NactiScenuManager : MonoBehaviour {

    public enum AutoProvadeni { Vypnuto, Awake, Start }
    public enum Provadeni { GameplayAUnityEditor, Gameplay, UnityEditor }

    [Header("Nastaveni")]
    public AutoProvadeni autoProvadeni;
    public Provadeni provadeni;
    [Header("Nacti scenu skripty")]
    public NactiScenu[] nactiScenu;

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

    public void Proved() {
        switch (provadeni) {
            case Provadeni.GameplayAUnityEditor:
                Nacti();
                break;
            case Provadeni.Gameplay:
                if (!Application.isEditor) {
                    Nacti();
                }
                break;
            case Provadeni.UnityEditor:
                if (Application.isEditor) {
                    Nacti();
                }
                break;
        }
    }

    /// <summary>
    /// Entries run in array order, each through its full Proved path.
    /// </summary>
    public void Nacti() {
        foreach (var i in nactiScenu) {
            i.Proved();
        }
    }

}
