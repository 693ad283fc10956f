using UnityEngine;

/// <summary>
/// Button hook for showing the IDNet portal's achievements.
/// </summary>
public class IdNet_ZobrazAchievementyTlacitko : MonoBehaviour 
{
    public void Proved()
    {
        if (PlatformyManager._IDNet)
            WebPortal.IdNet.Show("achievements");
    }
}
