using UnityEngine;

/// <summary>
/// Button hook for the IDNet portal's leaderboard jmenoTabulky.
/// </summary>
public class IdNet_ZobrazTabulkuTlacitko : MonoBehaviour 
{
    public bool vetsiJeLepsi = true;
    public string jmenoTabulky = "Best score";

    public void Proved()
    {
        if (PlatformyManager._IDNet)
            WebPortal.IdNet.ShowBoard(jmenoTabulky, vetsiJeLepsi);
    }
}
