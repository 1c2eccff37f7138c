using UnityEngine;

namespace DigitalRubyShared
{
	/// <summary>
	/// Called by a gesture recognizer when its state changes
	/// </summary>
	public delegate void GestureHandler(GestureRecognizer gesture);

	/// <summary>
	/// Swipe directions, OR them for several
	/// </summary>
	[System.Flags]
	public enum SwipeGestureRecognizerDirection
	{
		Left = 1,
		Right = 2,
		Down = 4,
		Up = 8
	}

	public abstract partial class GestureTouch
	{
		/// <summary>
		/// Where the touch is now, in window pixels
		/// </summary>
		public Vector2 LocationInWindow { get; protected set; }

		/// <summary>
		/// Where the touch was on the previous update, in window pixels
		/// </summary>
		public Vector2 PreviousLocationInWindow { get; protected set; }
	}

	public abstract partial class GestureRecognizer
	{
		/// <summary>
		/// Nothing to release: the recognizer holds no native resources
		/// </summary>
		public virtual void Dispose()
		{
		}
	}
}
