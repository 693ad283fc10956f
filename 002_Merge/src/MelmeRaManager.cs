/*
 * Keeps a tracking flag, Nalezeno, and turns each assignment of it into scene changes: it toggles
 * object arrays, notifies VR_OvladaniPozicovani and calls subscriber delegates. IsTracking feeds
 * tracking state into the Nalezeno setter. The optional TestujZtraceniPanel coroutine polls the
 * same flag and swaps PanelManager panels. Awake publishes the static instance and caches the
 * Transform. Start then runs Init, replays the saved view switch and sets the flash torch from
 * MelmeRaNastaveni's static flags.
 */
using System.Collections;
using System.Collections.Generic;
using MelmeRa;
using UnityEngine;
using UnityEngine.SceneManagement;
using Vuforia;

public class MelmeRaManager : MonoBehaviour
{
	[Space]
	public DebugCubeManager debug;

	public static MelmeRaManager instance;

	// HLAVNI OBJEKTY
	[Header("Nastaveni")]
	public Deaktivuj deaktivuj;
	public MultiTargetNastaveni multiTarget;

	// VIDITELNOST
	[Header("Nalezeni / Ztraceni")]
	public ZtraceniNalezeni nalezeni;
	public ZtraceniNalezeni ztraceni;

	/// <summary>
	/// Backing field of Nalezeno; assign through the property so the show, hide and callback side
	/// effects run.
	/// </summary>
	private bool nalezeno;

	public delegate void MetodaNalezeni();
	public MetodaNalezeni metodaNalezeni;
	public delegate void MetodaNalezeniJednou();
	/// <summary>
	/// Runs at most once per device: the Nalezeno setter checks a PlayerPrefs key, then clears this
	/// delegate whether or not it ran.
	/// </summary>
	public MetodaNalezeniJednou metodaNalezeniJednou;
	public delegate void MetodaZtraceni();
	public MetodaZtraceni metodaZtraceni;

	// KOMPONENTY
	private Transform tr;


	// PANEL
	private bool ztracenoPanel;
	private Coroutine testujZtraceniPanel;

	/// <summary>
	/// Works only under the MelmeRa VR mode. The coroutine reference must be kept for
	/// ZtraceniPanelStop.
	/// </summary>
	public void ZtraceniPanelStart()
	{
		if (VR_System.MamVR(VR_System.VR.MelmeRa))
			testujZtraceniPanel = StartCoroutine(TestujZtraceniPanel());
	}

	public void ZtraceniPanelStop()
	{
		if (VR_System.MamVR(VR_System.VR.MelmeRa))
		{
			StopCoroutine(testujZtraceniPanel);

			var scPanelManager = FindObjectOfType<PanelManager>();
			// Restores the nalezeni panel only if the ztraceni panel is still current, so a panel
			// shown meanwhile by other code is kept.
			if (scPanelManager.VratSoucasnyPanel().panel.name == ztraceni.panel)
				scPanelManager.ZobrazPanel(nalezeni.panel);
		}
	}

	/// <summary>
	/// ztracenoPanel remembers that the ztraceni panel is up, so each branch fires once per change
	/// instead of calling ZobrazPanel every frame. Example: Nalezeno turns false, the first branch
	/// shows ztraceni.panel and sets the flag, and later frames stay idle until Nalezeno is true
	/// again.
	/// </summary>
	IEnumerator TestujZtraceniPanel()
	{
		while (true)
		{
			if (Nalezeno == false && ztracenoPanel == false)
			{
				var scPanelManager = FindObjectOfType<PanelManager>();
				scPanelManager.ZobrazPanel(ztraceni.panel);
				ztracenoPanel = true;

				print("MCM: Zobrazuji ztraceno panel [ " + ztraceni.panel + " ]");
			}
			else if (Nalezeno == true && ztracenoPanel == true)
			{
				var sPanelManager = FindObjectOfType<PanelManager>();
				sPanelManager.ZobrazPanel(nalezeni.panel);
				ztracenoPanel = false;

				print("MCM: Zobrazuji predchozi panel [ " + nalezeni.panel + " ]");
			}

			yield return null;
		}
	}

	// Musi se this.transform rozdelit nez dojde k volani funkce, kvuli mozne chybe NULL reference
	public Transform VratTransform
	{
		get
		{
			// Returns the Transform cached in Awake; it is null if read before this component's
			// Awake has run.
			return tr;
		}
	}


	void Awake()
	{
		instance = this;
		tr = transform;
	}

	void Start()
	{
		Init();

		// Zmena pohledu pro ulozeni baterky

		if (MelmeRaNastaveni.zmenaPohledu)
		{
			// One switch reaches the view saved in MelmeRaNastaveni.
			MelmeRaSDK.instance.SwitchView();
		}

		// Both branches start Svetlo, so the torch always follows the static baterka flag that
		// MelmeRaNastaveni.ProvedSvetlo toggles.
		if (MelmeRaNastaveni.baterka)
			StartCoroutine(Svetlo(true));
		else
			StartCoroutine(Svetlo(false));
	}

	/// <summary>
	/// A true value reassigns Nalezeno on every call, rerunning the whole setter branch and
	/// metodaNalezeni each time. A false value is applied only when Nalezeno is currently true, so
	/// the other branch runs once per transition.
	/// </summary>
	public void IsTracking(bool isTracking)
	{
		if (isTracking == true)
			Nalezeno = true;
		else if (Nalezeno == true)
			Nalezeno = false;
	}

	IEnumerator Svetlo(bool stav)
	{
		// Waits until Vuforia's CameraDevice singleton exists, since SetFlashTorchMode is called
		// on that instance.
		yield return new WaitWhile(() => CameraDevice.Instance == null);
		CameraDevice.Instance.SetFlashTorchMode(stav);
	}

	/// <summary>
	/// Keypad5 flips Nalezeno. Keypad 8, 2, 4 and 6 rotate and/or move the multi-target depending
	/// on the two numpad flags, so with both flags on the same key does both.
	/// </summary>
	void DebugVstup()
	{
		//----------------------UPR. DEBUG

		// Prepinac Nalezeni
		if (Input.GetKeyDown(KeyCode.Keypad5))
			Nalezeno = !Nalezeno;

		// Rotace
		if (debug.multiTarget.rotace.numpad)
		{
			// Speed is nasobic degrees per second: with nasobic 100 at 60 fps, each frame turns
			// about 1.67 degrees. Keys 8 and 2 turn about Y, 4 and 6 about X.
			if (Input.GetKey(KeyCode.Keypad8))
				multiTarget.multiTarget.Rotate(0, Time.deltaTime * debug.multiTarget.rotace.nasobic, 0);

			if (Input.GetKey(KeyCode.Keypad2))
				multiTarget.multiTarget.Rotate(0, -Time.deltaTime * debug.multiTarget.rotace.nasobic, 0);

			if (Input.GetKey(KeyCode.Keypad4))
				multiTarget.multiTarget.Rotate(Time.deltaTime * debug.multiTarget.rotace.nasobic, 0, 0);

			if (Input.GetKey(KeyCode.Keypad6))
				multiTarget.multiTarget.Rotate(-Time.deltaTime * debug.multiTarget.rotace.nasobic, 0, 0);
		}

		// Mouse rotation uses the raw axis deltas without Time.deltaTime or nasobic.
		if (debug.multiTarget.rotace.mys)
			multiTarget.multiTarget.Rotate(-Input.GetAxis("Mouse X"), Input.GetAxis("Mouse Y"), 0);

		// Translace
		if (debug.multiTarget.pozice.numpad)
		{
			// Translate moves along the target's local axes, nasobic units per second: keys 8 and
			// 2 along Y, 4 and 6 along X.
			if (Input.GetKey(KeyCode.Keypad8))
				multiTarget.multiTarget.Translate(0, Time.deltaTime * debug.multiTarget.pozice.nasobic, 0);

			if (Input.GetKey(KeyCode.Keypad2))
				multiTarget.multiTarget.Translate(0, -Time.deltaTime * debug.multiTarget.pozice.nasobic, 0);

			if (Input.GetKey(KeyCode.Keypad4))
				multiTarget.multiTarget.Translate(-Time.deltaTime * debug.multiTarget.pozice.nasobic, 0, 0);

			if (Input.GetKey(KeyCode.Keypad6))
				multiTarget.multiTarget.Translate(Time.deltaTime * debug.multiTarget.pozice.nasobic, 0, 0);
		}
	}

	void Init()
	{
		// Runs the setter's ztraceni branch once at start, applying those object lists and calling
		// any metodaZtraceni subscribed before Start.
		Nalezeno = false;

		if (deaktivuj.canvas)
			VR_Nastaveni.instance.canvas.enabled = false;

		if (deaktivuj.panelManager)
			FindObjectOfType<PanelManager>().enabled = false;

		// An unassigned target is looked up by the name in jmeno; GameObject.Find returns only
		// active objects.
		if (multiTarget.multiTarget == null)
			multiTarget.multiTarget = GameObject.Find(multiTarget.jmeno).transform;

		// Outside the editor the target is moved to the scene root, keeping its world position and
		// rotation.
		if (Application.isEditor == false)
			multiTarget.multiTarget.SetParent(null, true);
	}

	void DebugInit()
	{
		if (VR_OvladaniPozicovani.instance != null)
			multiTarget.multiTarget.localPosition = -(VR_OvladaniPozicovani.instance.offset / VR_OvladaniPozicovani.instance.rozsah);

		StartCoroutine(DebugNastavPozici());

		// Nastaveni pozice a rotace ARCamery

		Transform sTransform = transform.Find("ARCamera");

		if (sTransform != null)
		{
			// A zero vector means leave as is, so these values cannot place the camera exactly at
			// the origin or at zero rotation.
			if (debug.ARCamera.pozice.magnitude > 0)
				sTransform.position = debug.ARCamera.pozice;

			if (debug.ARCamera.rotace.magnitude > 0)
				sTransform.rotation = Quaternion.Euler(debug.ARCamera.rotace);
		}

		// Najde MelmeRaNastaveni, tento script ukladam baterku a zmenu pohledu

		if (FindObjectOfType<MelmeRaNastaveni>() == null)
			Debug.Log("<color=red>MelmeRa: Neni pouzita zmena pohledu pro ulozeni!</color>");
	}

	public IEnumerator DebugNastavPozici()
	{
		yield return new WaitForEndOfFrame();

		// Nastaveni Ridici Pozice
		if (debug.multiTarget.pozice.start.x > 0)
			multiTarget.multiTarget.position = new Vector3(debug.multiTarget.pozice.start.x, multiTarget.multiTarget.position.y, multiTarget.multiTarget.position.z);

		if (debug.multiTarget.pozice.start.y > 0)
			multiTarget.multiTarget.position = new Vector3(multiTarget.multiTarget.position.x, debug.multiTarget.pozice.start.y, multiTarget.multiTarget.position.z);

		if (debug.multiTarget.pozice.start.z > 0)
			multiTarget.multiTarget.position = new Vector3(multiTarget.multiTarget.position.x, multiTarget.multiTarget.position.y, debug.multiTarget.pozice.start.z);
	}

	[System.Serializable]
	public class DebugCubeManager
	{
		public DebugARCamera ARCamera;

		[Space]
		public DebugMultiTarget multiTarget;

		[System.Serializable]
		public class DebugARCamera
		{
			public Vector3 pozice;
			public Vector3 rotace;
		}

		[System.Serializable]
		public class DebugMultiTarget
		{
			public Pozice pozice;

			[Space]
			public Rotace rotace;

			[System.Serializable]
			public class Pozice
			{
				[Space]
				public bool numpad;

				public Vector3 start = new Vector3(0, 0, 0.3f);

				[Range(0, 200)]
				public float nasobic = 10;
			}

			[System.Serializable]
			public class Rotace
			{
				public bool numpad;
				public bool mys;

				[Range(0, 200)]
				public float nasobic = 100;
			}
		}
	}

	/// <summary>
	/// Used twice: nalezeni applies when Nalezeno becomes true, ztraceni when it becomes false.
	/// zobraz objects are activated, schovej objects are deactivated, and panel names the
	/// PanelManager panel for the panel coroutine.
	/// </summary>
	[System.Serializable]
	public class ZtraceniNalezeni
	{
		[Space]
		public GameObject[] zobraz;
		public GameObject[] schovej;

		[Tooltip("Funguje pouze pokud zavolam: \"ZtraceniPanelStart();\"\n\nMusim taky vypnout:\n\"ZtraceniPanelStop();\"")]
		public string panel = string.Empty;
	}

	[System.Serializable]
	public class MultiTargetNastaveni
	{
		[Space]
		[Tooltip("Pokud nevyplnim, pokusim se ho najit v childu MergeSystemu podle jmena")]
		public Transform multiTarget;

		[Tooltip("Bude hledat jenom pokud neni MultiTarget vyplnen")]
		public string jmeno = "MergeMultiTarget";
	}

	[System.Serializable]
	public class Deaktivuj
	{
		[Tooltip("Schova vsechny Canvasy - enable = false")]
		public bool canvas;
		[Tooltip("enable = false")]
		public bool panelManager;
	}

	// VSE PRO VIDITELNOST
	public bool Nalezeno
	{
		get
		{
			return nalezeno;
		}
		set
		{
			nalezeno = value;

			if (nalezeno)
			{
				foreach (var item in nalezeni.zobraz)
					item.SetActive(true);

				foreach (var item in nalezeni.schovej)
					item.SetActive(false);

				if (VR_OvladaniPozicovani.instance != null)
					VR_OvladaniPozicovani.instance.NulovaPozice(true);

				if (metodaNalezeni != null)
					metodaNalezeni();

				if (metodaNalezeniJednou != null)
				{
					// The PlayerPrefs key persists between runs. The first time ever, the key is
					// stored as 1 and the delegate runs; on later runs it is already 1, so the
					// delegate is dropped without a call.
					if (PlayerPrefs.GetInt("MelmeRa_nalezeniJednou") != 1)
					{
						PlayerPrefs.SetInt("MelmeRa_nalezeniJednou", 1);
						metodaNalezeniJednou();
					}

					metodaNalezeniJednou = null;
				}

				print("MCM: Nalezeno");
			}
			else
			{
				foreach (var item in ztraceni.zobraz)
					item.SetActive(true);

				foreach (var item in ztraceni.schovej)
					item.SetActive(false);

				if (VR_OvladaniPozicovani.instance != null)
					VR_OvladaniPozicovani.instance.NulovaPozice(false);

				if (metodaZtraceni != null)
					metodaZtraceni();

				print("MCM: Ztraceno");
			}
		}
	}
}
