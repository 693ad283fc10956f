/*
 * Keeps a Toggle in step with an int in PlayerPrefs under klic, 1 for on and 0 for off. Awake
 * stores defaultniHodnota once, marked by the key klic + "_defaultniNastaven". OnEnable and
 * NastavStav copy the stored value into the toggle, and Proved writes the toggle's state back.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUIToggleNastaveni : MonoBehaviour {

	[Tooltip("Pro ulozeni pouziju \"Klic + _defaultniNastaven\"\nKomponenta musi byt viditelna, kvuli defaultni hodnoty")]
	public bool defaultniHodnota;

	[Header("Komponenty")]
    public Toggle toggle;

    //Nastaveni
	[Header("Nastaveni")]
    public string klic = "PlayerPrefs klic";

    private bool muzuToggle;

//--------------------------------------------------------------------------

    public void Proved()
    {
        if(muzuToggle)
        {
            if (toggle.isOn)
            {
                PlayerPrefs.SetInt(klic, 1);
                print("GUI: Zapinam toggle: " + klic);
            }
            else
            {
                PlayerPrefs.SetInt(klic, 0);
                print("GUI: Vypinam toggle: " + klic);
            }
        }
    }
    
//--------------------------------------------------------------------------

	public void NastavStav(bool stav)
	{
		if(stav)
		{
			PlayerPrefs.SetInt(klic, 1);
		}
		else
		{
			PlayerPrefs.SetInt(klic, 0);
		}

		AktualizujStavTogglu();
	}

	public bool VratToggleNastaveni()
	{
		// Any stored value other than 1 counts as off, including the 0 read for a missing key.
		if(PlayerPrefs.GetInt(klic) == 1)
			return true;

		return false;
	}

	public void AktualizujStavTogglu()
	{
		// Blocks Proved while isOn is set here, so a change event from this assignment does not
		// write the value back.
		muzuToggle = false;

		if(PlayerPrefs.GetInt(klic) == 1)
		{
			toggle.isOn = true;
		}
		else
		{
			toggle.isOn = false;
		}

		muzuToggle = true;
	}

	void Awake()
	{
		if(PlayerPrefs.GetInt(klic + "_defaultniNastaven") != 1)
		{
			PlayerPrefs.SetInt(klic, defaultniHodnota ? 1 : 0);
			PlayerPrefs.SetInt(klic + "_defaultniNastaven", 1);

			print("GUIToggle: Prvni spusteni, nastavuji defaultni hodnotu");
		}
	}

    void OnEnable()
    {
        AktualizujStavTogglu();
    }
}
