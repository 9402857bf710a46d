// Stand-ins for two store assets that the scene uses and no registry serves: the follow camera,
// which the game only turns on and off, and the minimap icon.
using UnityEngine;

public class RCCCarCamera : MonoBehaviour
{
}

public class bl_MiniMapItem : MonoBehaviour
{
    /// <summary>The Transform that the icon's arrow points at.</summary>
    public Transform Target;
}
