/*
 * Plays a random clip from zvuk through audioSource, either as an overlapping one-shot at a random
 * volume or as the source's own clip after zpozdeniNormalni seconds; Proved does this and can run
 * on its own from Awake or Start.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class Zvuk : MonoBehaviour {
    [Space(10)]
    public AudioClip[] zvuk;
    [Header ("Nastaveni")]
    public AutoProvadeni autoProvadeni;
    public enum AutoProvadeni { Vypnuto, Awake, Start }
    public TypZvuku typZvuku;
    public enum TypZvuku { PlayOneShot, Normalni }
    [Header ("Normalni")]
    [Tooltip ("Za jak dlouho se ma prehrat, jenom u klasickeho prehrani")]
    [Range (0f, 4f)]
    public float zpozdeniNormalni;
    [Header ("Komponenty")]
    public AudioSource audioSource;
    [Header ("Play One Shot")]
    public Vector2 hlasitostOneShot = Vector2.one;

    public void Proved () {
        // Integer Random.Range excludes its upper bound, so the index stays within the array; an
        // empty zvuk still fails here.
        AudioClip _zvuk = zvuk[Random.Range (0, zvuk.Length)];
        if (typZvuku == TypZvuku.PlayOneShot) {
            // Volume is drawn between x and y; the default Vector2.one always gives 1.
            audioSource.PlayOneShot (_zvuk, Random.Range (hlasitostOneShot.x, hlasitostOneShot.y));
        } else {
            audioSource.clip = _zvuk;
            audioSource.PlayDelayed (zpozdeniNormalni);
        }
    }

    private void Awake () {
        if (autoProvadeni == AutoProvadeni.Awake) {
            Proved ();
        }
    }
    private void Start () {
        if (autoProvadeni == AutoProvadeni.Start) {
            Proved ();
        }
    }

}
