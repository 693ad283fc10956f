using UnityEngine;

/// <summary>
/// Button hook for showing achievements; does nothing yet.
/// </summary>
public class IdNet_ZobrazAchievementyTlacitko : MonoBehaviour 
{
    public void Proved()
    {
    }
}
