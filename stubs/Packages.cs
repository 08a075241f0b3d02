// Stand-ins for the Unity packages the scripts use beside the engine, none of which is served here:
// FMOD for Unity (FMODUnity), Cinemachine, Unity UI (UnityEngine.UI) and TextMeshPro (TMPro).
using UnityEngine;

namespace FMODUnity
{
    public struct EventReference
    {
        public string Path;
    }

    public static class RuntimeManager
    {
        // There is no sound device here: a play is printed with its event and position.
        public static void PlayOneShot(EventReference eventReference, Vector3 position) =>
            Console.WriteLine("FMOD: " + eventReference.Path + " at " + position);
    }
}

namespace Cinemachine
{
    public class CinemachineVirtualCamera : MonoBehaviour
    {
        public int Priority;
    }
}

namespace UnityEngine.UI
{
    public class MaskableGraphic : MonoBehaviour { }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.UI.MaskableGraphic
    {
        public string text;
    }
}
