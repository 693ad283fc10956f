/*
 * Copies the text of zdrojovyText into cilovyText, either once at the lifecycle point picked by
 * aktualizaceTextu or every frame in Update mode through a coroutine started in OnEnable. With
 * Vypnuto, the copy happens only when Proved is called directly.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GUIKopirujText : MonoBehaviour {

    //Nastaveni puvodni
	[Header("Nastaveni")]
    public AktualizaceTextu aktualizaceTextu;
    public enum AktualizaceTextu
    {
        Vypnuto,
        Awake,
        Start,
        OnEnable,
        Update,
    }

    //Komponenty
	[Header("Komponenty")]
    public Text zdrojovyText;
    public Text cilovyText;

//--------------------------------------------------------------------------

    void Awake()
    {
        if (aktualizaceTextu == AktualizaceTextu.Awake)
            Proved();
    }

    void Start()
    {
        if (aktualizaceTextu == AktualizaceTextu.Start)
            Proved();
    }

    void OnEnable()
    {
        if (aktualizaceTextu == AktualizaceTextu.OnEnable)
            Proved();
        // Started on each enable, as a deactivation stops it.
        else if (aktualizaceTextu == AktualizaceTextu.Update)
            StartCoroutine("MujUpdate");
    }

    IEnumerator MujUpdate()
    {
        while(true)
        {
            Proved();

            yield return 0;
        }
    }

    public void Proved()
    {
        // Both Text references must be assigned before the first copy, which can run as early as
        // Awake.
        cilovyText.text = zdrojovyText.text;
    }
}
