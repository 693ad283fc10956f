/*
 * Binds a Slider to a float stored in PlayerPrefs under klic, with an optional Text showing the
 * value times textNasobic followed by textPostfix. Awake stores defaultniHodnota once, marked by
 * the key klic + "_defaultniNastaven". OnEnable loads the stored value into the slider, and Proved
 * saves the current one.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUISliderNastaveni : MonoBehaviour {

    //Komponenty
	[Header("Komponenty")]
    public Slider slider;
    [Tooltip("Vyplnenim aktivuji - nepovinne")]
    public Text text;

    [Tooltip("Pro ulozeni pouziju \"Klic + _defaultniNastaven\"\nKomponenta musi byt viditelna, kvuli defaultni hodnoty")]
    public float defaultniHodnota = 1;

    //Aktuani nastaveni
	[Header("Nastaveni")]
    public string klic = "PlayerPrefs klic";

    [Header("Text")]
    public float textNasobic = 100;
    public string textPostfix = "%";

    private bool provadej;

//--------------------------------------------------------------------------

    public void Proved()
    {
        if (!provadej)
            return;

        if (text != null)
        {
            // Example: value 0.756 with textNasobic 100 shows "75%", because the int cast
            // truncates.
            text.text = ((int)(slider.value * textNasobic)) + textPostfix;
        }

        PlayerPrefs.SetFloat(klic, slider.value);

        print("GUISlider ukladam: " + klic + " | " + slider.value);
    }

//--------------------------------------------------------------------------

    void OnEnable()
    {
        // Cleared while OnEnable assigns slider.value, so a Proved call raised by that change
        // returns without saving.
        provadej = false;

        slider.value = PlayerPrefs.GetFloat(klic);

        if(text != null)
        {
            text.text = ((int)(slider.value * textNasobic)) + textPostfix;
        }

        provadej = true;
    }


    void Awake()
    {
        if(PlayerPrefs.GetInt(klic + "_defaultniNastaven") != 1)
        {
            PlayerPrefs.SetFloat(klic, defaultniHodnota);
            PlayerPrefs.SetInt(klic + "_defaultniNastaven", 1);

            print("GUISlider: Prvni spusteni, nastavuji defaultni hodnotu");
        }
    }
}
