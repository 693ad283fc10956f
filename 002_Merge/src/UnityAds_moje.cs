/*
 * Shows the Unity Ads video and rewarded-video placements and reports to ReklamaManager or
 * ReklamaRewardManager. When a placement is not ready, the request goes back to those managers.
 * The object persists across scenes. A reward is granted only from the show-result callback, and
 * only when the ad finishes.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAds_moje : MonoBehaviour
{
    [Header("Externi UnityAds")]
    [Tooltip("Kdyz nechci pouzit integrovane UnityAds")]
    public bool externiUnityAds;
    string videoPlacement = "video";
    string rewardedVideoPlacement = "rewardedVideo";
    public string externiAndroidID = "0000000";
    public string externiIosID = "0000000";

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
        if (externiUnityAds)
        {
            // Only the external setup initialises here, using the Android ID with test mode off.
            Advertisement.Initialize(externiAndroidID, false);
        }
    }

    /// <summary>
    /// Only reports whether the video placement is ready at this moment, and loads nothing itself.
    /// </summary>
    public void CacheReklamy()
    {
        ReklamaManager reklamaManager = FindObjectOfType<ReklamaManager>();
        if (Advertisement.IsReady(videoPlacement))
        {
            reklamaManager.NastavDostupnostReklamy(ReklamaManager.ReklamaTyp.UnityAds, ReklamaManager.ReklamaNastaveni.DostupnostReklamy.Dostupna);
        }
        else
        {
            reklamaManager.NastavDostupnostReklamy(ReklamaManager.ReklamaTyp.UnityAds, ReklamaManager.ReklamaNastaveni.DostupnostReklamy.Nedostupna);
        }
    }

    public void ZobrazReklamu() 
    {
        if (Advertisement.IsReady(videoPlacement))
        {
            // The show is reported before Advertisement.Show is called.
            FindObjectOfType<ReklamaManager>().ReklamaZobrazena(ReklamaManager.ReklamaTyp.UnityAds);
            Advertisement.Show(videoPlacement);
        }
        else
        {
            // With no video ready, the request falls back to ReklamaManager's own ZobrazReklamu.
            FindObjectOfType<ReklamaManager>().ZobrazReklamu();
        }
    }

    public void ZobrazRewardReklamu()
    {
        if (Advertisement.IsReady(rewardedVideoPlacement))
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show(rewardedVideoPlacement, options);
        }
        else
        {
            print("UnityAds Reward neni dostupna");
            FindObjectOfType<ReklamaRewardManager>().ZobrazRewardReklamu();
        }
    }

    /// <summary>
    /// Being static, the handler looks up the reward manager when the result arrives. Skipped and
    /// Failed only log.
    /// </summary>
    static void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                FindObjectOfType<ReklamaRewardManager>().ProvedReward();
                break;
            case ShowResult.Skipped:
                //nic nedam, protoze by nebyl pro info o neuspechu
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }



}
