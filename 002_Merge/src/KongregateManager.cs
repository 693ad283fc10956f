using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Singleton twin of Kongregate_System: loads the portal's API and sends statistics on the Kongregate platform.
/// </summary>
public class KongregateManager : MonoBehaviour
{


    public static KongregateManager instance;

    public void PosliNaServer(string jmenoStatistiky, int hodnotaStatistiky)
    {
        StartCoroutine(PosliNaServerCekej(jmenoStatistiky, hodnotaStatistiky));
    }

    IEnumerator PosliNaServerCekej(string jmenoStatistiky, int hodnotaStatistiky)
    {
        yield return null;

        if (PlatformyManager._kongregate)
            WebPortal.Kongregate.Submit(jmenoStatistiky, hodnotaStatistiky);
    }

    /// <summary>
    /// Same singleton rule: the last Awake sets instance, and persistence applies only when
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
        if (PlatformyManager._kongregate)
            WebPortal.Kongregate.Init(gameObject.name, OnKongregateAPILoaded);
    }

    void OnKongregateAPILoaded(string userInfoString)
    {
        print("Kongregate: API nacteno " + userInfoString);
    }
}
