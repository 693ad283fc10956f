using UnityEngine;

/// <summary>
/// Persists across scenes; the statistic and API hooks are empty.
/// </summary>
public class Kongregate_System : MonoBehaviour
{
    public void PosliNaServer(string jmenoStatistiky, int hodnotaStatistiky)
    {
    }

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
    }

    void OnKongregateAPILoaded(string userInfoString)
    {
    }
}
