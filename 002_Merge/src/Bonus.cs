/*
 * Pickup that bobs and spins, and when touched by a Player-tagged collider plays its sound,
 * shrinks away and is destroyed two seconds later.
 */
using UnityEngine;

public class Bonus : MonoBehaviour
{
    public int bonusHodnota = 100;
    public bool bonusSebran;

    public AudioClip zvuk;
    public AudioSource audioSource;

    private Transform tr;

    private bool zmensuj;

    float velikost = 1;

    float aplitudaAnimace;

    void Start()
    {
        tr = transform;

        aplitudaAnimace = Random.Range(0.004f, 0.012f);
    }

    void Update()
    {
        // Adds a sine of Time.time to the height every frame, with the amplitude chosen once in
        // Start.
        tr.localPosition = new Vector3(tr.localPosition.x, tr.localPosition.y + (Mathf.Sin(Time.time) * aplitudaAnimace), tr.localPosition.z);

        tr.Rotate(0, 0, Time.deltaTime * -80);

        if (zmensuj)
        {
            // Shrinks from 1 to 0 in about a third of a second, and Clamp01 holds it at 0.
            velikost -= Time.deltaTime * 3;

            velikost = Mathf.Clamp01(velikost);

            tr.localScale = new Vector3(velikost, velikost, velikost);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        // Checking zmensuj stops a second touch from replaying the sound or rescheduling the
        // destroy.
        if (other.tag == "Player" && !zmensuj)
        {
            audioSource.PlayOneShot(zvuk);

            zmensuj = true;

            Destroy(gameObject, 2f);
        }
    }
}
