/*
 * Fills anchor points with randomly chosen prefabs, each given a random quarter-turn and a random
 * scale, when the object starts. Start shows or hides dest from the static ZmenaProstredi.dest
 * flag, then runs VytvorBlok for the top, bottom, left and right groups in that order. When
 * prvniBlok is set every anchor gets a plain prefab; otherwise each group may get one special
 * prefab in place of a plain one.
 */
using UnityEngine;

public class Blok : MonoBehaviour
{
    [HideInInspector] public bool prvniBlok;

    public GameObject dest;

    [Header("Pozice")]
    public Transform[] blokyPoziceVrchni;
    public Transform[] blokyPoziceLeve;
    public Transform[] blokyPozicePrave;
    public Transform[] blokyPoziceSpodni;

    [Header("Bloky")]
    public Transform[] blokyPrefab;
    public Transform[] blokySpodniPrefab;
    public Transform[] blokyNaStranachPrefab;

    private void Start()
    {
        if (ZmenaProstredi.dest)
            dest.SetActive(true);
        else
            dest.SetActive(false);

        // The top group passes no special prefabs, so it only ever gets plain blocks; each Vector2
        // is the min and max of the random Z scale.
        VytvorBlok(blokyPoziceVrchni, null, new Vector2(0.2f, 1f));
        VytvorBlok(blokyPoziceSpodni, blokySpodniPrefab, new Vector2(0.6f, 1.2f));
        VytvorBlok(blokyPoziceLeve, blokyNaStranachPrefab, new Vector2(0.4f, 0.9f));

        VytvorBlok(blokyPozicePrave, blokyNaStranachPrefab, new Vector2(0.4f, 0.9f));
    }

    private void VytvorBlok(Transform[] blokyPozice, Transform[] blokySpecialni, Vector2 velikost)
    {
        bool speccialSpawned = false;
        Vector2 velikostOriginal = velikost;

        foreach (Transform blokPozice in blokyPozice)
        {
            // Integer Random.Range excludes the upper bound, so this gives 0, 90, 180 or 270
            // degrees around the anchor's own Z axis.
            int cislo = Random.Range(0, 4) * 90;

            Vector3 custom = new Vector3(0, 0, cislo);

            Quaternion vystup = blokPozice.rotation * Quaternion.Euler(custom);

            if (prvniBlok)
            {
                Transform blok = blokyPrefab[Random.Range(0, blokyPrefab.Length)];

                Transform vytvoreny = Instantiate(blok, blokPozice.position, vystup);

                vytvoreny.localScale = new Vector3(Random.Range(0.8f, 1.1f), Random.Range(0.8f, 1.1f), 0.4f);
            }
            else
            {
                Transform blok;

                // Only one special block per call: for example, with three anchors, a roll above
                // 0.5 on the second makes it special with depth 0.8 to 1, and the third falls back
                // to the group's original range.
                if (!speccialSpawned && Random.value > 0.5f && blokySpecialni != null)
                {
                    blok = blokySpecialni[Random.Range(0, blokySpecialni.Length)];

                    velikost = new Vector2(0.8f, 1f);

                    speccialSpawned = true;
                }
                else
                {
                    blok = blokyPrefab[Random.Range(0, blokyPrefab.Length)];
                    velikost = velikostOriginal;
                }

                Transform vytvoreny = Instantiate(blok, blokPozice.position, vystup);

                vytvoreny.localScale = new Vector3(Random.Range(0.8f, 1.1f), Random.Range(0.8f, 1.1f), Random.Range(velikost.x, velikost.y));
            }
        }
    }
}
