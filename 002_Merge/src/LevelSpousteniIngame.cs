using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

/// <summary>
/// In-level flow: marks the level completed, unlocks the next one and handles restart, next level
/// and return to menu.
/// </summary>
public class LevelSpousteniIngame : MonoBehaviour
{
	[Header ("Nastaveni")]
	public string jmenaScenPrefix = "Level";

	public string menuScena = "Menu";
	/// <summary>
	/// Prefs keys use a level number, not the build index, so the offset removes non-level scenes
	/// placed before the levels; e.g. build index 3 with offset -2 gives "Level1" and next
	/// "Level2".
	/// </summary>
	[Range (-4, 0), Tooltip ("Offset index dalsiho levelu (dalsi level je index soucasneho + offset)")]
	public int offsetLevelIndex;

	[Header ("Loading GUI")]
	[Tooltip ("Nepovinny")]
	public GameObject guiLoading;
	
	private string nazevSoucasnehoLevelu;
	private string nazevDalsihoLevelu;

	private ReklamaManager reklamaManager;
	private ReklamaRewardManager reklamaRewardManager;
	
	[Header ("Dialogy")]
	[Multiline (2)]
	public string rewardOdemknutiDialog =
		"NEXT LEVEL IS\n" +
		"UNLOCKED NOW";	
	[Multiline (2)]
	public string levelZamcenDialog =
		"NEXT LEVEL IS\n" +
		"LOCKED ELSE";

	public void LevelSplnen()
	{	
		// nastavim PlayerPrefs	
		EncryptedPlayerPrefs.SetInt(nazevSoucasnehoLevelu, 1);
		print("LevelIngame: Level splnen (" + nazevSoucasnehoLevelu + ")");

		// odemknu dalsi level, pokud nejde o posledni level
		int buildIndex = SceneManager.GetActiveScene().buildIndex;
		int sceneCount = SceneManager.sceneCountInBuildSettings;

		// je to posledni level
		if(buildIndex == sceneCount - 1)
		{
			return;
		}

		// Only a locked next level is set to -1; a completed one (1) must not be downgraded.
		if(EncryptedPlayerPrefs.GetInt(nazevDalsihoLevelu) == 0)
		{
			EncryptedPlayerPrefs.SetInt(nazevDalsihoLevelu, -1);

			print("LevelIngame: Odemykam dalsi level (" + nazevDalsihoLevelu + ")");
		}
	}

	public void RestartLevelu()
	{
		// restartuju pokud neni reklama zobrazena
		if(!reklamaManager.JeReklamaZobrazena())
		{
			LoadingGUI();
			SceneManager.LoadScene(SceneManager.GetActiveScene().name);
		}
	}

	public void DalsiLevel()
	{
		// spoustim pokud neni reklama
		if(!reklamaManager.JeReklamaZobrazena())
		{
			// kdyz je posledni, vracim se do menu
			if(SceneManager.GetActiveScene().buildIndex == SceneManager.sceneCountInBuildSettings - 1)
			{
				DoMenu();
			}
			else
			{
				print("LevelIngame: Dalsi level bude: " + nazevDalsihoLevelu);
				
				// je dalsi level zamceny, odemknu (false nebo 0)
				if(EncryptedPlayerPrefs.GetInt(nazevDalsihoLevelu) == 0)
				{
					// kdyz jsem na TV, jen vypisu info
					if(PlatformyManager._TV)
					{						
						FindObjectOfType<DialogManager>().ZobrazDialog(levelZamcenDialog);
					}
					else
					{
						print("LevelIngame: Odemykam level ...");					
						// The reward unlocks through RewardOdemknutiLevelu, which stores -1 and then
						// loads the next level from the dialog.
						reklamaRewardManager.rewardOdemykaLevel = true;
						reklamaRewardManager.ZobrazRewardReklamu();
					}
				}
				// jinak otevru dalsi level
				else
				{
					print("LevelIngame: Level odemknut, spoustim ...");					
					LoadingGUI();
					SceneManager.LoadScene(nazevDalsihoLevelu);
				}
			}		
		}
	}
	
	public void DoMenu()
	{
		// spoustim pokud neni reklama
		if(!reklamaManager.JeReklamaZobrazena())
		{
			print("LevelIngame: Posledni level, vracim se do menu");
			LoadingGUI();
			SceneManager.LoadScene(menuScena);
			
			// vypnu eventsystem, aby se v dalsim levelu nemohly menit prefs
			FindObjectOfType<EventSystem>().enabled = false;
			FindObjectOfType<StandaloneInputModule>().enabled = false;
			FindObjectOfType<EveryplayManager>().Stop();
		}
	}

	// Use this for initialization
	void Start ()
	{
		reklamaManager = FindObjectOfType<ReklamaManager>();
		reklamaRewardManager = FindObjectOfType<ReklamaRewardManager>();

		// Both names are built once here, so the level methods depend on Start having run.
		nazevSoucasnehoLevelu = jmenaScenPrefix + (SceneManager.GetActiveScene().buildIndex + offsetLevelIndex).ToString();
		nazevDalsihoLevelu = jmenaScenPrefix + (SceneManager.GetActiveScene().buildIndex + offsetLevelIndex + 1).ToString();
	}

	public void RewardOdemknutiLevelu()
	{	
		EncryptedPlayerPrefs.SetInt(nazevDalsihoLevelu, -1);
		DialogManager.Metoda metodaSpusteni = SpustDalsiLevel;
		FindObjectOfType<DialogManager>().ZobrazOkDialog(rewardOdemknutiDialog, metodaSpusteni);
	}

	private void LoadingGUI()
	{
		if(guiLoading != null)
		{
			FindObjectOfType<PanelManager>().ZobrazPanel(guiLoading);
		}
	}

	private void SpustDalsiLevel()
	{
		print("LevelIngame: Automaticky spoustim odemknuty level");
		LoadingGUI();
		
		// The open dialog is hidden before loading, since the loading panel would otherwise show
		// under it.
		DialogOkno dialog = FindObjectOfType<DialogOkno>();
		if(dialog != null)
		{
			dialog.gameObject.SetActive(false);
		}

		SceneManager.LoadScene(nazevDalsihoLevelu);		
	}
}
