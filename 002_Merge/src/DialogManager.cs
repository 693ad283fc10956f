/*
 * Spawns dialog windows from prefabs under this object, sets their height, font and auto-hide
 * timing, then shows them through their DialogOkno component. The shorter overloads all funnel
 * into the five-parameter ZobrazDialog. In VR, plain dialogs are spawned twice side by side and OK
 * dialogs are refused. Dialogs need Start to have run first, since spawning reads the transform
 * cached there.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogManager : MonoBehaviour
{
	public Font font = null;
	public delegate void Metoda();

	[Header ("Komponenty")]
	public Transform dialogOkno = null;
	public Transform dialogOKOkno = null;
	public Transform dialogOknoVR = null;
	Transform tr;

	[Header ("Nastaveni dialogu")]
	public int dialogVyska = 300;
	[Space (10)]
	public int fontVelikost = 40;

	[Header ("Casovani")]
	[Range (0, 10)]
	[Tooltip ("0 deaktivuje, minimalni dobe je 1")]
	public float delkaTrvaniZobrazeni = 2.0f;

	public Transform ZobrazDialog (string text)
	{
		return ZobrazDialog (text, delkaTrvaniZobrazeni);
	}

	public Transform ZobrazDialog (string text, float delkaTrvaniZobrazeniOverride)
	{
		// In VR, two 640-wide copies are placed 320 units left and right of the anchor, so they
		// meet edge to edge; the caller then gets null instead of either transform.
		if (VR_System.MamVR ()) {
			RectTransform rt1 = ZobrazDialog (text, delkaTrvaniZobrazeniOverride, 0, false).GetComponent<RectTransform> ();
			rt1.anchoredPosition = new Vector3 (-320, 0, 0);
			rt1.sizeDelta = new Vector2 (640, 400);

			RectTransform rt2 = ZobrazDialog (text, delkaTrvaniZobrazeniOverride, 0, false).GetComponent<RectTransform> ();
			rt2.anchoredPosition = new Vector3 (320, 0, 0);
			rt2.sizeDelta = new Vector2 (640, 400);
		} else {
			return ZobrazDialog (text, delkaTrvaniZobrazeniOverride, 0, false);
		}
		return null;
	}

	public Transform ZobrazOkDialog (string text)
	{
		// A duration of 0 means the OK dialog never hides itself.
		return ZobrazDialog (text, 0, 0, true);
	}

	public Transform ZobrazOkDialog (string text, Metoda metoda)
	{
		// A null callback is only logged, and no dialog is shown.
		if (metoda == null) {
			Debug.Log ("<color=red>PanelManager: Zadny minuly panel nebyl nastaven!</color>");
			return null;
		} else {
			return ZobrazDialog (text, 0, 0, true, metoda);
		}
	}

	public Transform ZobrazDialog (string text, float delkaTrvaniZobrazeniOverride, float vyskaOverride, bool okDialog, Metoda metoda = null)
	{
		if (VR_System.MamVR () && okDialog) {
			Debug.Log ("<color=red>DialogManager: VR Dialog Ok neni podporovany!</color>");
			return null;
		}

		Transform dialog;
		if (okDialog)
			dialog = Instantiate (dialogOKOkno, tr.position, Quaternion.identity);
		else {
			if (VR_System.MamVR ())
				dialog = Instantiate (dialogOknoVR, tr.position, Quaternion.identity);
			else
				dialog = Instantiate (dialogOkno, tr.position, Quaternion.identity);
		}

		dialog.SetParent (tr);
		// A height of 0 or less falls back to dialogVyska, so passing 0 gives 300 with the default
		// settings; the width stays as the prefab sets it.
		if (vyskaOverride > 0) {
			dialog.GetComponent<RectTransform> ().sizeDelta = new Vector2 (dialog.GetComponent<RectTransform> ().sizeDelta.x, vyskaOverride);
		} else {
			dialog.GetComponent<RectTransform> ().sizeDelta = new Vector2 (dialog.GetComponent<RectTransform> ().sizeDelta.x, dialogVyska);
		}
		DialogOkno komponent = dialog.GetComponent<DialogOkno> ();
		komponent.dialogText.font = font;
		komponent.dialogText.fontSize = fontVelikost;

		if (okDialog) {
			komponent.dialogOKText.font = font;
			komponent.dialogOKText.fontSize = fontVelikost;
			if (metoda != null)
				komponent.metoda = metoda;
		}

		komponent.delkaTrvaniZobrazeni = delkaTrvaniZobrazeniOverride;
		// Any positive duration turns on auto-hide, while 0 leaves the dialog up until it is
		// closed some other way.
		if (delkaTrvaniZobrazeniOverride > 0)
			komponent.autoSchovej = true;
		else
			komponent.autoSchovej = false;

		komponent.Zobraz (text);
		print ("Zobrazuji dialog");
		return dialog;
	}

	void Awake ()
	{
		// Keeps the manager, and the dialogs parented to it, alive across scene loads.
		DontDestroyOnLoad (this.gameObject);
	}

	// Use this for initialization
	void Start ()
	{
		tr = transform;
	}

}
