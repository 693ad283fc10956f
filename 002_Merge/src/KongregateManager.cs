/*
 * Exposes a static KongregateManager reference set in Awake and keeps the object across scene
 * loads when it is a root object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class KongregateManager : MonoBehaviour
{


    public static KongregateManager instance;

    public void PosliNaServer(string jmenoStatistiky, int hodnotaStatistiky)
    {

    }

    IEnumerator PosliNaServerCekej(string jmenoStatistiky, int hodnotaStatistiky)
    {
        // Resumes after one frame and then ends, since no code follows the yield.
        yield return null;

       
    }

    /// <summary>
    /// The last Awake sets instance, and persistence applies only when
    /// unparented.
    /// </summary>
    void Awake()
    {
        instance = this;

        if (transform.parent == null)
        {
            DontDestroyOnLoad(gameObject);
        }

     }

    void Start() {
    }

    void OnKongregateAPILoaded(string userInfoString)
    {
       
    }
}
