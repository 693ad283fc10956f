/*
 * Hooks the Cardboard camera rig into the shared VR_Nastaveni fields. Nastav finds the Head child,
 * its Main Camera and the reticle. InitSoft recenters the view only when Cardboard is the active
 * VR mode and autoOffset is on.
 */
using UnityEngine;

public class Cardboard_Nastaveni : MonoBehaviour {

	// Objekt pro raycast a kameru
	public static GameObject kameraCursor;

	[Header("Nastaveni")]
	[Tooltip("Auto offset pri InitSoftu")]
	public bool autoOffset = true;

	public void InitSoft ()
	{
		if (VR_System.MamVR (VR_System.VR.Cardboard) && autoOffset)
			FindObjectOfType<Cardboard> ().Recenter ();
	}

	public void Nastav ()
	{
		VR_Nastaveni.gyroObjekt = VR_Nastaveni.instanceKamera.FindChild ("Head");

		Transform kameraUdaje = VR_Nastaveni.gyroObjekt.FindChild ("Main Camera");

		VR_Nastaveni.kameraCanvasEvent = kameraUdaje.gameObject.GetComponent<Camera> ();

		kameraCursor = kameraUdaje.FindChild ("Cardboard Reticle").gameObject;

		// A single camera fills both the left and right eye slots.
		VR_Nastaveni.kameraLeva = VR_Nastaveni.kameraCanvasEvent;
		VR_Nastaveni.kameraPrava = VR_Nastaveni.kameraCanvasEvent;
	}
}
