// Stand-in of the Merge (SyvoNo) headset controller input (not the real SDK): a button press is set by the host and is "down" for the next frame.
using System.Collections.Generic;
using UnityEngine;

namespace Merge
{
    public enum Button
    {
        Left = 0,
        Right = 1,
    }

    public static class MergeInputCardboard
    {
        // Frame in which each pressed button reads as down.
        static readonly Dictionary<Button, int> downFrame = new Dictionary<Button, int>();

        // The host's input: the button goes down in the next frame, as Input's presses do.
        public static void Press(Button button)
        {
            downFrame[button] = Time.frameCount + 1;
        }

        public static bool GetInputDown(Button button)
        {
            int frame;
            return downFrame.TryGetValue(button, out frame) && frame == Time.frameCount;
        }
    }
}
