/*
 * Shows at most one platform tutorial object, chosen in priority order among the assigned ones:
 * SyvoNo, any VR, controller, desktop, then mobile. Each is shown once per object name, tracked by
 * the PlayerPrefs flag "<name>_tutorial", unless display is forced. If the tutorial was already
 * seen or none fits, OpustTutorial goes straight to panelPoTutorialu. An optional coroutine closes
 * the tutorial after vypnutiCas seconds of unscaled time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class TutorialManager : MonoBehaviour {
    [Space(10)]
    public bool debugZobraz;
    [Header("Automaticke vypnuti")]
    public bool vypnutiAutomaticky;
    [Header("Tutorialy")]
    public GameObject syvoNo;
    public GameObject VR;
    public GameObject ovladac;
    public GameObject desktop;
    public GameObject mobil;
    [Header("Panel")]
    public PanelManager panelManager;
    public GameObject panelTutorial;
    public GameObject panelPoTutorialu;
    float casZobrazeni;
    [Range(1,10)]
    public float vypnutiCas = 4;
    float pocitaniCasuVypnuti;
    bool vynutZobrazeni;

    public void OpustTutorial() {
        if (vypnutiAutomaticky) {
            // Stopping by name only affects coroutines started with the same string, as
            // NastavTutorial does.
            StopCoroutine("AutomatickeVypnuti");
        }
        panelManager.ZobrazPanel(panelPoTutorialu, casZobrazeni);
    }

    public void SpustTutorial() {
        SpustTutorial(0);
    }

    /// <summary>
    /// vynutZobrazeni shows the tutorial even when it was seen before.
    /// </summary>
    public void SpustTutorial(float casZobrazeni, bool vynutZobrazeni) {
        // The flag is read synchronously inside the nested call. It is then cleared, so later
        // calls are not forced.
        this.vynutZobrazeni = vynutZobrazeni;
        SpustTutorial(casZobrazeni);
        this.vynutZobrazeni = false;
    }

    public void SpustTutorial(float casZobrazeni) {
        this.casZobrazeni = casZobrazeni;
        //Deaktivace
        if (VR != null) VR.SetActive(false);
        if (syvoNo != null) syvoNo.SetActive(false);
        if (ovladac != null) ovladac.SetActive(false);
        if (mobil != null) mobil.SetActive(false);
        if (desktop != null) desktop.SetActive(false);
        //Scenare tutorialu
        if (VR_System.MamVR(VR_System.VR.SyvoNo) && syvoNo != null) {
            NastavTutorial(syvoNo);
        } else if (VR_System.MamVR() && VR != null) {
            NastavTutorial(VR);
        } else if (KonfigurujJoystickyNastaveni.MamOvladac() && ovladac != null) {
            NastavTutorial(ovladac);
        } else if (KonfigurujJoystickyNastaveni.MamDesktop() && desktop != null) {
            NastavTutorial(desktop);
        } else if (mobil != null) {
            NastavTutorial(mobil);
        } else {
            OpustTutorial();
        }
    }

    void NastavTutorial(GameObject tutorial) {
        debugZobraz = false;
        if (PlayerPrefs.GetInt(tutorial.name.ToString() + "_tutorial") == 0 || debugZobraz || vynutZobrazeni) {
            panelManager.ZobrazPanel(panelTutorial, casZobrazeni);
            tutorial.SetActive(true);
            PlayerPrefs.SetInt(tutorial.name.ToString() + "_tutorial", 1);
            //Panel se zobrazi jenom pri dalsim spusteni, pak uz ne
            casZobrazeni = 0;
            if (vypnutiAutomaticky) {
                StartCoroutine("AutomatickeVypnuti");
            }
        } else {
            OpustTutorial();
        }
    }

    IEnumerator AutomatickeVypnuti() {
        pocitaniCasuVypnuti = 0;
        while (true) {
            yield return 0;
            // Unscaled time keeps the countdown running even when Time.timeScale is 0.
            pocitaniCasuVypnuti += Time.unscaledDeltaTime;
            if (pocitaniCasuVypnuti >= vypnutiCas) {
                break;
            }
        }
        OpustTutorial();
    }
}
