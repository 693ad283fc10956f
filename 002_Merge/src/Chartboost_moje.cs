using UnityEngine;
using ChartboostSDK;

/// <summary>
/// Chartboost interstitial wrapper; like UnityAds_moje it reports availability to ReklamaManager,
/// passes a show it cannot serve to the next network and hands a finished rewarded video on.
/// </summary>
public class Chartboost_moje : MonoBehaviour
{
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
        Chartboost.didCompleteRewardedVideo += HandleRewardedVideo;
    }

    /// <summary>
    /// Chartboost reports a rewarded video watched to its end; the reward manager gives the reward.
    /// </summary>
    static void HandleRewardedVideo(CBLocation location, int reward)
    {
        FindObjectOfType<ReklamaRewardManager>().ProvedReward();
    }

    public void CacheReklamy()
    {
        ReklamaManager reklamaManager = FindObjectOfType<ReklamaManager>();
        // Does nothing when an interstitial is already cached, so the check right after it
        // reports that one.
        Chartboost.cacheInterstitial(CBLocation.Default);
        if (Chartboost.hasInterstitial(CBLocation.Default))
        {
            reklamaManager.NastavDostupnostReklamy(ReklamaManager.ReklamaTyp.Chartboost, ReklamaManager.ReklamaNastaveni.DostupnostReklamy.Dostupna);
        }
        else
        {
            reklamaManager.NastavDostupnostReklamy(ReklamaManager.ReklamaTyp.Chartboost, ReklamaManager.ReklamaNastaveni.DostupnostReklamy.Nedostupna);
        }
    }

    public void ZobrazReklamu()
    {
        if (Chartboost.hasInterstitial(CBLocation.Default))
        {
            // Reported before the show, as UnityAds_moje does.
            FindObjectOfType<ReklamaManager>().ReklamaZobrazena(ReklamaManager.ReklamaTyp.Chartboost);
            Chartboost.showInterstitial(CBLocation.Default);
        }
        else
        {
            // Asks the manager to try another network instead of showing nothing.
            FindObjectOfType<ReklamaManager>().ZobrazReklamu();
        }
    }
}
