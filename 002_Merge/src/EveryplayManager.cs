using UnityEngine;

/// <summary>
/// Records the run with Everyplay when the player switched recording on (PlayerPrefs "everyplay"
/// set to 1 by EveryplayToggle) and the device supports it.
/// </summary>
public class EveryplayManager : MonoBehaviour
{
    public void Nahravej()
    {
        if (PlayerPrefs.GetInt("everyplay") == 1 && Everyplay.IsSupported())
        {
            Everyplay.StartRecording();
            print("Everyplay: Nahravam");
        }
    }

    public void Stop()
    {
        if (Everyplay.IsRecording())
        {
            Everyplay.StopRecording();
            print("Everyplay: Konec nahravani");
        }
    }

    /// <summary>
    /// PanelManager calls this when a panel pauses the game.
    /// </summary>
    public void Pauza()
    {
        if (Everyplay.IsRecording() && !Everyplay.IsPaused())
        {
            Everyplay.PauseRecording();
            print("Everyplay: Pauza");
        }
    }

    public void Pokracuj()
    {
        if (Everyplay.IsRecording() && Everyplay.IsPaused())
        {
            Everyplay.ResumeRecording();
            print("Everyplay: Pokracuji");
        }
    }

    /// <summary>
    /// Attaches the score to the recording; call it before Stop.
    /// </summary>
    public void MetadataPoslani(int skore)
    {
        if (Everyplay.IsRecording())
        {
            Everyplay.SetMetadata("score", skore);
        }
    }
}
