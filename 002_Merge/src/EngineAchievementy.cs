/*
 * Watches conditions during a normal run, from the moment Engine.Play sets odstartovano.
 * AchKonecLevelu, called from Engine.NastavNejlepsiSkore outside madness, reports them and sends
 * them to the server. The trap count and the list of machines flown persist in PlayerPrefs between
 * runs.
 */
using UnityEngine;

public class EngineAchievementy : MonoBehaviour
{
	public Engine engine;

	float noMovePocitadlo;
	/// <summary>
	/// These latch to true and are not reset during the scene.
	/// </summary>
	bool noMoveSplnen = false;
	bool destSplnen = false;
	Vector2 predchoziPozice;
	AchievementyManager am;
	Transform engineTr;
	/// <summary>
	/// Filled in Start with the number of "Player"-tagged machines slower than the madness
	/// threshold.
	/// </summary>
	int celkovyPocetLitatek;
	[HideInInspector]
	public int pocetPasti;
	[HideInInspector]
	public bool odstartovano = false;

	public void AchKonecLevelu()
	{
		if (destSplnen)
		{
			am.AchievementSplnen("Reach the rain");
		}

		if (noMoveSplnen)
		{
			am.AchievementSplnen("No move");
		}

		PocetPastiAchievement();
		ZiskaneBodyAchievement();
		PocetLitatekAchievement();
		am.PosliAchievementyNaServer();
	}

	void Start()
	{
		am = FindObjectOfType<AchievementyManager>();
		engineTr = engine.transform;
		// The madness machine grants no achievements, so it is not counted among the planes.
		celkovyPocetLitatek = System.Array.FindAll(GameObject.FindGameObjectsWithTag("Player"), l => l.GetComponent<Litatko>().rychlostLetu < EngineMadness.detekceMadnessSpeed).Length;
		pocetPasti = PlayerPrefs.GetInt("pocetPasti");

		odstartovano = false;
	}

	void Update()
	{
		if (odstartovano)
		{
			DestKontrola();
			NoMoveKontrola();
		}
	}

	void DestKontrola()
	{
		if (ZmenaProstredi.dest)
		{
			destSplnen = true;
		}
	}

	/// <summary>
	/// Adds frame time while x and y stay exactly equal to the last frame's values. Five continuous
	/// seconds latch the achievement, and any movement resets the count.
	/// </summary>
	void NoMoveKontrola()
	{
		if (predchoziPozice == new Vector2(engineTr.position.x, engineTr.position.y))
		{
			noMovePocitadlo += Time.deltaTime;
			if (noMovePocitadlo >= 5)
			{
				noMoveSplnen = true;
			}
		}
		else
		{
			noMovePocitadlo = 0;
		}

		predchoziPozice = new Vector2(engineTr.position.x, engineTr.position.y);
	}

	/// <summary>
	/// Saves the current trap total, then awards the 1-trap and 5-trap thresholds.
	/// </summary>
	void PocetPastiAchievement()
	{
		PlayerPrefs.SetInt("pocetPasti", pocetPasti);

		if (pocetPasti >= 1)
		{
			am.AchievementSplnen("Get the trap");
		}

		if (pocetPasti >= 5)
		{
			am.AchievementSplnen("Collect 5 traps");
		}
	}

	/// <summary>
	/// The thresholds add up: a score of 350 grants 100, 200 and 300.
	/// </summary>
	void ZiskaneBodyAchievement()
	{
		if (engine.skore >= 100)
		{
			am.AchievementSplnen("100 points");
		}

		if (engine.skore >= 200)
		{
			am.AchievementSplnen("200 points");
		}

		if (engine.skore >= 300)
		{
			am.AchievementSplnen("300 points");
		}

		if (engine.skore >= 400)
		{
			am.AchievementSplnen("400 points");
		}

		if (engine.skore >= 500)
		{
			am.AchievementSplnen("500 points");
		}

		if (engine.skore >= 1000)
		{
			am.AchievementSplnen("1000 points");
		}

		if (engine.skore >= 500 && GameObject.FindWithTag("Player").name == "Litatko Quadroptera")
		{
			am.AchievementSplnen("Earn 500 with quadcopter");
		}

		if (engine.skore >= 1000 && GameObject.FindWithTag("Player").name == "Litatko Rogalo")
		{
			am.AchievementSplnen("Earn 1000 with hang-glider");
		}
	}

	/// <summary>
	/// Names are stored as "name;" pairs. The first run gives "Litatko A;", which splits into
	/// ["Litatko A", ""], so the count is 1. Contains is a substring test.
	/// </summary>
	void PocetLitatekAchievement()
	{
		string litatko = GameObject.FindWithTag("Player").name.ToString();

		string predchozi = PlayerPrefs.GetString("predchoziLitatka");

		if (!predchozi.Contains(litatko))
		{
			predchozi += litatko + ";";
			string[] litatka = predchozi.Split(';');
			int pocetPouzitychLitatek = litatka.Length - 1;

			if (pocetPouzitychLitatek >= 5)
			{
				am.AchievementSplnen("Play with 5 planes");
			}

			if (pocetPouzitychLitatek >= celkovyPocetLitatek)
			{
				am.AchievementSplnen("Play with all planes");
			}

			PlayerPrefs.SetString("predchoziLitatka", predchozi);
		}
	}
}
