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


	// --- Metody

	private void Start() {
		rt = GetComponent<RectTransform>();
	}

	private void Update() {
		float animace = Mathf.Sin(Time.time * rychlostAnimace) * rozsahAnimace;
		// The sine term is added to the current x every frame, so offsets pile up instead of
		// swinging about a fixed point.
		rt.localPosition = new Vector3(rt.localPosition.x + animace, rt.localPosition.y, rt.localPosition.z);
	}
}
