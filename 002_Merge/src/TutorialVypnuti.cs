/*
 * Calls tutorialManager.OpustTutorial once per enable, on the first VR input, joystick key, touch
 * or left click after minimalniCas seconds.
 */
using UnityEngine;

public class TutorialVypnuti : MonoBehaviour
{
	[Header("Komponenty")]
	public TutorialManager tutorialManager;

	[Header("Nastaveni"), Range(0, 10), Tooltip("At stihnu pustit ovladani")]
	public float minimalniCas = 2f;

	private bool opusteno;
	private float pocitaniCasu;

	public void OnEnable()
	{
		opusteno = false;
		pocitaniCasu = 0;
	}

	void Update()
	{
		// Unscaled time keeps counting while Time.timeScale is 0; with minimalniCas 2, input in
		// the first two seconds after OnEnable is ignored.
		pocitaniCasu += Time.unscaledDeltaTime;

		if (pocitaniCasu < minimalniCas) return;

		if (VR_System.MamVR() && (VR_System.VratVR() == VR_System.VR.SyvoNo ? Merge.MergeInputCardboard.GetInputDown(0) : FindObjectOfType<GvrViewer>().Triggered) && opusteno == false)
		{
			opusteno = true;
			tutorialManager.OpustTutorial();
		}

		// && binds tighter than ||, so only a touch in its Began phase counts.
		if (opusteno == false)
			if (FindObjectOfType<KonfigurujJoysticky>().TestStiskuKlavesy() || Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began || Input.GetMouseButtonDown(0))
			{
				opusteno = true;
				tutorialManager.OpustTutorial();
			}
	}
}
