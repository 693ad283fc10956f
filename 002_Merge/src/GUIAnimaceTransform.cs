/*
 * Makes a UI element oscillate with a sine wave every frame, relative to the position and scale
 * captured in Start. The wave can move the element horizontally, move it vertically, or change its
 * x/y scale. When animuj is turned off, the captured position and scale can each be restored
 * separately.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUIAnimaceTransform : MonoBehaviour {

	[Header("Aktivace")]
	public bool animuj = true;
	public float rychlostAnimace = 6.0f;

	[Tooltip("Rozsah je na obe strany (pozitivni i negativni)")]
	public float rozsahAnimace = 1.0f;

	[Tooltip("Kdyz se vypne animace (animuj), vrati se do puvodni pozice")]
	[Space(10)]
	public bool vratTranslate;
	public bool vratScale;

	[Header("Nastaveni animace")]
	public TypAnimace typAnimace;
	[Tooltip("Hodnotovy posun")]
	[Header("Offsety animace")]
	public float offsetHodnoty;
	[Tooltip("Casovy posun animace")]
	public float offsetAnimace;

	// --- Private

	private RectTransform rt;

	private float animace;

	private Vector3 puvodniScale;
	private Vector3 puvodniTranslate;

	public enum TypAnimace {
		Horizontalni, Vertikalni, Scale
	}


	// --- Metody

	private void Start() {
		rt = GetComponent<RectTransform>();
		puvodniTranslate = rt.anchoredPosition;
		puvodniScale = rt.localScale;
	}

	private void Update() {
		if (animuj) {
			// The wave ranges from offsetHodnoty minus rozsahAnimace to offsetHodnoty plus
			// rozsahAnimace. For example, with range 1 and offset 0 it adds -1 to 1 to the base
			// value.
			animace = Mathf.Sin(Time.time * rychlostAnimace + offsetAnimace) * rozsahAnimace + offsetHodnoty;

			switch (typAnimace) {
			case TypAnimace.Horizontalni:
				rt.anchoredPosition = new Vector3(puvodniTranslate.x + animace, puvodniTranslate.y, puvodniTranslate.z);
				break;
			case TypAnimace.Vertikalni:
				rt.anchoredPosition = new Vector3(puvodniTranslate.x, puvodniTranslate.y + animace, puvodniTranslate.z);
				break;
			case TypAnimace.Scale:
				// Z scale keeps its original value. With base scale 1 and range 1, x and y shrink
				// to 0 at the trough.
				rt.localScale = new Vector3(puvodniScale.x + animace, puvodniScale.y + animace, puvodniScale.z);
				break;
			}
		}
		else {
			// The restore is repeated every frame while animuj stays false.
			if (vratTranslate) {
				rt.anchoredPosition = puvodniTranslate;
			}
			if (vratScale) {
				rt.localScale = puvodniScale;
			}
		}
	}
}
