using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Pripoji se na libovolny GO, nastavi GO pole kam pridou i dalsi GO vyhazene pres jmena/tagy
/// a provede akci, aktivace, deaktivace, destroy, prepni
/// </summary>
public class NastavGameobject : MonoBehaviour
{
    [Header("Nastaveni")]

    public AutoProvadeni autoProvadeni;
    /// <summary>
    /// Zpusob automatickeho provadeni se zvoli v casuAutoProvadeni
    /// </summary>
    public enum AutoProvadeni
    {
        Vypnuto,
        Awake,
        Start,
        Dotykem,
        OnEnable,
        OnDisable,
    }

    [Tooltip("Prepni - Prehodi stav z aktivniho na neaktivni a naopak")]
    public Nastav nastaveni;
    public enum Nastav
    {
        Aktivuj,
        Deaktivuj,
        Destroy,
        Prepni,
    }

    [Range(0, 30)]
    [Tooltip("Za jak dlouho se provede po zavolani")]
    public float casProvedeni;

    [Space(10)]
    public string popis = string.Empty;
    [Header("Objekty")]
    [Tooltip("Kdyz tam nic nedam, prida si soucasne")]
    public List<GameObject> nastavGameObject = new List<GameObject>();
    [Tooltip("Hleda GameObjecty podle jmena, kdyz nenajde nic se nedeje")]
    public List<string> nastavPodleJmena = new List<string>();
    public List<string> nastavPodleTagu = new List<string>();

    /// <summary>
    /// Builds the target list, then applies the chosen action to it either at once or after
    /// casProvedeni seconds. With no objects, names or tags set, this object itself becomes the
    /// only target.
    /// </summary>
    public void Proved()
    {
        /// Pokud nastavGameObject je prazny, soucasne naplni
        if (nastavGameObject.Count + nastavPodleJmena.Count + nastavPodleTagu.Count == 0)
        {
            nastavGameObject.Add(this.gameObject);
        }
        else
        {
            /// Vyplni nastavGameObject podle jmena
            if (nastavPodleJmena.Count > 0)
            {
                foreach (string hledaneJmeno in nastavPodleJmena)
                {
                    // GameObject.Find sees only active objects, so a name whose object is inactive
                    // adds nothing and no error is raised.
                    // An object found again is not added twice, so Prepni flips it once per call.
                    GameObject nalezenyGO = GameObject.Find(hledaneJmeno);
                    if (nalezenyGO != null && !nastavGameObject.Contains(nalezenyGO))
                    {
                        nastavGameObject.Add(nalezenyGO);
                    }
                }
            }

            /// Vyplni nastavGameObject podle tagu
            if (nastavPodleTagu.Count > 0)
            {
                foreach (string hledanyTag in nastavPodleTagu)
                {
                    // FindWithTag returns one object per tag, so only one of several objects
                    // sharing a tag is affected.
                    GameObject nalezenyGO = GameObject.FindWithTag(hledanyTag);
                    if (nalezenyGO != null && !nastavGameObject.Contains(nalezenyGO))
                    {
                        nastavGameObject.Add(nalezenyGO);
                    }
                }
            }
        }


        // An inactive object (the OnDisable mode) runs no coroutine, so it acts at once.
        if (casProvedeni > 0 && gameObject.activeInHierarchy)
        {
            // Started by name so that OnDestroy can stop it with the same string.
            StartCoroutine("NastavStavCekej");
        }
        else
        {
            NastavStav();
        }
    }

    void Awake()
    {
        if (autoProvadeni == AutoProvadeni.Awake)
        {
            Proved();
        }
        else if (autoProvadeni == AutoProvadeni.Dotykem)
        {
            // Dotykem polls every frame until the first touch, runs once and then ends the
            // coroutine.
            StartCoroutine(MujUpdate());
        }
    }

    void Start()
    {
        if (autoProvadeni == AutoProvadeni.Start)
        {
            Proved();
        }
    }

    void OnEnable()
    {
        if (autoProvadeni == AutoProvadeni.OnEnable)
        {
            Proved();
        }
    }

    void OnDisable()
    {
        if (autoProvadeni == AutoProvadeni.OnDisable)
        {
            Proved();
        }
    }

    void OnDestroy()
    {
        if (casProvedeni > 0)
        {
            // A destroyed object would otherwise keep no pending delayed action.
            StopCoroutine("NastavStavCekej");
        }
    }

    IEnumerator MujUpdate()
    {
        while (true)
        {
            if (Input.touchCount > 0)
            {
                Proved();
                break;
            }
            // Yielding 0 waits one frame, as yielding null would.
            yield return 0;
        }
    }

    void NastavStav()
    {
        foreach (GameObject GameObjectik in nastavGameObject)
        {
            // Targets may already be destroyed by an earlier Destroy pass or by other code, so
            // they are skipped.
            if (GameObjectik == null)
            {
                continue;
            }

            if (nastaveni == Nastav.Aktivuj)
            {
                GameObjectik.SetActive(true);
            }
            else if (nastaveni == Nastav.Deaktivuj)
            {
                GameObjectik.SetActive(false);
            }
            else if (nastaveni == Nastav.Destroy)
            {
                // Destroy takes effect at the end of the frame, so reading the name on the next
                // line still works.
                Destroy(GameObjectik);
                print("Destroy: " + GameObjectik.name);
            }
            else if (nastaveni == Nastav.Prepni)
            {
                GameObjectik.SetActive(!GameObjectik.activeSelf);
            }
        }
    }

    IEnumerator NastavStavCekej()
    {
        float pocitadlo = 0;

        while (true)
        {
            // Unscaled time keeps the delay running while Time.timeScale is 0, for example in a
            // pause menu.
            pocitadlo += Time.unscaledDeltaTime;
            if (pocitadlo >= casProvedeni)
            {
                break;
            }
            yield return 0;
        }

        NastavStav();
    }
}
