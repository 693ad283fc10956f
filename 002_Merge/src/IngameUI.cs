/*
 * Picks the desktop or the device copy of the in-game UI once in Awake. Engine and others read
 * only the hidden fields, so they need not know which layout is live.
 */
using UnityEngine;
using UnityEngine.UI;

public class IngameUI : MonoBehaviour
{
    [Header("Zarizeni")]
    public PanelManager panelManagerZarizeni;
    public Text textVzdalenostZarizeni;
    public Animator animatorGarazZarizeni;
    public Animator animatorTmaveKrajeZarizeni;
    public GUIAnimaceTransform[] animacePadlRekordZarizeni;

    [Header("Desktop")]
    public PanelManager panelManagerDesktop;
    public Text textVzdalenostDesktop;
    public Animator animatorGarazDesktop;
    public Animator animatorTmaveKrajeDesktop;
    public GUIAnimaceTransform[] animacePadlRekordDesktop;

    [Header("VR")]
    public GameObject gradientSpodeni;

    /// <summary>
    /// Filled in Awake, so readers such as Engine.Start, which runs after every Awake in the scene,
    /// always see the chosen set.
    /// </summary>
    [HideInInspector]
    public PanelManager panelManager;
    [HideInInspector]
    public Text textVzdalenost;
    [HideInInspector]
    public Animator animatorGaraz;
    [HideInInspector]
    public Animator animatorTmaveKraje;
    [HideInInspector]
    public GUIAnimaceTransform[] animacePadlRekord;

	void Awake()
	{
        if (KonfigurujJoystickyNastaveni.MamDesktop())
        {
            panelManager = panelManagerDesktop;
            textVzdalenost = textVzdalenostDesktop;
            animatorGaraz = animatorGarazDesktop;
            animatorTmaveKraje = animatorTmaveKrajeDesktop;
            animacePadlRekord = animacePadlRekordDesktop;
        }
        else
        {
            panelManager = panelManagerZarizeni;
            textVzdalenost = textVzdalenostZarizeni;
            animatorGaraz = animatorGarazZarizeni;
            animatorTmaveKraje = animatorTmaveKrajeZarizeni;
            animacePadlRekord = animacePadlRekordZarizeni;
        }
    }
}
