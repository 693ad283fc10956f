// Stand-in of the Google VR (Cardboard) SDK components (not the real plugin): GvrViewer's trigger is set by the host, recentering is counted.
using UnityEngine;

public class GvrViewer : MonoBehaviour
{
    // How many times the head tracking was recentered.
    public static int RecenterCount;

    static GvrViewer instance;

    public static GvrViewer Instance
    {
        get
        {
            if (instance == null) instance = FindObjectOfType<GvrViewer>();
            return instance;
        }
    }

    // The viewer's trigger was pressed this frame: set by the host's input before the frame, cleared after it.
    public bool Triggered { get; set; }

    public void Recenter()
    {
        RecenterCount++;
    }

    void Awake()
    {
        if (instance == null) instance = this;
    }

    void LateUpdate()
    {
        Triggered = false;
    }

    void OnDestroy()
    {
        if (instance == this) instance = null;
    }
}

// Marks the gaze cursor object under the VR camera.
public class GvrReticle : MonoBehaviour
{
}

// The stereo rig's controller: directRender renders the eyes straight to the screen.
public class StereoController : MonoBehaviour
{
    public bool directRender = true;
}
