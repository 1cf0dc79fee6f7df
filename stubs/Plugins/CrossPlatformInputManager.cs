// Stand-in for the standard assets' cross-platform input: axes come from the engine's input.
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        public static float GetAxis(string name)
        {
            return Input.GetAxis(name);
        }
    }
}
