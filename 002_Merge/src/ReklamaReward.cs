/*
 * Grants a reward: stores a flag, refreshes the purchase buttons, then shows a confirmation
 * dialog.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class ReklamaReward : MonoBehaviour
{
	public void Odmena()
	{
		EncryptedPlayerPrefs.SetInt (Engine.klicZiskavanehoLitatka, 1);

		LitatkoKoupeni[] l = FindObjectsOfType<LitatkoKoupeni> ();
		foreach (LitatkoKoupeni item in l) 
			item.NastavTlacitkoZiskani ();

		DialogManager d = FindObjectOfType<DialogManager> ();
		// With no DialogManager in the scene, the reward still applies, only without a message.
		if (d != null)
			d.ZobrazOkDialog ("YOU HAVE A NEW MACHINE NOW!");
	}
}
