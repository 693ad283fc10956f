/*
 * Shows a panel only the first time it starts, tracked by a PlayerPrefs key built from
 * "guiZobrazJednou" and the object's name; on later runs Start deactivates it. On a first showing
 * it can mark itself as seen, pause the game through Time.timeScale, switch helper objects via
 * PomocneObjekty, and start two coroutines. One hides the panel after casSchovani seconds of
 * unscaled time; the other hides it on a key reported by KonfigurujJoysticky, a touch or a left
 * click. Schovej waits for the end of the frame, restores the time scale, applies each helper's
 * hide setting and deactivates the object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GUIZobrazJednou : MonoBehaviour
{
    //Nastaveni
    [Header("Nastaveni")]
    public bool automatickyNastavByloZobrazeno = true;
    [Range(0, 30)]
    public float casSchovani = 3;

    //Debug
    [Header("Debug")]
    public bool debugZobraz;
    [Tooltip("Pri prvnim zobrazeni pazne - pouzivam pro tutorialy, odpauzuje kdyz neco stisknu")]
    public bool zapauzuj;

    //Automaticke schovani
    [Header("Automaticke schovani")]
    public bool automatickySchovej;

    //Pomocne objekty
    [Header("Pomocne objekty")]
    public PomocneObjekty[] pomocneObjekty;

    //Ostatni
    private string jmenoPlayerPrefs;
    private GameObject go;
    private KonfigurujJoysticky konfigJoy;

//--------------------------------------------------------------------------

    [System.Serializable]
    public class PomocneObjekty
    {
        public string popis;

        [Header("Zobrazeni chovani")]
        public Zobrazeni priZobrazeni;
        public Zobrazeni priSchovani;
        
        [Header("Objekty")]
        public bool hledejPodleTagu;
        public string hledanyTag = "Player";
        [Space(10)]
        public List<GameObject> objekty = new List<GameObject>();

        public enum Zobrazeni
        {
            Zobraz,
            Schovej,
        }

        public void PriZobrazeni()
        {
            // The tag lookup replaces the whole list on each showing, so hand-assigned objects are
            // dropped, and the later hide step acts on the objects found here.
            if (hledejPodleTagu)
                HledejPodleTagu();

            NastavZobrazeni(priZobrazeni);
        }

        public void PriSchovani()
        {
            NastavZobrazeni(priSchovani);
        }

        void NastavZobrazeni(Zobrazeni zobrazeni)
        {
            foreach (GameObject go in objekty)
            {
                if(zobrazeni == Zobrazeni.Zobraz)
                {
                    go.SetActive(true);
                }
                else if(zobrazeni == Zobrazeni.Schovej)
                {
                    go.SetActive(false);
                }
            }
        }

        void HledejPodleTagu()
        {
            objekty.Clear();
            objekty.AddRange(GameObject.FindGameObjectsWithTag(hledanyTag));
        }
    }

//--------------------------------------------------------------------------

    public void NastavByloZobrazeno()
    {
        PlayerPrefs.SetInt(jmenoPlayerPrefs, 1);
    }
    
//--------------------------------------------------------------------------

    private void Start()
    {
        debugZobraz = false;
        // Objects with the same name share this key, so showing one marks all of them as seen.
        jmenoPlayerPrefs = "guiZobrazJednou" + gameObject.name;

        if (PlayerPrefs.GetInt(jmenoPlayerPrefs) == 0 || debugZobraz)
        {
            go = gameObject;
            konfigJoy = FindObjectOfType<KonfigurujJoysticky>();

            // Without this, the key is set only when NastavByloZobrazeno is called, and the panel
            // shows again on the next start.
            if(automatickyNastavByloZobrazeno)
                NastavByloZobrazeno();

            // Both hide timers use unscaledDeltaTime, so they keep running while this pause holds.
            if (zapauzuj)
                Time.timeScale = 0;

            //pomocne objekty
            foreach (var po in pomocneObjekty)
            {
                po.PriZobrazeni();
            }

            if (automatickySchovej)
                StartCoroutine(AutomatickySchovej());

            StartCoroutine(MujUpdate());
        }
        else 
        {
            gameObject.SetActive(false);
        }
    }

    IEnumerator AutomatickySchovej()
    {
        var pocitadlo = 0f;

        while (true)
        {
            pocitadlo += Time.unscaledDeltaTime;

            if (pocitadlo >= casSchovani)
            {
                StartCoroutine(Schovej());
                break;
            }

            yield return 0;
        }
    }

    //update
    IEnumerator MujUpdate()
    {
        while (true)
        {
            // Needs a KonfigurujJoysticky in the scene, found in Start, or this line throws.
            if (konfigJoy.TestStiskuKlavesy() || Input.touchCount > 0 || Input.GetMouseButtonDown(0))
            {
                // The other coroutine keeps running until deactivation stops every coroutine on
                // this object, so both may start Schovej.
                StartCoroutine(Schovej());

                break;
            }

            yield return 0;
        }
    }

    IEnumerator Schovej()
    {
        yield return new WaitForEndOfFrame();

        if (zapauzuj)
            Time.timeScale = 1;

        foreach (var po in pomocneObjekty)
        {
            po.PriSchovani();
        }

        print("Schovavam: " + go.name); //debug
        // go is set in Start only on the showing path, which is also the only path that starts
        // this coroutine.
        go.SetActive(false);
    }
}
