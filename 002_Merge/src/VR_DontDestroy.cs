/*
 * Keeps this object alive across scene loads. After each new level loads, it optionally moves the
 * object back to a fixed position and Euler rotation. Deaktivuj destroys it instead.
 */
using UnityEngine;

public class VR_DontDestroy : MonoBehaviour {

    [Header("Nastaveni")]
    public bool resetujPozici = true;
    [Space(10)]
    public bool resetujRotaci = true;
    public Vector3 resetPozice;
    public Vector3 resetRotace;

    public void Deaktivuj() {
        Destroy(gameObject);
    }

    private void Awake() {
        DontDestroyOnLoad(gameObject);
    }

    private void OnLevelWasLoaded() {
        var tr = transform;
        if (resetujPozici) {
            tr.position = resetPozice;
        }
        if (resetujRotaci) {
            tr.eulerAngles = resetRotace;
        }
    }

}
