/*
 * Holds per-element settings for gaze selection in button-less VR. At Start, when button-less mode
 * is stored in PlayerPrefs or forced by vynut, and deaktivuj is set, it turns off raycastTarget on
 * this object's graphic. Only bezTlacitek is read here; opakuj and cas are exposed to the
 * inspector.
 */
using UnityEngine;
using UnityEngine.UI;

public class VR_SelectableNastaveni : MonoBehaviour
{
    [Header("Nastaveni (Bez tlacitek)")]
    [Tooltip("Po konci cyklu bude volat znova")]
    public bool opakuj;
    [Space]
    public BezTlacitek bezTlacitek;
    [Space]
    public Cas cas;

    [System.Serializable]
    public class BezTlacitek
    {
        [Tooltip("Bez ohledu na to jaky mod VR mam (tlacitka, bez tlacitka), aktivuje spousteni pohledem\nPokud nemam nize deaktivovano. Hodi se pro seznamy")]
        public bool vynut;
        [Tooltip("Nekdy chci mit automaticke spusteni vypnute\nTlacitko pro tutorial skip\nPouze pro VR Bez Tlacitek")]
        public bool deaktivuj;
    }
    [System.Serializable]
    public class Cas
    {
        [Tooltip("Jak dlouho ceka nez zacne fungovat, hodi se kdyz mam tlacitko hned na novem panelu\n\n0 == nebude cekat")]
        [Range(0, 10)]
        public float odlozeni;
        [Tooltip("Jak rychle se aktivuje (jak dlouho trva progress bar)")]
        [Range(0, 10)]
        public float autoAktivace;
    }
    private void Start()
    {
        // GetInt returns 0 for a missing key, so with no stored preference only vynut enables this
        // branch.
        if (PlayerPrefs.GetInt("vrBezTlacitek") == 1 || bezTlacitek.vynut)
        {
            if (bezTlacitek.deaktivuj)
            {
                MaskableGraphic gr = GetComponent<MaskableGraphic>();
                // Objects without a MaskableGraphic, such as a bare container, are left untouched.
                if (gr != null)
                {
                    // With raycastTarget off, UI raycasts skip this graphic, so neither gaze nor
                    // pointer can select it.
                    gr.raycastTarget = false;
                }
            }
        }
    }
}
