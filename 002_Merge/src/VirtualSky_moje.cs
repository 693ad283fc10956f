/*
 * Shows VirtualSky ads on VR by switching to a separate ad scene and back. ZobrazReklamu or
 * ZobrazRewardReklamu remembers the current scene and loads VRScena. When that scene loads,
 * OnLevelWasLoaded waits 2 seconds and shows the cached ad. The ad's end or error callback calls
 * NavratDoHry, which reloads the remembered scene after 1 second, where the camera near plane is
 * put back and a rewarded ad grants its reward. Caching waits for AdListenerManager, hooks its
 * events and asks CallAdManager for an ad. A caching run goes ahead only while muzuCachovat is
 * set, and it clears that flag. All waits use unscaled time.
 */
using UnityEngine;
using System.Collections;
using AirpushSDK;
using UnityEngine.SceneManagement;

public class VirtualSky_moje : MonoBehaviour
{
	[Header("Nastaveni")]
    [Tooltip("Pri startu hry, hned cachuju")]
    public bool cachujPriStartu = true;
    [Tooltip("Dalsi cache po opusteni reklamni sceny")]
    public bool cachujPriOpusteni = true;
    [Header("Komponenty sceny")]
    [Tooltip("Potrebuji specialni cistou scenu pro zobrazeni reklamy\nVe hre jsou problemy")]
    public string VRScena = "VRAds";
    [Tooltip("Nepovinny loading canvas, na zacatku schovany")]
    public string loadingCanvas = "Canvas VirtualSky";

    [HideInInspector]
    public string puvodniScena = string.Empty;

    AdListenerManager m_AdListener;

    float puvodniCameraNear;
    bool cacheStartVolan, muzuCachovat = true;
    bool rewardReklama = false;

    public void CacheReklamy()
    {
        StartCoroutine(CacheReklamyCekej());
    }

    public void ZobrazReklamu()
    {
        rewardReklama = false;
        ReklamaObecna();
    }

    public void ZobrazRewardReklamu()
    {
        rewardReklama = true;
        ReklamaObecna();
    }

    public void NavratDoHry()
    {
        // String-based StopCoroutine only stops coroutines started under the same name, so
        // ZalozniNavrat and NavratDoHryCekej must keep being started with strings.
        StopCoroutine("ZalozniNavrat");
        // An empty puvodniScena means no ad scene is active, so repeated end or error callbacks
        // reload nothing; one that comes during the wait restarts it, so the scene loads once.
        if (puvodniScena != string.Empty)
        {
            StopCoroutine("NavratDoHryCekej");
            StartCoroutine("NavratDoHryCekej");
        }
        else
        {
            print("VirtualSky: Nebyl jsem ve VR scene, bez navratu");
        }
    }

    void ReklamaObecna()
    {
        puvodniScena = SceneManager.GetActiveScene().name.ToString();
        // Time scale is global and survives scene loads, so the game comes back unpaused.
        Time.timeScale = 1;
        //bez toho se zpusoba na googlu VR i cekovat doskoncena reklama
        FindObjectOfType<HudbaManager>().ZastavHudbu();
        // As a fallback, NavratDoHry runs anyway after 40 seconds with no end or error callback.
        StartCoroutine("ZalozniNavrat");
        SceneManager.LoadScene(VRScena);
    }

    void OnLevelWasLoaded()
    {
        // On VR, the first scene load starts caching once, guarded by cacheStartVolan.
        if (VR_System.MamVR() && cachujPriStartu && !cacheStartVolan)
        {
            cacheStartVolan = true;
            CacheReklamy();
        }

        if (SceneManager.GetActiveScene().name == VRScena)
        {
            // The near plane read here is the value written back to the main camera after the
            // return.
            puvodniCameraNear = Camera.main.nearClipPlane;
            Camera.main.nearClipPlane = 0.3f;
            //cekam chvilku a zobrazim reklamu
            StartCoroutine("ZobrazReklamuCekej");
        }
        else if (SceneManager.GetActiveScene().name == puvodniScena)
        {
            // This branch runs only for the remembered scene. Loading any other scene leaves
            // puvodniScena and the camera unchanged.
            puvodniScena = string.Empty;
            Camera.main.nearClipPlane = puvodniCameraNear;

            if (rewardReklama)
            {
                StartCoroutine(ProvedRewardCekej());
            }
        }
    }

    /// <summary>
    /// Waits one second at a time until AdListenerManager exists. If muzuCachovat is clear, it
    /// stops after that second. A run that goes ahead clears the flag, so later calls also end
    /// after one second until NavratDoHryCekej sets it again.
    /// </summary>
    IEnumerator CacheReklamyCekej()
    {
        float pocitadlo;
        //castecne cekam na manager, aby se inicializoval Activity
        while (true)
        {
            pocitadlo = 0;
            while (true)
            {
                pocitadlo += Time.unscaledDeltaTime;
                if (pocitadlo >= 1)
                {
                    break;
                }
                yield return 0;
            }

            if (muzuCachovat)
            {
                m_AdListener = FindObjectOfType<AdListenerManager>();
                if (m_AdListener != null)
                {
                    break;
                }
            }
            else
            {
                break;
            }
            yield return 0;
        }

        if (muzuCachovat)
        {
            muzuCachovat = false;
            pocitadlo = 0;
            while (true)
            {
                pocitadlo += Time.unscaledDeltaTime;
                if (pocitadlo >= 2)
                {
                    break;
                }
                yield return 0;
            }

            // Removed first, so each caching run leaves one copy of each handler.
            m_AdListener.OnAdDestroyed -= AdDestroyed;
            m_AdListener.OnAdStarted -= AdStarted;
            m_AdListener.OnErrorOccurred -= AdError;
            m_AdListener.OnAdDestroyed += AdDestroyed;
            m_AdListener.OnAdStarted += AdStarted;
            m_AdListener.OnErrorOccurred += AdError;
            print("VirtualSky: Inicializovano");
            if (!Application.isEditor)
            {
                print("VirtualSky: Cachuji");
                // In the editor the handlers are hooked, but no ad is requested.
                FindObjectOfType<CallAdManager>().call_Vast3D();
            }
        }
    }

    IEnumerator ZobrazReklamuCekej()
    {
        float pocitadlo = 0;
        while (true)
        {
            pocitadlo += Time.unscaledDeltaTime;
            if (pocitadlo >= 2)
            {
                break;
            }
            yield return 0;
        }
        GameObject loadCanvas = GameObject.Find(loadingCanvas);
        if (loadCanvas != null)
        {
            loadCanvas.SetActive(false);
        }

        // In the editor no ad is shown, so the return starts at once.
        if (Application.isEditor)
        {
            NavratDoHry();
        }
        else
        {
            FindObjectOfType<CallAdManager>().call_ShowCachedAd();
        }
    }

    IEnumerator NavratDoHryCekej()
    {
        float pocitadlo = 0;
        while (true)
        {
            pocitadlo += Time.unscaledDeltaTime;
            if (pocitadlo >= 1)
            {
                break;
            }
            yield return 0;
        }
        // Allows caching again before the optional recache and the scene load.
        muzuCachovat = true;
        if (cachujPriOpusteni)
        {
            CacheReklamy();
        }
        SceneManager.LoadScene(puvodniScena);
    }

    IEnumerator ZalozniNavrat()
    {
        float pocitadlo = 0;
        while (true)
        {
            pocitadlo += Time.unscaledDeltaTime;
            if (pocitadlo >= 40)
            {
                NavratDoHry();
                break;
            }
            yield return 0;
        }
    }

    IEnumerator ProvedRewardCekej()
    {
        // The reward goes to ReklamaRewardManager once the returned scene has reached the end of a
        // frame.
        yield return new WaitForEndOfFrame();
        FindObjectOfType<ReklamaRewardManager>().ProvedReward();
    }

    /// <summary>
    /// Unsubscribes so the listener keeps no handlers of a destroyed object.
    /// </summary>
    void OnDestroy()
    {
        if (m_AdListener != null)
        {
            m_AdListener.OnAdDestroyed -= AdDestroyed;
            m_AdListener.OnAdStarted -= AdStarted;
            m_AdListener.OnErrorOccurred -= AdError;
        }
    }

    void AdStarted()
    {
        // Only plain ads are reported to ReklamaManager as shown. Rewarded ones are settled on the
        // return.
        if (!rewardReklama)
        {
            FindObjectOfType<ReklamaManager>().ReklamaZobrazena(ReklamaManager.ReklamaTyp.VirtualSky);
        }
        print("VirtualSky: AdStarted");
    }

    void AdDestroyed()
    {
        print("VirtualSky: AdDestroyed - Reklama dokoncena");
        NavratDoHry();
    }

    void AdError()
    {
        print("VirtualSky: AdError - Chyba");
        NavratDoHry();
    }

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }


}
