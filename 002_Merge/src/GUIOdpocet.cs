/*
 * After Proved, counts cas down in unscaled time and writes it to a Text each frame, then hides
 * that Text's object once it reaches zero.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GUIOdpocet : MonoBehaviour {

	//Nastaveni
	[Header("Komponenty")]
    public Text text;
	[Header("Nastaveni")]
    public float cas = 3;
    [Range(0, 3)]
    public int pocetDesetinnychMist;

//--------------------------------------------------------------------------

    public void Proved(float casOverride = 0)
    {
        // cas is used up in place, so a later call without a positive override starts from
        // whatever is left.
        if(casOverride > 0)
            cas = casOverride;

        StartCoroutine("MujUpdate");
    }

//--------------------------------------------------------------------------

	IEnumerator MujUpdate()
	{
		while (true)
		{
            cas -= Time.unscaledDeltaTime;

            // Example: cas 2.346 with 1 decimal shows "2.3".
            text.text = ((float)System.Math.Round(cas, pocetDesetinnychMist)).ToString("F" + pocetDesetinnychMist);

            if(cas <= 0)
            {
                text.gameObject.SetActive(false);
                break;
            }
            
			yield return 0;
		}
	}
}
