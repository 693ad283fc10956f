// Stand-in of the Google VR (Cardboard) SDK components (not the real plugin): GvrViewer turns the
// device's gyro into the rotation of its child "Head", its trigger is a tap on the screen (or a
// click), and recentering is counted.
using System.Linq;
using UnityEngine;

public class GvrViewer : MonoBehaviour
{
    // How many times the head tracking was recentered.
    public static int RecenterCount;

    // The viewer's trigger was pulled this frame: a touch that began or a click, from the host's input.
    public bool Triggered
    {
        get { return Input.GetMouseButtonDown(0) || Input.touches.Any(t => t.phase == TouchPhase.Began); }
    }

    public void Recenter()
    {
        RecenterCount++;
    }

    // Head tracking: the gyro's attitude, from its right-handed axes into Unity's left-handed ones.
    void Update()
    {
        Transform head = transform.Find("Head");
        Quaternion q = Input.gyro.attitude;
        if (head != null) head.localRotation = new Quaternion(q.x, q.y, -q.z, -q.w);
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
