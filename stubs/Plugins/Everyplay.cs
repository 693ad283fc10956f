// Stand-in of the Everyplay SDK (not the real plugin): keeps the recording state in memory.

public static class Everyplay
{
    // Setting for the host and tests: whether this device can record.
    public static bool Supported = true;

    static bool recording;
    static bool paused;

    public static bool IsSupported()
    {
        return Supported;
    }

    public static void StartRecording()
    {
        if (!Supported || recording)
            return;
        recording = true;
        paused = false;
    }

    public static void StopRecording()
    {
        if (!recording)
            return;
        recording = false;
        paused = false;
    }

    public static void PauseRecording()
    {
        if (recording) paused = true;
    }

    public static void ResumeRecording()
    {
        if (recording) paused = false;
    }

    public static bool IsRecording()
    {
        return recording;
    }

    public static bool IsPaused()
    {
        return recording && paused;
    }

    public static void SetMetadata(string key, object value)
    {
    }

    // Forgets the recording state (for tests).
    public static void Reset()
    {
        recording = false;
        paused = false;
    }
}
