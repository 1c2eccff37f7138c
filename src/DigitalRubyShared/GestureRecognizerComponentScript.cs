#region Using Directives

using UnityEngine;

#endregion Using Directives

namespace DigitalRubyShared
{
	/// <summary>
	/// Component script placeholder for gesture handling
	/// </summary>
	[AddComponentMenu("Gesture/CharacterManager")]
	public class GestureRecognizerComponentScript : MonoBehaviour
	{
    }
}
