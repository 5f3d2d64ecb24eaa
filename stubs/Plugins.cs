// Stand-ins for the asset-store plug-ins the game uses: ControlFreak2's CF2Input, which with no touch
// controls reads the engine's Input, and the HUD and weapon scripts whose types the game names.
using UnityEngine;

namespace ControlFreak2
{
    public static class CF2Input
    {
        public static float GetAxis(string axisName) => Input.GetAxis(axisName);
        public static bool GetKey(KeyCode key) => Input.GetKey(key);
    }
}

public class bl_HudManager : MonoBehaviour
{
    public Transform LocalPlayer;
}

public class PlayerWeapons : MonoBehaviour
{
}
