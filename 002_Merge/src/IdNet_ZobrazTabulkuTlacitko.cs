using UnityEngine;

/// <summary>
/// Button hook for a leaderboard; the fields are not read yet.
/// </summary>
public class IdNet_ZobrazTabulkuTlacitko : MonoBehaviour 
{
    public bool vetsiJeLepsi = true;
    public string jmenoTabulky = "Best score";

    public void Proved()
    {
    }
}
