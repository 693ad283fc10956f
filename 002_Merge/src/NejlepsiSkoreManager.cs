/*
 * Keeps one stored best score per EncryptedPlayerPrefs key and shows it in game and after a run.
 * Start may rebuild the key first, so it has to run before any comparison. Both
 * PorovnejNejlepsiSkore overloads call PorovnaniSkore. That method shows the current score,
 * decides by NejlepsiSkoreTyp whether it beats the stored best, and saves through
 * NastavNejlepsiSkore, which can also raise a plain PlayerPrefs flag. pocetDesetinnychMist chooses
 * both int or float storage and the number of decimals shown.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class NejlepsiSkoreManager : MonoBehaviour
{
	[Header ("Nastaveni")]
	public NejlepsiSkoreTyp nejlepsiSkoreTyp;

	[Tooltip ("0 je int"), Range (0, 4)]
	public int pocetDesetinnychMist;
	
	[Space (10), Tooltip ("Jmeno player prefs klice bude generovano automaticky")]
	public bool automatickyPlayerPrefs;
		
	[Header ("Komponenta ingame")]
	public Text textNejlepsiSkoreInGame;

	[Header ("Komponenty po hre")]
	public Text textSoucasneSkore;
	public Text textNejlepsiSkore;

	[Space (10)]
	public string popis = string.Empty;
	
	[Header ("Player prefs klic")]
	public string encryptedPlayerPrefsSkore = "nejlepsiSkore";
	public bool nazevLevelu = true;
	public string postfix = "_skore";

	private string spoustecPoslani = "nejlepsiSkore_odesli";

	[Tooltip ("Pouziva Skore Manager, at vi jestli padl rekord a posle na server"), Header ("Spoustec poslani na server")]
	public bool pouzijSpoustec = true;

	[Header ("Texty ingame")]
	public string napisNejlepsiSkoreInGame = "YOUR BEST<br>";

	[Header ("Texty po hre")]
	public string napisSoucasneSkore = "YOUR SCORE<br>";
	public string napisNejlepsiSkore = "BEST<br>";
	public string napisPadloNejlepsiSkore = "NEW BEST SCORE<br>";

	// metoda, ktera vrati, zda padl novy rekord
	public bool PorovnejNejlepsiSkore(int skore)
	{
		return PorovnaniSkore(skore);
	}
	
	public bool PorovnejNejlepsiSkore(float skore)
	{
		return PorovnaniSkore(skore);
	}
	
	public float VratNejlepsiSkore()
	{
		// Reads with the same int or float choice that NastavNejlepsiSkore uses for writing, so
		// both depend on pocetDesetinnychMist.
		if(pocetDesetinnychMist == 0)
		{
			return EncryptedPlayerPrefs.GetInt(encryptedPlayerPrefsSkore);
		}
		else
		{
			return Zaokrouhli(EncryptedPlayerPrefs.GetFloat(encryptedPlayerPrefsSkore), pocetDesetinnychMist);
		}
	}

	// nastaveni na zacatku, sestaveni klice playerprefs
	void Start()
	{
		if(automatickyPlayerPrefs)
		{
			encryptedPlayerPrefsSkore = string.Empty;
			
			if(nazevLevelu)
			{
				// With scene "Level3", nazevLevelu true and postfix "_skore", the key becomes
				// "Level3_skore". With nazevLevelu false it is just "_skore".
				encryptedPlayerPrefsSkore = SceneManager.GetActiveScene().name;
			}

			encryptedPlayerPrefsSkore += postfix;
		}
			
		if(textNejlepsiSkoreInGame != null)
		{
			float vysledneSkore = VratNejlepsiSkore();

			if(vysledneSkore > 0)
			{
				// The "F" format gives a fixed number of decimals. With 2 places, 5 is shown as
				// "5.00". The literal "<br>" in the label is turned into a newline.
				textNejlepsiSkoreInGame.text = napisNejlepsiSkoreInGame.Replace("<br>", "\n") + vysledneSkore.ToString("F" + pocetDesetinnychMist);
			}
			else
			{
				textNejlepsiSkoreInGame.text = string.Empty;
			}
		}
	}

	// detail zapsani rekordu
	private bool PorovnaniSkore(float skore)
	{
		if(textSoucasneSkore != null)
		{
			// The score is rounded before display. With 2 places, 3.14159 is shown as 3.14.
			textSoucasneSkore.text = napisSoucasneSkore.Replace("<br>", "\n") + Zaokrouhli(skore, pocetDesetinnychMist).ToString("F" + pocetDesetinnychMist);
		}
			
		// nacteni nejlepsiho skore
		float nejlepsiSkore = VratNejlepsiSkore();
		bool padlRekord = false;
		
		// porovnani podle typu nejlepsiho skore
		switch(nejlepsiSkoreTyp)
		{
			case NejlepsiSkoreTyp.VetsiJeLepsi:

				if (skore > nejlepsiSkore)
				{
					padlRekord = true;
				}

				break;

			case NejlepsiSkoreTyp.MensiJeLepsi:

				if (skore < nejlepsiSkore)
				{
					padlRekord = true;
				}

				break;
		}

		// kdyz zadny predchozi skore neni, tak padne nove
		if(nejlepsiSkore == 0)
		{
			// nulu tam neukazuju, pouziju po padu rekordu
			if(textNejlepsiSkore != null)
			{
				textNejlepsiSkore.text = string.Empty;
			}

			// A stored best of 0 means there is no earlier record. The score is saved whatever the
			// type, but the method still returns false. This branch is also how MensiJeLepsi gets
			// its first value, because no positive score is less than the default 0.
			NastavNejlepsiSkore(skore);
			print("NSM: zadny predchozi rekord");
		}
		else
		{
			// kdyz padne rekord, text zmenim
			if (padlRekord)
			{
				if(textNejlepsiSkore != null)
				{
					textNejlepsiSkore.text = napisPadloNejlepsiSkore.Replace("<br>", "\n");
				}

				NastavNejlepsiSkore(skore);
				print("NSM: padl novy rekord");
				return true;
			}
			// kdyz nepadne, tak jen zobrazim predchozi (ale muze se lisit od prave realizovaneho skore)
			else
			{
				if(textNejlepsiSkore != null)
				{
					// Without a new record, the older best is shown, and it can differ from the
					// score just reached.
					textNejlepsiSkore.text = napisNejlepsiSkore.Replace("<br>", "\n") + nejlepsiSkore.ToString("F" + pocetDesetinnychMist);
				}
			}
		}

		return false;
	}

	// nastavi nove nejlepsi skore a spoustec poslani
	private void NastavNejlepsiSkore(float skore)
	{
		// nastavim spoustec poslani
		if(pouzijSpoustec)
		{			
			// The flag is stored under a plain PlayerPrefs key, not an encrypted one.
			PlayerPrefs.SetInt(spoustecPoslani, 1);
		}

		// nastavim nove nejlepsi skore
		if(pocetDesetinnychMist == 0)
		{
			// The cast drops the fraction, so 7.9 is stored as 7.
			EncryptedPlayerPrefs.SetInt(encryptedPlayerPrefsSkore, (int) skore);
		}
		else
		{
			EncryptedPlayerPrefs.SetFloat(encryptedPlayerPrefsSkore, skore);
		}
	}

	// zaokrouhli podle poctu mist
	private float Zaokrouhli(float hodnota, int pocetMist)
	{
		// The double overload of Math.Round is used, and the result is converted back to float.
		return (float) System.Math.Round(hodnota, pocetMist);
	}

	// enum pro typ nejlepsiho skore
	public enum NejlepsiSkoreTyp
	{		
		VetsiJeLepsi,
		MensiJeLepsi
	}
}
