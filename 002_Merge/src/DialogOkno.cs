/*
 * Shows a one-off dialog through animator triggers, closes it on a timer, a key, a touch or
 * Cancel, and then destroys its own object. Zobraz sets the text and turns on the shown state that
 * Update polls. SchovejOkno gives back the earlier UI selection, runs the metoda callback and
 * schedules the destruction. All timing uses unscaled time, so the dialog keeps working while the
 * game is paused.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class DialogOkno : MonoBehaviour
{
    [HideInInspector]
    public bool autoSchovej;
    [HideInInspector]
    public float delkaTrvaniZobrazeni;
    [HideInInspector]
    public DialogManager.Metoda metoda;

    [Space(10)]
    public bool okDialog;
    public Text dialogText;
    public Text dialogOKText;
    public GameObject dialogOKButton;
    public Animator animator;

    KonfigurujJoysticky konfigJoy;

    bool zobrazeno;
    float pocitadlo = 0;
    GameObject guiVybranePredtim;

    /// <summary>
    /// With keyboard control the current selection is saved for SchovejOkno, and an OK dialog moves
    /// focus onto its button.
    /// </summary>
    public void Zobraz(string text)
    {
        if (KonfigurujJoystickyNastaveni.MamKlavesoveOvladani())
        {
            guiVybranePredtim = EventSystem.current.currentSelectedGameObject;
            if (okDialog)
            {
                EventSystem.current.SetSelectedGameObject(dialogOKButton);
            }
        }

        dialogText.text = text;
        animator.SetTrigger("Zobraz");
        zobrazeno = true;
        if (VR_System.MamVR())
        {
            // Each call scales the font by 0.7, so a size of 30 becomes 21.
            dialogText.fontSize = (int)(dialogText.fontSize * 0.7f);
        }
    }

    void Start()
    {
        konfigJoy = FindObjectOfType<KonfigurujJoysticky>();
    }

    void Update()
    {
        if (zobrazeno)
        {
            pocitadlo += Time.unscaledDeltaTime;
            // Only Cancel can close the dialog during its first second, so any timeout under 1
            // acts as 1.
            if (pocitadlo >= 1)
            {
                // && binds tighter than ||, so the timeout counts only when autoSchovej is set. A
                // touch closes only a dialog without an OK button.
                if (autoSchovej && pocitadlo > delkaTrvaniZobrazeni || konfigJoy.TestStiskuKlavesy() || (!okDialog && Input.touchCount > 0))
                {
                    SchovejOkno();
                }
            }
            if (Input.GetButtonDown("Cancel"))
            {
                SchovejOkno();
            }
        }
    }

    public void SchovejOkno()
    {
        if (KonfigurujJoystickyNastaveni.MamKlavesoveOvladani())
        {
            EventSystem.current.SetSelectedGameObject(guiVybranePredtim);
        }

        if (metoda != null)
        {
            metoda.Invoke();
        }
        animator.SetTrigger("Schovej");
        zobrazeno = false;
        // SchovejOkno clears zobrazeno before this, so Update cannot call it again. The object is
        // destroyed 2 unscaled seconds later.
        StartCoroutine(ZlikvidujDialog(2));
    }

    void OnLevelWasLoaded()
    {
        Destroy(gameObject);
    }

    IEnumerator ZlikvidujDialog(float cas)
    {
        float uplynulo = 0;
        while (true)
        {
            uplynulo += Time.unscaledDeltaTime;
            if (uplynulo >= cas)
            {
                break;
            }
            yield return 0;
        }
        Destroy(gameObject);
    }
}
