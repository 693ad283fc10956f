using UnityEngine;

/// <summary>
/// Whether this aircraft may be flown. The unlock is stored encrypted as 1 under klicLitatka; an
/// empty key means the aircraft is free from the start.
/// </summary>
public class LitatkoKoupeni : MonoBehaviour
{
	[Header("Nastaveni")]
	[Tooltip("EncryptedPlayerPrefs klic ziskani\nPrazdny - ziskano od zacatku")]
	public string klicLitatka;

	[Header("Komponenty")]
	[Tooltip("Zobrazeno, dokud litatko neni ziskano - nepovinne")]
	public GameObject tlacitkoZiskani;

	[HideInInspector]
	public bool ziskano;

	void Awake()
	{
		NastavTlacitkoZiskani();
	}

	/// <summary>
	/// Reads the saved unlock again; called after a reward stores it.
	/// </summary>
	public void NastavTlacitkoZiskani()
	{
		ziskano = string.IsNullOrEmpty(klicLitatka) || EncryptedPlayerPrefs.GetInt(klicLitatka) == 1;

		if (tlacitkoZiskani != null)
		{
			tlacitkoZiskani.SetActive(!ziskano);
		}
	}
}
