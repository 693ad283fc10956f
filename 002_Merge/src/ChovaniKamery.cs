using UnityEngine;

/// <summary>
///  Trida pro ovladani pohledu hracovi kamery pri prohlizeni sceny
/// </summary>

public class ChovaniKamery : MonoBehaviour {

	/// <summary>
	/// Static so that Enemy can read it without a reference; it is reset on every level load.
	/// </summary>
	public static bool kameraKabina = false; // Pokud kamera je v kabine, jen tak pohledem, jestli je nebo neni

	[Header ("Normalni")]
	public Vector3 offsetZezadu = new Vector3 (0f, 4.52f, -5.6f);
	public Vector3 offsetRotace = new Vector3 (22f, 0, 0f); 
	[Header ("VR")]
	public Vector3 offsetZezaduVR = new Vector3 (0f, 1.4f, -5.2f);
	public Vector3 offsetRotaceVR = new Vector3 (22f, 0, 0f); 

	[HideInInspector] public Transform litatkoObjekt;
	[HideInInspector] public Vector3 offsetUvnitr;
	Transform tr;
	Transform engineTr;
	Engine engine;



	// ----------------------------------------------------------------------------- FUNKCE UNITY

	void Start () {
		tr = transform;
		engineTr = GameObject.FindWithTag ("Engine").transform;
		engine = engineTr.gameObject.GetComponent <Engine> ();
	}

	void OnLevelWasLoaded () {
		kameraKabina = false;
	}

	void Update () {
		if (kameraKabina && engine.startHry) { // kdyz je kamera v kabine
			// The cockpit view follows the player object with no rotation and only once the game
			// has started.
			tr.position = new Vector3 (litatkoObjekt.position.x + offsetUvnitr.x, litatkoObjekt.position.y + offsetUvnitr.y, litatkoObjekt.position.z + offsetUvnitr.z);
			tr.rotation = Quaternion.Euler (0f, 0f, 0f);
		} else if (VR_System.MamVR ()) { // pokud bezi v rezimu VR
			if (engine.startHry && !engine.konecHry) { // normalne behem hry, nasleduj hrac
				tr.position = new Vector3 (litatkoObjekt.position.x + offsetZezaduVR.x, litatkoObjekt.position.y + offsetZezaduVR.y, litatkoObjekt.position.z + offsetZezaduVR.z); 
			} else { // pokud ne, nasleduj enginu (mrtvy hrac nebo hlavni menu)
				// Before the start or after the end, the camera follows the Engine object instead,
				// because the player may not exist then.
				tr.position = new Vector3 (engineTr.position.x + offsetZezaduVR.x, engineTr.position.y + offsetZezaduVR.y, engineTr.position.z + offsetZezaduVR.z); 
			} 
				
			tr.rotation = Quaternion.Euler (offsetRotaceVR);
		} else { // hrajeme na mobilu
			// Only x and y are scaled after adding the offset, so the camera moves less sideways
			// and vertically than the Engine does. For example, x = 10 gives 8.
			tr.position = new Vector3 ((engineTr.position.x + offsetZezadu.x) * 0.8f, (engineTr.position.y + offsetZezadu.y) * 0.7f, engineTr.position.z + offsetZezadu.z);
			tr.rotation = Quaternion.Euler (offsetRotace);
		}
	}

}
