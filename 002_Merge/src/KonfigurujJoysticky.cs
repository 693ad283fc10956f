/*
 * Switches a scene's UI between touch control and keyboard or controller control. Start runs Init
 * when autoInit is set. Init dims the highlight look of buttons on desktop (only when
 * KonfigurujJoystickyNastaveni has set its static flag) or on a device without a gamepad or
 * Shield. It then applies the mode already held in the shared static klavesoveOvladani. After
 * that, Update watches every frame: a tilted axis or a held trigger button switches to keyboard
 * mode, and a touch switches back. Each switch writes the shared flag, changes the input module
 * and swaps which panel is shown.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

using UnityEngine.EventSystems;

/// <summary>
/// JOYSTICKY CAST <para/>
/// 
/// Prida se do sceny a ona se nastavi automaticky
/// provede se nejdrive KonfigurujJoystickyNastaveni
/// </summary>
public class KonfigurujJoysticky : MonoBehaviour
{
    /// <summary>
    /// When false, Start skips Init and a caller has to run Init itself.
    /// </summary>
    [HideInInspector]
    public bool autoInit = true;

    /// <summary>
    /// When true, VypniHighlight also collects the Selectables returned by FindObjectsOfType, which
    /// returns only active objects.
    /// </summary>
    [Header("Selectable prvky")]
    public bool najdiSelectable;
    /// <summary>
    /// Selectables listed here are handled even when FindObjectsOfType would not return them, for
    /// example inactive ones.
    /// </summary>
    public List<Selectable> schovaneSelectable = new List<Selectable>();

    [Header("Panely")]
    public GameObject dotykovyPanel;
    public GameObject klavesovyPanel;
    /// <summary>
    /// Must be assigned, because NastavKlavesoveOvladani writes to it without a null check.
    /// </summary>
    public StandaloneInputModule inputModul;

    [Header("Spoustece klavesoveho ovladani")]
    public string spoustecHorizontal = "Horizontal";
    public string spoustecVertical = "Vertical";
    public string[] spoustecKlavesovehoOvladani = { "Submit", "Jump" };

    /// <summary>
    /// Returns true as soon as one axis passes the threshold or one listed button is held. For
    /// example, a raw horizontal value of -1 returns true before any button is checked.
    /// </summary>
    public bool TestStiskuKlavesy()
    {
        // The raw, unsmoothed value must exceed 0.1 in either direction, so small stick drift does
        // not count.
        if (Mathf.Abs(Input.GetAxisRaw(spoustecHorizontal)) > 0.1f || Mathf.Abs(Input.GetAxisRaw(spoustecVertical)) > 0.1f)
        {
            return true;
        }

        foreach (string spoustec in spoustecKlavesovehoOvladani)
        {
            if (Input.GetButton(spoustec))
            {
                return true;
            }
        }

        return false;
    }

    void Start()
    {
        if (autoInit)
        {
            Init();
        }
    }

    void Update()
    {
        KlavesoveDotykoveOvladani();
    }

    /// <summary>
    /// Zjisti jestli se casem nezacal hrac ovladat primo na obrazovce nebo klavesnice
    /// </summary>
    void KlavesoveDotykoveOvladani()
    {
        // Each branch fires only on a real change of mode, so the panel swap and the log run once
        // per switch rather than every frame.
        if (!KonfigurujJoystickyNastaveni.MamKlavesoveOvladani() && TestStiskuKlavesy())
        {
            NastavKlavesoveOvladani(true);
        }
        else if (KonfigurujJoystickyNastaveni.MamKlavesoveOvladani() && Input.touchCount > 0)
        {
            NastavKlavesoveOvladani(false);
        }
    }

    private void NastavKlavesoveOvladani(bool stav)
    {
        // Writing the shared static lets other scripts and later scenes see the mode.
        KonfigurujJoystickyNastaveni.klavesoveOvladani = stav;

        // In keyboard mode the StandaloneInputModule is forced to stay the active module. In touch
        // mode the EventSystem chooses the module as usual.
        inputModul.forceModuleActive = stav;

        if (dotykovyPanel != null)
        {
            dotykovyPanel.SetActive(!stav);
        }

        if (klavesovyPanel != null)
        {
            klavesovyPanel.SetActive(stav);
        }

        print("KJoys: Nastavuji na " + (stav ? "klavesove" : "dotykove") + " ovladani");
    }

    public void VypniHighlight()
    {
        List<Selectable> nalezenaSelectable = new List<Selectable>();
        nalezenaSelectable.Clear();
        if (najdiSelectable)
        {
            nalezenaSelectable.AddRange(FindObjectsOfType<Selectable>());
        }
        if (schovaneSelectable.Count > 0)
        {
            nalezenaSelectable.AddRange(schovaneSelectable);
        }

        foreach (Selectable selectable in nalezenaSelectable)
        {
            if (selectable == null)
                continue;

            // SpriteState, ColorBlock and AnimationTriggers are structs, so each is copied, edited
            // and assigned back to take effect.
            SpriteState highlightSpriteNull = selectable.spriteState;
            highlightSpriteNull.highlightedSprite = null;
            selectable.spriteState = highlightSpriteNull;

            ColorBlock highlightColor = selectable.colors;
            // Making the highlighted colour equal the normal colour leaves a highlighted button
            // looking unchanged.
            highlightColor.highlightedColor = highlightColor.normalColor;
            selectable.colors = highlightColor;

            AnimationTriggers highlightAnimation = selectable.animationTriggers;
            highlightAnimation.highlightedTrigger = "Normal";
            selectable.animationTriggers = highlightAnimation;
        }
        print("KJoys: Vypinam highlight");
    }

    public void Init()
    {
        // On desktop, the highlight is dimmed only if the static flag asks for it. On other
        // platforms it is dimmed whenever no gamepad or Shield was found.
        if (KonfigurujJoystickyNastaveni.MamDesktop())
        {
            if (KonfigurujJoystickyNastaveni._vypniHighlightProDesktop)
            {
                VypniHighlight();
            }
        }
        else if (!KonfigurujJoystickyNastaveni.MamOvladac())
        {
            VypniHighlight();
        }

        // The current mode is applied even when it has not changed, so both panels and the input
        // module match it when the scene starts.
        if (KonfigurujJoystickyNastaveni.MamKlavesoveOvladani())
        {
            NastavKlavesoveOvladani(true);
        }
        else
        {
            NastavKlavesoveOvladani(false);
        }
    }
}
