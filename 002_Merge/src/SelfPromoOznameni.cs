/*
 * Sways a UI element left and right around its starting local x. Other code sets the speed and
 * range of the sine wave.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelfPromoOznameni : MonoBehaviour {

	[HideInInspector]
	public float rychlostAnimace;

	[HideInInspector]
	public float rozsahAnimace;

	public Text text;

	// --- Private

	private RectTransform rt;
	private float startX;


	// --- Metody

	private void Start() {
		rt = GetComponent<RectTransform>();
		// Only x is stored, while y and z are read live every frame.
		startX = rt.localPosition.x;
	}

	private void Update() {
		float animace = Mathf.Sin(Time.time * rychlostAnimace) * rozsahAnimace;
		// The sine term swings x about its start.
		rt.localPosition = new Vector3(startX + animace, rt.localPosition.y, rt.localPosition.z);
	}
}
