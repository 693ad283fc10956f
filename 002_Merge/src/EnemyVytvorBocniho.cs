/*
 * Repeatedly spawns a random side enemy at this object's position. A spawner on negative x faces
 * it one way and marks it Zleva, otherwise Zprava. VytvarejBocnihoKonec stops spawning.
 */
using UnityEngine;

public class EnemyVytvorBocniho : MonoBehaviour {

	public Transform[] enemy;

	Transform tr;

	public void VytvarejBocnihoKonec () {
		CancelInvoke ("VytvarejBocniho");
	}

	void Start () {
		tr = transform;

		// The interval is drawn once, so a spawner keeps for example 3.1 s for its whole lifetime.
		float interval = Random.Range (2f, 4f);

		InvokeRepeating ("VytvarejBocniho", 0f, interval);
	}

	void VytvarejBocniho () {
		Transform tmpEnemak = enemy [Random.Range (0, enemy.Length)];

		Transform vytvoreny;
		if (tr.position.x < 0f) {
			vytvoreny = Instantiate (tmpEnemak, tr.position, Quaternion.Euler (-90, 90, 0));
			vytvoreny.GetComponent <Enemy> ().smer = Enemy.Smer.Zleva;
		} else {
			vytvoreny = Instantiate (tmpEnemak, tr.position, Quaternion.Euler (-90, -90, 0));
			vytvoreny.GetComponent <Enemy> ().smer = Enemy.Smer.Zprava;
		}
	}
}
