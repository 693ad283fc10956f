using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// One menu button per level: reads the saved state under jmenoLevelu (1 completed, 0 locked, -1
/// unlocked) and either loads the scene or asks for a rewarded ad.
/// </summary>
public class LevelSpousteni : MonoBehaviour
{			
	[Header ("Ikonky")]
	public Texture zamek;
	public Texture splnen;

	[Header ("Komponenty")]
	public Text cisloLevelu;
	public Text skoreText;
	[Tooltip ("Status pro ikonky")]
	public RawImage statusImage;
	
	[Header ("Info (pouze pro cteni)")]
	public string jmenoLevelu;
	[Tooltip ("Muze byt skore nebo cas")]
	public float skore;
	public bool levelSplnen;
	[Tooltip ("Byl odemcen rewardem")]
	public bool levelOdemcen;
	
	[HideInInspector]
	public LevelManager lm;

	public void Proved()
	{		
		// pokud je lvl splnenej nebo odemcenej, spustim ho
		if(levelSplnen || levelOdemcen)
		{
			// zapnu loading GUI, pokud tam neco je
			if(lm.guiLoading != null)
			{
				FindObjectOfType<PanelManager>().ZobrazPanel(lm.guiLoading);				
			}

			SceneManager.LoadScene(jmenoLevelu);
		}
		// jinak vyzvu o reklamu
		else
		{
			// kdyz je to TV, zobrazim jen dialog
			if(PlatformyManager._TV)
			{
				FindObjectOfType<DialogManager>().ZobrazDialog(lm.levelZamcenDialog);
			}
			// jinak spustim Reward reklamu
			else
			{						
				// The reward manager calls back later, so the button that asked is stored
				// statically for the unlock to reach the right level.
				LevelManager.jakyLevelSpoustimRewardemSkript = this;
				ReklamaRewardManager rr = FindObjectOfType<ReklamaRewardManager>();
				rr.rewardOdemykaLevel = true;
				rr.ZobrazRewardReklamu();
			}
		}
	}

	/// <summary>
	/// Saves -1 (unlocked) and redraws this button; -2 is passed only so the "previous completed"
	/// rule cannot fire.
	/// </summary>
	public void RewardOdemknutiLevelu()
	{				
		// uz mam odemcenej, takze nastavim player prefs
		EncryptedPlayerPrefs.SetInt(jmenoLevelu, -1);
		// zobrazim ok dialog
		NastavStavTlacitka(-2);
		FindObjectOfType<DialogManager>().ZobrazOkDialog(lm.rewardOdemknutiDialog);
	}

	/// <summary>
	/// Returns this level's effective state so the caller can pass it as predchoziStav to the next
	/// button; buttons must be refreshed in level order.
	/// </summary>
	public int NastavStavTlacitka(int predchoziStav)
	{						
		// nastavim text nazvu levelu
		if(cisloLevelu != null)
		{
			cisloLevelu.text = jmenoLevelu.Replace(lm.jmenaScenPrefix, string.Empty);
		}

		int stavLevelu = EncryptedPlayerPrefs.GetInt(jmenoLevelu);
		// kdyz je predchozi level splnen, je tento level v menu odemceny
		if(stavLevelu == 0 && predchoziStav == 1)
		{
			// Only the display state changes here; nothing is saved, so the level stays 0 in prefs
			// until it is completed or unlocked by reward.
			stavLevelu = - 1;
		}

		switch(stavLevelu)
		{
			// level je splnen
			case 1:
				// zapnu ikonku (kdyby tam nahodou nebyla od zacatku (ne)zamcenej, a pak splnen)
				statusImage.gameObject.SetActive(true);
				// pokud je splnen, zapnu ikonku
				statusImage.texture = splnen;
				// nastavim info
				levelSplnen = true;
				break;
			
			// level je zamceny
			case 0:
				// zapnu ikonku (kdyby tam nahodou nebyla od zacatku (ne)zamcenej, a pak splnen)
				statusImage.gameObject.SetActive(true);
				// pokud neni splnen, zapnu ikonku
				statusImage.texture = zamek;
				break;
			
			// level je odemcen
			case -1:
				// vypnu ikonku
				statusImage.gameObject.SetActive(false);
				statusImage.texture = null;
				// nastavim info
				levelOdemcen = true;
				break;				
		}

		// zobrazim skore levelu, pokud je vetsi nez 0
		skore = EncryptedPlayerPrefs.GetFloat(jmenoLevelu + lm.jmenaSkorePostfix);
		if(skoreText != null)
		{
			if(skore > 0)
			{
				// Truncates to one decimal rather than rounding, e.g. 12.37 shows 12.3.
				skoreText.text = ((int) (skore * 10) / 10f).ToString();
			}
			else
			{
				skoreText.text = string.Empty;
			}
		}
		return stavLevelu;
	}	
}
