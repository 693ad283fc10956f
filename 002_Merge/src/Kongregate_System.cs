using UnityEngine;

/// <summary>
/// Persists across scenes; on the Kongregate platform it loads the portal's API and sends statistics.
/// </summary>
public class Kongregate_System : MonoBehaviour
{
    public void PosliNaServer(string jmenoStatistiky, int hodnotaStatistiky)
    {
        if (PlatformyManager._kongregate)
            WebPortal.Kongregate.Submit(jmenoStatistiky, hodnotaStatistiky);
    }

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        if (PlatformyManager._kongregate)
            WebPortal.Kongregate.Init(gameObject.name, OnKongregateAPILoaded);
    }

    void OnKongregateAPILoaded(string userInfoString)
    {
        print("Kongregate: API nacteno " + userInfoString);
    }
}
