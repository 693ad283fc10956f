using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class PrehrejNahodnyZvuk : MonoBehaviour {

    /// <summary>
    /// Chooses whether Proved runs by itself in Awake, in Start, or only when called from elsewhere
    /// (Vypnuto).
    /// </summary>
    public enum AutoProvadeni { Vypnuto, Awake, Start }
    [Header("Nastaveni")]
    public AutoProvadeni autoProvadeni;

    public AudioClip[] zvuk;

    [Header("Play One Shot")]
    public bool playOneShot;

    [Header("Normalni")]
    [Tooltip("Za jak dlouho se ma prehrat, jenom u klasickeho prehrani")]
    [Range(0, 4)]
    public float zpozdeni;

    [Header("Komponenty")]
    public AudioSource audioSource;

    [Range(0, 2)]
    public float hlasitostOneShot = 1;


    public void Proved() {
        // The int overload of Random.Range excludes its upper bound, so with 3 clips the index is
        // 0, 1 or 2; an empty array throws.
        AudioClip zvukProved = zvuk[Random.Range(0, zvuk.Length)];
        if (playOneShot) {
            // The one-shot branch ignores zpozdeni and leaves audioSource.clip unchanged.
            audioSource.PlayOneShot(zvukProved, hlasitostOneShot);
        } else {
            audioSource.clip = zvukProved;
            // Assigning the clip replaces whatever the source was playing.
            audioSource.PlayDelayed(zpozdeni);
        }
    }

    void Awake() {
        if(autoProvadeni == AutoProvadeni.Awake) {
            Proved();
        }
    }

    void Start() {
        if (autoProvadeni == AutoProvadeni.Start) {
            Proved();
        }
    }

}
