/*
 * Groups inspector references for ad images in three layouts, a portrait game-over object, an
 * orientation GUI component and two PortManager references.
 */
using UnityEngine;
using System.Timers;

public class PortOvladac : MonoBehaviour {

    [Header("VR")]
    public UnityEngine.UI.RawImage[] vuclipReklamaVR;

    [Header("Landscape")]
    public UnityEngine.UI.RawImage[] vuclipReklamaLandscape;

    [Header("Portrait")]
    public UnityEngine.UI.RawImage[] vuclipReklamaPortrait;

    [Header("Komponenty")]
    public GameObject portraitGameOver;
    public GUIZmenaOrientace guiZmenaOrientace;

    [Space]
    public PortManager vuclipPortManager;
    public PortManager viveportPortManager;

    /// <summary>
    /// Private without SerializeField, so Unity never fills it from the inspector.
    /// </summary>
    private PortZasobnik portZasobnik;
}
