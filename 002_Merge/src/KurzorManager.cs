/*
 * Holds a static reference plus an active flag read and written through Aktivace, and an inspector
 * hide time limited to 0–10.
 */
using UnityEngine;

public class KurzorManager : MonoBehaviour {

    public static KurzorManager instance;

    [Range(0, 10)]
    public float casSchovani = 6f;

    /// <summary>
    /// Starts true, so Aktivace reads true until something assigns false.
    /// </summary>
    private bool aktivni = true;

    void Awake()
    {
        instance = this;

        if (transform.parent == null)
        {
            DontDestroyOnLoad(gameObject);
        }
    }

    public bool Aktivace {
        get {
            return aktivni;
        }

        set {
            aktivni = value;
        }
    }
}
