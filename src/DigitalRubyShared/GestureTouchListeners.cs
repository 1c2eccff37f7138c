#region Using Directives

using UnityEngine;
using DigitalRubyShared;

#endregion Using Directives

namespace DigitalRubyShared
{
    /// <summary>
    /// Component script placeholder for gesture touch listeners
    /// </summary>
    [AddComponentMenu("Gesture/GestureTouchListeners")]
    public class GestureTouchListeners : MonoBehaviour
    {
    }
}
