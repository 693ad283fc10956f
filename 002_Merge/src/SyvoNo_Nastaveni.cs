/*
 * Configures the Merge stereo rig for SyvoNo mode and maps controller button A to a chosen action.
 * Nastav points the shared VR_Nastaveni fields at the rig root, its raycast camera and its left
 * and right eye cameras. InitSoft enables button handling only when SyvoNo is the active VR mode,
 * and may reset the forward direction. Update then runs the action chosen in leveTlacitko on each
 * press of A.
 */
using UnityEngine;

public class SyvoNo_Nastaveni : MonoBehaviour {

	// Objekt pro raycast a kameru
	public static GameObject kameraCursor;

	[Header("Nastaveni")]
	[Tooltip("Auto offset pri InitSoftu")]
	public bool autoOffset = true;

	[Tooltip("Escape Panel - V panel manageru se vrati zpatky, jako bych zmacknul ESC" +
		"\n\nNastav Offset - Nastavi natoceni Y kamery")]
	public LeveTlacitko leveTlacitko;
	public enum LeveTlacitko
	{
		Vypnuto,
		EscapePanel,
		NastavOffset
	}

	bool aktivni;
	
	/// <summary>
	/// Update handles the button only after this marks SyvoNo as active.
	/// </summary>
	public void InitSoft ()
	{
		if (VR_System.MamVR (VR_System.VR.SyvoNo))
		{
			aktivni = true;

			if (autoOffset)
				FindObjectOfType<Merge.MergeCameraController>().ResetForwardDirection();
		}
	}
	
	public void Nastav ()
	{
		VR_Nastaveni.gyroObjekt = VR_Nastaveni.instanceKamera;

		// The raycast camera, not the eye cameras, handles canvas events and carries the cursor.
		VR_Nastaveni.kameraCanvasEvent = VR_Nastaveni.instanceKamera.FindChild 
			("CameraRaycast").gameObject.GetComponent<Camera> ();

		kameraCursor = VR_Nastaveni.instanceKamera.FindChild 
			("CameraRaycast").gameObject;

		VR_Nastaveni.kameraLeva = VR_Nastaveni.instanceKamera.FindChild 
			("MergeCameraLeft").gameObject.GetComponent<Camera>();

		VR_Nastaveni.kameraPrava = VR_Nastaveni.instanceKamera.FindChild 
			("MergeCameraRight").gameObject.GetComponent<Camera>();
	}

	void Update ()
	{
		if (aktivni)
		{
			// Until InitSoft sets aktivni, presses are ignored.
			if (Merge.MergeInput.GetInputDown(Merge.MergeInput.KeyCode.A))
			{
				switch (leveTlacitko)
				{
				case LeveTlacitko.EscapePanel:
					FindObjectOfType<PanelManager>().ZobrazEscapePanel();
					break;
				case LeveTlacitko.NastavOffset:
					FindObjectOfType<Merge.MergeCameraController>().ResetForwardDirection();
					break;
				case LeveTlacitko.Vypnuto:
					print("SyvoNo: Leve tlacitko nema funkci");
					break;
				}
			}
		}
	}
}
