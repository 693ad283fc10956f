/*
 * Runs one flight of an endless runner. It places track blocks ahead of the player and, on each
 * physics step, turns VR, accelerometer or joystick input into rigidbody velocity. The score is
 * the distance flown plus bonus points. Before a run, ZmenaLitatka slides the row of machines and
 * stores the offset in the "posunuto" preference. Play then reads soucasneLitatko, which
 * EngineMadness sets, and either asks for a reward ad, starts the run, or starts the delayed
 * madness run. KonecHry stops the run and hands scores to the best-score, leaderboard, analytics
 * and ad components.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class Engine : MonoBehaviour
{
	[HideInInspector]
	public int rozestupLitatek = 2;

	[Header("Debug")]
	public bool debugAutoStart;
	public bool debugNesmrtelnost;

	[Header("Komponenty")]
	public IngameUI ingameUI;
	public Transform blok;
	public GUIDrag GUIDragVyberLitatka;
	public GUIToggleNastaveni guiToggleKabina;
	public ChovaniKamery chovaniKamery;
	public TutorialManager tutorialManager;
	public EngineAchievementy engineAchievementy;
	public Animator kameraAnimator;
	public AudioSource audioSource;
	public HudbaSpoustec hudbaSpoustec;
	public NactiScenu restartSceny;
	public EngineMadness madnessManager;
	
	[Header("VR")]
	public VR_Nastaveni nastaveniVR;
	public VR_Ovladani ovladaniVR;

	[HideInInspector]
	public int skore;
	[HideInInspector]
	public int bonusoveBody;
	[HideInInspector]
	public bool startHry;
	[HideInInspector]
	public bool konecHry;
	[HideInInspector]
	public float animaceX;
	[HideInInspector]
	public float animaceY;
	[HideInInspector]
	public float rychlostLetu;
	/// <summary>
	/// Base speed saved by Play. Update restores rychlostLetu to it whenever neither madness nor
	/// the fast-flight trap is active.
	/// </summary>
	float rychlostLetuPredPasti;
	[HideInInspector]
	public Litatko[] litatka;

	float x;
	float y;
	/// <summary>
	/// Starts at 1 and is replaced in Play by the "Citlivost" preference. It scales steering and
	/// also the active machine's animation ramp speed.
	/// </summary>
	float citlivost = 1;
	float rychlostZataceni;

	/// <summary>
	/// Set by Garage before restartSceny.Proved. Start clears it and opens the Garage panel instead
	/// of hiding the pointers.
	/// </summary>
	public static bool garaz;
	public static bool speedMadnessAktivni;
	public static string klicZiskavanehoLitatka;
	/// <summary>
	/// Set by PlayAgain before the restart. EngineMadness then auto-starts the run, and Play clears
	/// the flag once it has used it.
	/// </summary>
	public static bool playAgain = false;
	/// <summary>
	/// Written by the EngineMadness trigger when a machine enters it. Play dereferences it without
	/// a check.
	/// </summary>
	public static Litatko soucasneLitatko;

	EnemyVytvor enemyVytvor;
	NejlepsiSkoreManager nejlepsiSkoreManager;
	OvladaniJoystick ovladaniJoystick;
	OvladaniAkcelerometr ovladaniAkcelerometr;
	OvladaniGyro ovladaniGyro;
	Transform posledniBlok;
	Transform tr;
	Rigidbody rb;
	EveryplayManager everyplayManager;
	ReklamaManager reklamaManager;
	ReklamaRewardManager reklamaRewardManager;
	Pasti pasti;
	UnityAnalytics_moje ua;
	IdNet_System idNet_System;
	Kongregate_System kongregate_System;
	Ukazatele[] ukazatele;
	/// <summary>
	/// False only during the 1.77 s madness countdown. Play, ZmenaLitatka and PlayNaZmeneLitatka
	/// all return early while it is false.
	/// </summary>
	bool muzuStart = true;
	bool gamepadPosunLevy;
	bool gamepadPosunPravy;

	void Awake()
	{
		ovladaniJoystick = GetComponent<OvladaniJoystick>();
		ovladaniAkcelerometr = GetComponent<OvladaniAkcelerometr>();
		ovladaniGyro = GetComponent<OvladaniGyro>();
	}

	void Start()
	{
		rb = GetComponent<Rigidbody>();
		tr = transform;

		// The first block is flagged prvniBlok. Every later block is created in Update.
		posledniBlok = Instantiate(blok);
		posledniBlok.GetComponent<Blok>().prvniBlok = true;

		enemyVytvor = GetComponentInChildren<EnemyVytvor>();
		nejlepsiSkoreManager = GetComponent<NejlepsiSkoreManager>();
		litatka = FindObjectsOfType<Litatko>();
        idNet_System = FindObjectOfType<IdNet_System>();
		kongregate_System = FindObjectOfType<Kongregate_System>();
		everyplayManager = FindObjectOfType<EveryplayManager>();
		pasti = GetComponent<Pasti>();
		reklamaManager = FindObjectOfType<ReklamaManager>();
		reklamaRewardManager = FindObjectOfType<ReklamaRewardManager>();
		ua = FindObjectOfType<UnityAnalytics_moje>();
		ukazatele = FindObjectsOfType<Ukazatele>();

		// Restores the saved selection instantly, without animation. With "posunuto" at 2, each
		// machine's target and shown x both drop by 2 × rozestupLitatek.
		foreach(Litatko i in litatka)
		{
			for(int p = 0; p < PlayerPrefs.GetInt("posunuto"); p++)
			{
				i.PosunLitatko(rozestupLitatek, false);
			}
		}

		if (VR_System.MamVR())
		{
			ingameUI.animatorTmaveKraje.enabled = false;
			ingameUI.gradientSpodeni.SetActive(false);

			// The cabin camera is forced only the first time VR is detected. The "vrNastavJednou"
			// key keeps later runs from overriding the player's own choice.
			if (PlayerPrefs.GetInt("vrNastavJednou") != 1)
			{
				guiToggleKabina.NastavStav(true);
				PlayerPrefs.SetInt("vrNastavJednou", 1);
			}
		}

		// Callback for a finished reward ad. Odmena unlocks the machine whose key Play stored in
		// klicZiskavanehoLitatka.
		FindObjectOfType<ReklamaRewardManager>().metodaReward = Odmena;
		
		if (garaz)
		{
			garaz = false;
			ingameUI.panelManager.ZobrazPanel("Garaz");
		}
		else
		{
			ZobrazUkazatele(false);
		}
	}

	void Update()
	{
		// When the player comes within 50 units of the last block, a new block is placed 40 units
		// past it. Example: last block at z 80, the player passes z 30, and the next block goes to
		// z 120.
		if(tr.position.z > posledniBlok.position.z - 50)
		{
			posledniBlok = Instantiate(blok, posledniBlok.position + new Vector3(0, 0, 40), Quaternion.Euler(-90, 0, 0));
		}

		// The order sets priority: madness adds 6 units/s every second, then the trap fixes the
		// speed at 60, else the base speed returns.
		if (speedMadnessAktivni)
		{
			rychlostLetu += Time.deltaTime * 6;
		}
		else if (pasti.rychlyLet)
		{
			rychlostLetu = 60;
		}
		else
		{
			rychlostLetu = rychlostLetuPredPasti;
		}
	}

	void FixedUpdate()
	{
		if (startHry)
		{
			if (VR_System.MamVR())
			{
				// In VR, the x input combines the head's x and z euler result with the joystick x.
				x = ovladaniVR.vysledekEuler.x + ovladaniVR.vysledekEuler.z + ovladaniJoystick.vysledekJoysticku.x;
				y = ovladaniVR.vysledekEuler.y + ovladaniJoystick.vysledekJoysticku.y;
			}
			else if (ovladaniAkcelerometr.aktivni)
			{
				x = ovladaniAkcelerometr.vysledek.x;
				y = ovladaniAkcelerometr.vysledek.z;
			}
			else
			{
				x = ovladaniJoystick.vysledekJoysticku.x;
				y = ovladaniJoystick.vysledekJoysticku.y;
			}

            // Raw input is kept before scaling because Litatko uses animaceX/Y for tilt animation
            // and engine pitch.
            animaceX = x;
            animaceY = y;

            x *= rychlostZataceni;
            y *= rychlostZataceni;
            x *= citlivost;
            y *= citlivost;

            // The input is added to the current velocity and the whole vector is scaled by 0.2, so
            // lateral speed decays. Holding x = 10 converges to (v + 10) × 0.2 = v, giving v =
            // 2.5. Forward speed is 0.2 × rychlostLetu, so 40 gives 8 units/s.
            rb.velocity = new Vector3(rb.velocity.x + x, rb.velocity.y + y, rychlostLetu) * 0.2f;

			// Trap inversions flip the sign of the velocity just computed, so the next step builds
			// on the flipped value.
			if (pasti.pretocJoystickHorizontalne)
			{
				rb.velocity = new Vector3(rb.velocity.x * -1, rb.velocity.y, rb.velocity.z);
			}

			if (pasti.pretocJoystickVertikalne)
			{
				rb.velocity = new Vector3(rb.velocity.x, rb.velocity.y * -1, rb.velocity.z);
			}

			// The distance is truncated to an int: z 153.7 with 20 bonus points gives 173.
			skore = (int)tr.position.z + bonusoveBody;
			ingameUI.textVzdalenost.text = skore.ToString();

			// Height is held within [-10, 10] after the velocity is set. Sideways position is not
			// limited here.
			tr.position = new Vector3(tr.position.x, Mathf.Clamp(tr.position.y, -10, 10), tr.position.z);
		}
	}

	/// <summary>
	/// Runs after a reward ad. It stores the unlock in encrypted prefs, refreshes every purchase
	/// button, and, if a DialogManager exists, shows a timed dialog in VR or an OK dialog
	/// otherwise.
	/// </summary>
	void Odmena()
	{
		EncryptedPlayerPrefs.SetInt(klicZiskavanehoLitatka, 1);

		LitatkoKoupeni[] lk = FindObjectsOfType<LitatkoKoupeni>();
		foreach (LitatkoKoupeni i in lk)
		{
			i.NastavTlacitkoZiskani();
		}

		DialogManager diagManager = FindObjectOfType<DialogManager>();
		if (diagManager != null)
		{
			if (VR_System.MamVR())
			{
				diagManager.ZobrazDialog("YOU HAVE A NEW MACHINE NOW!", 3);
			}
			else
			{
				diagManager.ZobrazOkDialog("YOU HAVE A NEW MACHINE NOW!");
			}
		}
	}

	public void ZobrazUkazatele(bool zobraz)
	{
		foreach (Ukazatele i in ukazatele)
		{
			i.gameObject.SetActive(zobraz);
		}
	}

	/// <summary>
	/// Copies the cabin toggle into the static camera flag. It then aims the camera at the machine,
	/// using kameraPozice's local position as the inside offset.
	/// </summary>
	void NastavPohledKamery(Litatko l)
	{
		if (guiToggleKabina.VratToggleNastaveni() == true)
		{
			ChovaniKamery.kameraKabina = true;
		}
		else
		{
			ChovaniKamery.kameraKabina = false;
		}

		chovaniKamery.litatkoObjekt = l.transform;
		chovaniKamery.offsetUvnitr = l.kameraPozice.localPosition;
	}

	/// <summary>
	/// Sets the flag so that, after restartSceny.Proved, EngineMadness starts the next run without
	/// the menu.
	/// </summary>
	public void PlayAgain()
	{
		playAgain = true;
		restartSceny.Proved();

		print("Poustim znova");
	}

	public void Garage()
	{
		garaz = true;
		restartSceny.Proved();

		print("Garaz");
	}

	/// <summary>
	/// Sensitivity is read before the muzuStart guard, so even a blocked call refreshes it. If no
	/// run is going, a finished run triggers a restart, a locked machine triggers an ad, and
	/// otherwise the run begins.
	/// </summary>
	public void Play()
	{
        idNet_System.SchovejGUI();

		citlivost = PlayerPrefs.GetFloat("Citlivost");

		if (!muzuStart)
		{
			return;
		}

		if (!startHry)
		{
			if (konecHry)
			{
				restartSceny.Proved();
				print("Restart hry");
			}
			else
			{
				LitatkoKoupeni lk = soucasneLitatko.GetComponent<LitatkoKoupeni>();
				// A locked machine saves its key for Odmena, shows the reward ad, and starts
				// nothing.
				if (!lk.ziskano)
				{
					klicZiskavanehoLitatka = lk.klicLitatka;
					reklamaRewardManager.ZobrazRewardReklamu();

					return;
				}

				// Disabling this trigger collider stops EngineMadness.OnTriggerEnter from changing
				// soucasneLitatko during the run.
				madnessManager.GetComponent<BoxCollider>().enabled = false;
				soucasneLitatko.tag = "Player";
				soucasneLitatko.aktivni = true;
				// The chosen machine is centred at x 0 while keeping its height and depth.
				soucasneLitatko.tr.position = new Vector3(0, soucasneLitatko.tr.position.y, soucasneLitatko.tr.position.z);
				soucasneLitatko.rychlostNabehuAnimace *= citlivost;
				rychlostLetu = soucasneLitatko.rychlostLetu;
				rychlostLetuPredPasti = rychlostLetu;
				rychlostZataceni = soucasneLitatko.rychlostZataceni;

				NastavPohledKamery(soucasneLitatko);

				// Every other machine loses the "Player" tag, so later FindWithTag("Player") calls
				// in KonecHry and the achievements find only the flown machine.
				foreach (Litatko i in litatka)
				{
					if (i != soucasneLitatko)
					{
						i.tag = "Untagged";
						i.aktivni = false;
						i.tr.parent = null;
					}
				}

				// On a play-again run, Litatko.Awake created no pointers, so there is nothing to
				// animate away.
				if (!playAgain)
				{
					foreach (Ukazatele i in ukazatele)
					{
						i.animator.SetTrigger("Schovej");
					}
				}
				
				// Madness spawns enemies every 1.6 s with no traps. startHry is set only after the
				// 1.77 s Invoke, while muzuStart blocks input.
				if (speedMadnessAktivni)
				{
					enemyVytvor.vytvareniEnemakuCas = 1.6f;
					enemyVytvor.pastSance = 0;

					hudbaSpoustec.Proved("Madness");
					muzuStart = false;
					Invoke("StartMadness", 1.77f);
				}
				else
				{
					startHry = true;
					hudbaSpoustec.Proved("Pisnicka");
					engineAchievementy.odstartovano = true;
				}

				konecHry = false;

				if (VR_System.MamVR())
				{
					nastaveniVR.NastavVRGui("Gameplay");
					ingameUI.animatorTmaveKraje.gameObject.SetActive(false);
					tutorialManager.SpustTutorial();
				}
				else
				{
					ingameUI.animatorTmaveKraje.SetTrigger("ZmizeniKraju");
					if (KonfigurujJoystickyNastaveni.MamOvladac() || KonfigurujJoystickyNastaveni.MamDesktop())
					{
						tutorialManager.SpustTutorial();
					}
					else
					{
						tutorialManager.SpustTutorial(0.8f);
					}
				}

				ingameUI.animatorGaraz.SetTrigger("Odjezd");

				enemyVytvor.VytvarejEnemy();
				GetComponent<ZmenaProstredi>().menProstredi = true;
				everyplayManager.Nahravej();

				// Cleared only after the branches above have read it.
				if (playAgain)
				{
					playAgain = false;
				}

				print("Nova hra");
			}
		}
	}

	void StartMadness()
	{
		madnessManager.madnessPartikly.Play();
		startHry = true;
		muzuStart = true;
	}

	/// <summary>
	/// Called from Litatko.UkonciHru on a crash. Velocity and flags are reset before the best score
	/// is checked and the end panel is shown.
	/// </summary>
	public void KonecHry()
	{
		GetComponent<ZmenaProstredi>().menProstredi = false;
		kameraAnimator.Play("ShakeKamera", 0, 0);
		audioSource.Play();

		rb.velocity = Vector3.zero;
		startHry = false;
		konecHry = true;

		NastavNejlepsiSkore();
		ingameUI.panelManager.ZobrazPanel("Konec hry");

		idNet_System.NastavSkore(skore, true, "Best score");
		idNet_System.PosliSkoreZobrazTabulku();
		kongregate_System.PosliNaServer("Best score", skore);

		enemyVytvor.VytvarejEnemyKonec();
		EnemyVytvorBocniho[] ev = FindObjectsOfType<EnemyVytvorBocniho>();
		foreach(EnemyVytvorBocniho i in ev)
		{
			i.VytvarejBocnihoKonec();
		}

		everyplayManager.MetadataPoslani(skore);
		everyplayManager.Stop();
		reklamaManager.ZobrazReklamu(0.7f);

		// In VR, every object whose name contains "Blok", "Auto" or "Kamion" is deactivated before
		// the menu GUI returns.
		if (VR_System.MamVR())
		{
			ChovaniKamery.kameraKabina = false;
			
			GameObject[] objekty = FindObjectsOfType<GameObject>();
			foreach(GameObject i in objekty)
			{
				if (i.name.Contains("Blok"))
				{
					i.SetActive(false);
				}
				if (i.name.Contains("Auto"))
				{
					i.SetActive(false);
				}
				if (i.name.Contains("Kamion"))
				{
					i.SetActive(false);
				}
			}
			
			nastaveniVR.NastavVRGui("Menu");
		}

		// The "Litatko " prefix is stripped from the flown machine's name, so "Litatko Rogalo" is
		// logged as "Rogalo".
		ua.Udalost("Konec hry",
		           "Litatko", GameObject.FindWithTag("Player").name.Replace("Litatko ", string.Empty),
		           "Skore", skore);

		print("Konec hry");
	}

	/// <summary>
	/// Madness runs use their own best-score manager and stop the particles. Normal runs also
	/// report level-end achievements. A new record starts every record animation.
	/// </summary>
	void NastavNejlepsiSkore()
	{
		NejlepsiSkoreManager nsm;

		if (speedMadnessAktivni)
		{
			nsm = madnessManager.madnessNejlepsiSkoreManager;

			madnessManager.madnessPartikly.Stop();
		}
		else
		{
			nsm = nejlepsiSkoreManager;

			engineAchievementy.AchKonecLevelu();
		}

		if (nsm.PorovnejNejlepsiSkore(skore))
		{
			foreach (GUIAnimaceTransform i in ingameUI.animacePadlRekord)
			{
				i.animuj = true;
			}
		}
	}

	/// <summary>
	/// Ignored during the countdown or a run. "posunuto" is kept within 0 to litatka.Length − 1:
	/// with 5 machines, a value of 4 cannot grow. A left swipe raises it and shifts every machine
	/// by −2 with animation; a right swipe does the reverse.
	/// </summary>
	public void ZmenaLitatka()
	{
		if (!muzuStart)
		{
			return;
		}

		if (startHry)
		{
			return;
		}

		if (GUIDragVyberLitatka.vyslednaStrana != GUIDrag.VyslednaStrana.Zadna ||
			gamepadPosunLevy || gamepadPosunPravy)
		{
			bool posunDopravaMuze = false;
			bool posunDolevaMuze = false;

			if (PlayerPrefs.GetInt("posunuto") < litatka.Length - 1)
			{
				posunDopravaMuze = true;
			}

			if (PlayerPrefs.GetInt("posunuto") > 0)
			{
				posunDolevaMuze = true;
			}
						
			//Posun doleva
			if (posunDopravaMuze)
			{
				if (GUIDragVyberLitatka.vyslednaStrana == GUIDrag.VyslednaStrana.Leva ||gamepadPosunLevy)
				{
					PlayerPrefs.SetInt("posunuto", PlayerPrefs.GetInt("posunuto") + 1);
					foreach (Litatko i in litatka)
					{
						i.PosunLitatko(rozestupLitatek, true);
					}
				}
			}

			//Posun doprava
			if (posunDolevaMuze)
			{
				if (GUIDragVyberLitatka.vyslednaStrana == GUIDrag.VyslednaStrana.Prava || gamepadPosunPravy)
				{
					PlayerPrefs.SetInt("posunuto", PlayerPrefs.GetInt("posunuto") - 1);
					foreach (Litatko i in litatka)
					{
						i.PosunLitatko(-rozestupLitatek, true);
					}
				}
			}

			// The swipe result is cleared so the same gesture is not applied on the next call.
			GUIDragVyberLitatka.ResetVysledku();
		}
	}

	/// <summary>
	/// A tap on the selector, as opposed to a swipe, starts the run.
	/// </summary>
	public void PlayNaZmeneLitatka()
	{
		if (!muzuStart)
		{
			return;
		}
		
		if (GUIDragVyberLitatka.vyslednaStrana == GUIDrag.VyslednaStrana.Tap)
		{
			GUIDragVyberLitatka.ResetVysledku();
			Play();
		}
	}

	/// <summary>
	/// The flag is true only for this one ZmenaLitatka call.
	/// </summary>
	public void GamepadPosunLevy()
	{
		gamepadPosunLevy = true;
		ZmenaLitatka();
		gamepadPosunLevy = false;
	}

	public void GamepadPosunPravy()
	{
		gamepadPosunPravy = true;
		ZmenaLitatka();
		gamepadPosunPravy = false;
	}
}
