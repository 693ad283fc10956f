using UnityEngine;

/// <summary>
/// Uses ReklamaManager on the same object to avoid starting a reward while an interstitial is
/// visible.
/// </summary>
[RequireComponent(typeof(ReklamaManager))]
public class ReklamaRewardManager : MonoBehaviour
{
    [Header("Reward nastaveni")]

    public RewardReklama[] rewardReklama;   //Reklama
    public RewardReklama[] rewardReklamaVR; //Reklama pro VR
    /// <summary>
    /// Chosen on every scene load from either the VR or the normal array.
    /// </summary>
    RewardReklama[] rewardReklamaPouzita;

    ReklamaManager reklamaManager;



    [Space(10)]
    public bool rewardOdemykaLevel;

    /// <summary>
    /// Set by ProvedReward. Allows one more pass over the list after reaching its end.
    /// </summary>
    bool rewardZobrazen = false;         //Doslo k nejakemu reward



    /// <summary>
    /// Metoda, ktera se provede pri odmeneni uzivatele za reward
    /// </summary>
    public MetodaReward metodaReward;

    public string dialogNedostupnost = "REWARD IS NOT AVAILABLE NOW, TRY IT LATER";




    [Range(0, 100)]
    [Header("Debug")]
    [Tooltip("Nastavuje dostupnost Reward")]
    public float dostupnost = 50;


    /// <summary>
    /// Index into rewardReklamaPouzita, pre-incremented, with -1 meaning "start from the first".
    /// OnLevelWasLoaded resets it.
    /// </summary>
    int jakaRewardReklama = -1;       //jaky typ reklamy nastaven





    /// <summary>
    /// Shows reward reklama using zadanou reklamu
    /// </summary>
    public void ZobrazRewardReklamu()
    {
        // While an interstitial is visible, the call returns without advancing the index.
        if (reklamaManager.JeReklamaZobrazena())
        {
            return;
        }

        // Each call tries the next network. Networks without a show call here only log, and the
        // next call moves past them.
        jakaRewardReklama++;

        if (jakaRewardReklama < rewardReklamaPouzita.Length)
        {
            switch (rewardReklamaPouzita[jakaRewardReklama])
            {
                case RewardReklama.AdColony:
                    print("ReklamaRewardManager: AdColony");
                    break;

                case RewardReklama.Applovin:
                    print("ReklamaRewardManager: AppLovin");
                    break;


                case RewardReklama.Chartboost:
                    print("ReklamaRewardManager: Chartboost");

                    ChartboostSDK.Chartboost.showRewardedVideo(ChartboostSDK.CBLocation.MainMenu);

                    break;

                case RewardReklama.UnityAds:
                    print("ReklamaRewardManager: UnityAds");

                    FindObjectOfType<UnityAds_moje>().ZobrazRewardReklamu();

                    break;

                case RewardReklama.Vungle:
                    print("ReklamaRewardManager: Vungle");
                    break;

                case RewardReklama.Immersv:
                    print("ReklamaRewardManager: Immersv");
                    break;

                case RewardReklama.VirtualSky:
                    print("ReklamaRewardManager: VirtualSky");

                    FindObjectOfType<VirtualSky_moje>().ZobrazRewardReklamu();
                    break;

                default:
                    break;
            }
        }
        else //Kdyz je konec listu
        {
            // Wraps the list. Without a reward since the last wrap, the player gets the
            // dialogNedostupnost message instead.
            jakaRewardReklama = -1;

            //Pokud je jiste, ze jeden reward byl zobrazen, znova projdi cely list
            if (rewardZobrazen == true)
            {
                rewardZobrazen = false;
                ZobrazRewardReklamu();

                print("ReklamaRewardManager: Nejaky reward byl zobrazen, zkousim znova");
            }
            else
            {
                RewardNeniDostupny();
            }


        }
    }

    /// <summary>
    /// Zobrazuje debugovskou reklamu pro odmeneni. Pro zobrazeni reward reklamy pouzij ZobrazRewardReklamu()
    /// </summary>
    /// <returns>Vrati true, pokud je debugovaci metoda povolena</returns>
    private bool DebugReklamaReward()
    {
        // Returns false in VR, so no simulated reward is given there.
        if (VR_System.MamVR() == true)
        {
            return false;
        }
        
        // Same roll as the interstitials. The dostupnost percent decides between a reward and the
        // unavailable dialog.
        if (Random.value * 100 < dostupnost)
        {
            ProvedReward();
        }
        else
        {
            RewardNeniDostupny();
        }

        return true;
    }






    public void PredRewardem()
    {
        FindObjectOfType<HudbaManager>().ZastavHudbu();
    }



    /// <summary>
    /// Metoda, ktera se spusti v pripade, ze uzivatel dostal reward
    /// Metoda se nastavuje primo v prostredi scene
    /// </summary>
    public void ProvedReward()
    {
        // Set before the reward runs, so ZobrazRewardReklamu may later take one more pass through
        // the list.
        rewardZobrazen = true;


        // The level unlock takes priority over metodaReward. The presence of a LevelManager
        // decides between unlocking from the menu or inside a level.
        if (rewardOdemykaLevel)
        {
            if (FindObjectOfType<LevelManager>() == null)
            {
                print("ReklamaRewardManager: Odemykam v levelu");
                FindObjectOfType<LevelSpousteniIngame>().RewardOdemknutiLevelu();
            }
            else
            {
                print("ReklamaRewardManager: Odemykam v menu");
                LevelManager.jakyLevelSpoustimRewardemSkript.RewardOdemknutiLevelu();
            }

        }
        else if (metodaReward != null)  //metoda byla nastavena
        {
            metodaReward();
            print("ReklamaRewardManager: Nastaveny reward");
        }
        else
        {
            Debug.Log("<color=red>ReklamaRewardManager: Metoda pro reward nebyla nastavena!\nPrirad metodu do metodaReward, bez ()</color>");
        }
    }

    public void PoRewardu()
    {
        FindObjectOfType<HudbaManager>().SpustHudbuNovou();
    }




    public void RewardNeniDostupny()
    {
        FindObjectOfType<DialogManager>().ZobrazDialog(dialogNedostupnost);

        print("ReklamaRewardManager: Zadna reward reklama neni dostupna");
    }


    /// <summary>
    /// Metoda reward reklamy
    /// </summary>
    public delegate void MetodaReward();




    /// <summary>
    /// Metoda, kterou uzivatel postupuje k zobrazeni konretni reward reklamy
    /// </summary>
    public enum RewardReklama
    {
        AdColony,
        Applovin,
        Chartboost,
        UnityAds,
        Vungle,
        Immersv,

        VirtualSky,

    }


    void Awake()
    {
        // Kept across scenes, together with ReklamaManager on the same object.
        DontDestroyOnLoad(gameObject);

        reklamaManager = GetComponent<ReklamaManager>();
    }

    // The first scene gets no level load, so its networks are chosen at the start.
    void Start()
    {
        OnLevelWasLoaded();
    }

    private void OnLevelWasLoaded()
    {
        if (VR_System.MamVR() == true)
        {
            // Like the interstitial manager, VR is meant to use a single network.
            rewardReklamaPouzita = rewardReklamaVR;

            if (rewardReklamaPouzita.Length > 1)
            {
                Debug.Log("<color=red>ReklamaRewardManager: Pro VR se muze pouzit pouze jedna reklama, dalsi se nikdy nezavolaji</color>");
            }
        }
        else
        {
            rewardReklamaPouzita = rewardReklama;
        }


        jakaRewardReklama = -1;
    }
}
