/*
 * Mirrors this component's enabled state onto each listed object, in edit mode as well;
 * opacneChovani inverts the state they receive.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SynchronizujGameobject : MonoBehaviour {

    [Space]
    [Tooltip("Je synchronizovano naopak")]
    public bool opacneChovani;

    [Space]
    public GameObject[] objekt;

    void OnEnable()
    {
        foreach (GameObject obj in objekt)
        {
            // Empty array slots are skipped, so unassigned entries cause no exception.
            if (obj != null)
            {
                obj.SetActive(!opacneChovani);
            }
        }
    }

    void OnDisable()
    {
        foreach (GameObject obj in objekt)
        {
            if (obj != null)
            {
                obj.SetActive(opacneChovani);
            }
        }
    }
}
