using UnityEngine;

namespace UnityToolbag
{
    /// <summary>
    /// Attribute for exposing the sorting layer property in the inspector.
    /// </summary>
    public class SortingLayerAttribute : PropertyAttribute
    {
    }

    /// <summary>
    /// Component that displays sorting layer.
    /// </summary>
    [AddComponentMenu("UnityToolbag/Sorting Layer Exposed")]
    public class SortingLayerExposed : MonoBehaviour
    {
    }
}
