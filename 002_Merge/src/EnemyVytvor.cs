using UnityEngine;

// Instantiate enemak pred hracem

public class EnemyVytvor : MonoBehaviour {

	public Transform[] enemy;
	public Transform past;
	public Transform body;

	[Header ("Enemaci")]
	[Range (0f, 10f)]
	public float vytvareniEnemakuCas = 0.26f;

	[Header ("Pasti - Skodlive")]
	public int pastOdSkore = 200;
	[Range (0f, 1f)]
	public float pastSance = 0.07f;

	[Header ("Body - Pozitivni sbirani")]
	[Range (0f, 1f)]
	public float bodySance = 0.02f;

	Transform tr;
	Transform player;
	Engine engine;

	bool necoJeVceste; // jestli je nasi Vybrani misto na instanci volne

	void Start () {
		tr = transform;
		engine = GameObject.FindWithTag ("Engine").GetComponent <Engine> ();
	}

	public void VytvarejEnemy () {
		player = GameObject.FindWithTag ("Player").transform;

		// Spawns repeatedly at this interval until VytvarejEnemyKonec is called.
		InvokeRepeating ("Vytvarej", 0f, vytvareniEnemakuCas);
	}

	public void VytvarejEnemyKonec () {
		CancelInvoke ("Vytvarej");
	}

	void Vytvarej () {
		Transform tmpEnemak = enemy [Random.Range (0, enemy.Length)];

		Vector3 instancePozice = Vector3.zero; // pozice kde je Raycast

		int counter = 0;
		float scale = 1f;
		float delkaCary = 58f;

		while (true) {
			counter++;

			// Caps the search at 500 tries. If all of them are blocked, the flag stays set and
			// nothing spawns on this tick.
			if (counter > 500) {
				break; // break zastavi to "while" loop
			}

			// The first try is directly in line with the player. After a collision, the flag
			// persists into the next tick, so the next spawn starts with random offsets of -5 to
			// 4, since the integer Range excludes 5.
			if (!necoJeVceste) {
				instancePozice = new Vector3 (player.position.x, player.position.y, tr.position.z);
			} else {
				instancePozice = tr.position + new Vector3 (Random.Range (-5, 5), Random.Range (-5, 5), 0f);
			} // spawnuj (pokud je kolize) vedle hrace

			necoJeVceste = false; // nulovani

			// je to dlouhý, ale vsemi cumpaly prochazim, jestli se misto nenachazi v jine geometrii
			necoJeVceste = Physics.Linecast (instancePozice, instancePozice - new Vector3 (0f, 0f, delkaCary));
			if (necoJeVceste) { continue; } // pokud linecast objevi kolizi, jdi na dalsi random misto na Instanci

			necoJeVceste = Physics.Linecast (
				instancePozice + new Vector3 (-scale, 0f, 0f), 
				instancePozice - new Vector3 (0f, 0f, delkaCary) + new Vector3 (-scale, 0f, 0f)); // jedna doleva
			if (necoJeVceste) { continue; }

			necoJeVceste = Physics.Linecast (
				instancePozice + new Vector3 (scale, 0f, 0f), 
				instancePozice - new Vector3 (0f, 0f, delkaCary) + new Vector3 (scale, 0f, 0f)); // jedna doprava
			if (necoJeVceste) { continue; }

			necoJeVceste = Physics.Linecast (
				instancePozice + new Vector3 (0f, scale * 0.5f, 0f), 
				instancePozice - new Vector3 (0f, 0f, delkaCary) + new Vector3 (0f, scale * 0.5f, 0f)); // pul nahoru
			if (necoJeVceste) { continue; }

			necoJeVceste = Physics.Linecast (
				instancePozice + new Vector3 (0f, scale, 0f), 
				instancePozice - new Vector3 (0f, 0f, delkaCary) + new Vector3 (0f, scale, 0f)); // jedna nahoru
			if (necoJeVceste) { continue; }

			break; // error check nenasel nic = muzme instancovat
		}

		if (!necoJeVceste) { // pokud je muzme instancovat (breakl v error checku)
			Instantiate (tmpEnemak, instancePozice + new Vector3 (0f, 0f, -1), Quaternion.Euler (-90f, 180, 0f));

			// Hazards only appear once the score passes pastOdSkore, and only with pastSance
			// chance per spawned car.
			if (engine.skore > pastOdSkore) {
				if (Random.value < pastSance) {
					Instantiate (past, instancePozice + new Vector3 (0f, 0f, -1), Quaternion.Euler (-90f, 180, 0f));
				}
			}

			if (Random.value < bodySance) {
				Instantiate (body, instancePozice + new Vector3 (0f, 0f, -1), Quaternion.Euler (-90f, 180, 0f));
			}
		}
	}
}
