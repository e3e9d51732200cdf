// Stand-in for the ControlFreak2 input asset: the calls the scripts make, and the host's side
// (Press, Hold, Release, Mouse) with which the example and the tests play the player's part.
using System.Collections.Generic;
using UnityEngine;

namespace ControlFreak2
{
    public static class CF2Input
    {
        static Dictionary<string, int> pressedFor = new Dictionary<string, int>();
        static HashSet<string> held = new HashSet<string>();
        static int mouseFrame;
        static float mouseX, mouseY;

        public static float GetAxis(string name) => mouseFrame != Engine.frame ? 0 : name == "Mouse X" ? mouseX : mouseY;
        public static bool GetButton(string name) => held.Contains(name) || GetButtonDown(name);
        public static bool GetButtonDown(string name) => pressedFor.TryGetValue(name, out int frame) && frame == Engine.frame;
        public static bool GetKeyDown(KeyCode key) => GetButtonDown(key.ToString());

        // A press, and a move of the mouse, count for the next frame.
        public static void Press(string name) => pressedFor[name] = Engine.frame + 1;
        public static void Hold(string name)
        {
            held.Add(name);
            Press(name);
        }
        public static void Release(string name) => held.Remove(name);
        public static void Mouse(float dx, float dy)
        {
            mouseFrame = Engine.frame + 1;
            mouseX = dx;
            mouseY = dy;
        }
    }

    public static class CFCursor
    {
        public static bool visible = true;
    }

    public static class CFScreen
    {
        public static bool lockCursor;
    }
}
