/*
 * Sends an OnClickTlacitko event naming this GameObject when Proved runs.
 */
using UnityEngine;

public class UnityAnalyticsTlacitko : MonoBehaviour
{
    public void Proved()
    {
        UnityAnalyticsManager.instance.Udalost("OnClickTlacitko", gameObject.name.ToString(), "Kliknuto");
    }
}
