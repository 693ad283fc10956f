/*
 * Moves a traffic enemy along its local axes and checks for obstacles ahead every 0.2 s with two
 * parallel line casts. While something blocks it, the enemy switches to a slow drift. The smer
 * value chosen in Start sets its speed range and probe offsets. A hit from the player or another
 * enemy hands it over to physics, while touching the rear camera fades it out. Each instance
 * destroys itself after 20 s.
 */
using UnityEngine;

public class Enemy : MonoBehaviour {

	public enum Smer {Zepredu, Zleva, Zprava};
	public Smer smer;

	public Rigidbody rb;
	public Collider col;
	public GameObject svetla;

	public Material pruhlednyEnemy;
	public Renderer meshRenderer;

	bool let = true;
	float alfa = 1f;

	[HideInInspector] public float rychlost;
	RaycastHit hitInfo;
	bool necoJeVceste;
	bool rychlostPrevzata;
	Transform tr;

	Vector3 testLevyStart;
	Vector3 testLevyEnd;
	Vector3 testPravyStart;
	Vector3 testPravyEnd;

	public PrehrejNahodnyZvuk zvukPadu;

	bool animujPruhlednost;

	void Start () {
		if (svetla != null) {
			if (ZmenaProstredi.svetlaAut) {
				svetla.SetActive (true);
			} else {
				svetla.SetActive (false);
			}
		}


		tr = transform;

		switch (smer) {
		case (Smer.Zepredu):
			  // Head-on enemies get 8–22 units/s, side enemies 6–8.
			  rychlost = Random.Range (8f, 22f);

			// Offsets are added to the world position without rotation, so each probe pair is laid
			// out along world axes.
			testLevyStart = new Vector3 (-0.4f, 0f, -1.5f);
			testLevyEnd = new Vector3 (-0.4f, 1.2f, -3f);
			testPravyStart = new Vector3 (+0.4f, 0f, -1.5f);
			testPravyEnd = new Vector3 (+0.4f, 1.2f, -3);
			break;
		case (Smer.Zleva):
			rychlost = Random.Range (6f, 8f);

			testLevyStart = new Vector3 (+1.5f, 0f, -0.4f);
			testLevyEnd = new Vector3 (+3, 1.2f, -0.4f);
			testPravyStart = new Vector3 (+1.5f, 0f, +0.4f);
			testPravyEnd = new Vector3 (+3, 1.2f, 0.4f);
			break;
		case (Smer.Zprava):
			rychlost = Random.Range (6f, 8f);

			testLevyStart = new Vector3 (-1.5f, 0f, -0.4f);
			testLevyEnd = new Vector3 (-3, 1.2f, -0.4f);
			testPravyStart = new Vector3 (-1.5f, 0f, +0.4f);
			testPravyEnd = new Vector3 (-3, 1.2f, 0.4f);
			break;
		}

		InvokeRepeating ("TestNecoJeVCeste", 0f, 0.2f);
		Destroy (gameObject, 20f);
	}

	void TestNecoJeVCeste () {
		necoJeVceste = Physics.Linecast (tr.position + testLevyStart, tr.position + testLevyEnd, out hitInfo);

		if (!necoJeVceste) {
			necoJeVceste = Physics.Linecast (tr.position + testPravyStart, tr.position + testPravyEnd, out hitInfo);
		}

		if (necoJeVceste) { // kontrola jestli to je enemy a jestli se hybe nebo ne
			Transform hitTransform = hitInfo.transform;

			// Speed is taken over only once: if the blocker is an enemy moving at 15, this one
			// drops to 12 and keeps that speed even after the path clears.
			if (!rychlostPrevzata) {
				if (hitTransform.tag == "Enemy") {
					rychlost = hitTransform.GetComponent <Enemy> ().rychlost * 0.8f;
					rychlostPrevzata = true;
				}
			}

			// Hits on the player or the camera object are not treated as blocking.
			if (hitTransform.tag == "Player" || hitTransform.tag == "KameraChovani") { // kdyby to nekdo mel v layeru Enemy a neobjevil se
				necoJeVceste = false;
			}
		}
	}

	void Update () {
		if (let) {
			switch (smer) {
			case (Smer.Zepredu):
				// When blocked, the enemy moves along local Z at a fifth of its speed (10 becomes
				// 2 units/s) instead of along local -Y.
				if (necoJeVceste) {
					tr.Translate (0f, 0f, rychlost * Time.deltaTime * 0.2f);
				} else {
					tr.Translate (0f, -rychlost * Time.deltaTime, 0f);
				}
				break;
			case (Smer.Zleva):
				if (necoJeVceste) {
					tr.Translate (0f, 0f, rychlost * Time.deltaTime * 0.2f);
				} else {
					tr.Translate (0f, -rychlost * Time.deltaTime, 0f);
				}
				break;
			case (Smer.Zprava):
				if (necoJeVceste) {
					tr.Translate (0f, 0f, rychlost * Time.deltaTime * 0.2f);
				} else {
					tr.Translate (0f, -rychlost * Time.deltaTime, 0f);
				}
				break;
			}
		}


		// Alpha falls by 3 per second, so an opaque enemy reaches 0 in about a third of a second.
		if (animujPruhlednost) {
			alfa -= Time.deltaTime * 3f;

			meshRenderer.material.color = new Color (1f, 1f, 1f, alfa);
		}
	}


	void OnTriggerEnter (Collider other) {
		if (other.tag == "Player") { // hrac narazil
			NarazEnemaka ();
			// NarazEnemaka runs first, so the body is no longer kinematic when the force is
			// applied.
			rb.AddExplosionForce (100f, GameObject.FindWithTag ("Player").transform.position, 2f);
		} else if (other.tag == "Enemy") { // narazil jiny
			NarazEnemaka ();

		} else if (!ChovaniKamery.kameraKabina) { // pokud se kamera nachazi za hracem
			if (other.tag == "KameraChovani") {
				meshRenderer.material = pruhlednyEnemy;
				animujPruhlednost = true;
			}
		}
	}

	/// <summary>
	/// Stops scripted movement and hands the car to physics with a solid collider. Cancelling the
	/// probe freezes necoJeVceste.
	/// </summary>
	void NarazEnemaka () {
		let = false;
		rb.isKinematic = false;
		col.isTrigger = false;
		zvukPadu.Proved ();

		CancelInvoke("TestNecoJeVCeste");
	}
}
