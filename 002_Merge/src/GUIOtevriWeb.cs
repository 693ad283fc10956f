/*
 * Opens the address in webAndroid, stores 1 in PlayerPrefs under that address as the key, then
 * rechecks whether its object should hide. Awake runs the same check, which deactivates the object
 * when PlatformyManager._TV is set or VR_System.MamVR() is true. With schovejPoOtevreni, it also
 * deactivates the object once that stored flag is 1, which keeps it hidden on later runs.
 */
using UnityEngine;

public class GUIOtevriWeb : MonoBehaviour {

	[Header("Nastaveni")]
    [Tooltip("Po otevreni webu, uz bude navzdy schovan")]
    public bool schovejPoOtevreni;
    
    [Header("Platformy")]
    public string webAndroid = "https://play.google.com/store/apps/details?id=com.example.game";
    public string webIphone = "https://itunes.apple.com/us/app/example-game/id000000000?mt=8";
    public string webBrowser = "http://www.studio.example";
    public string webStandalone = "http://www.studio.example";
    
//--------------------------------------------------------------------------

    public void Proved()
    {
        Application.OpenURL(webAndroid);
        PlayerPrefs.SetInt(webAndroid, 1);

        print("SelfPromo: Oteviram " + webAndroid); //debug

        SchovejTlacitko();
    }
    
//--------------------------------------------------------------------------

    void Awake()
    {
        SchovejTlacitko();
    }

    void SchovejTlacitko()
    {
		if(PlatformyManager._TV)
		{
			gameObject.SetActive(false);
		}
        else if (VR_System.MamVR())
        {
            gameObject.SetActive(false);
        }
        else if (schovejPoOtevreni)
        {
            if (PlayerPrefs.GetInt(webAndroid) == 1)
            {
                gameObject.SetActive(false);
            }
        }
    }
}
