using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Lets a key press the assigned button by calling its onClick.
/// </summary>
public class GUIOnClickTlacitko : MonoBehaviour {

	//Klavesy
	[Header("Volani klavesou")]
	public bool volejKlavesou;
	public KeyCode klavesaZavolani;
	[Tooltip("Tlacitko pro volani klavesou")]
	public Button tlacitko;

//--------------------------------------------------------------------------

	public void Proved(Button tlacitko)
	{
		// Invoke runs the listeners even if the button is not interactable.
		tlacitko.onClick.Invoke();
	}
	
//--------------------------------------------------------------------------

	void OnEnable()
	{
		// The loop starts on each enable, as it stops when the object is disabled.
		if(volejKlavesou)
			StartCoroutine(Tlacitko());
	}

	//update
	IEnumerator Tlacitko()
	{
		while (true)
		{
			//klavesa
			if (Input.GetKeyDown(klavesaZavolani))
			{
				Proved(tlacitko);
			}

			yield return 0;
		}
	}
}
