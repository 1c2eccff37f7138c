using System;

namespace DigitalRubyShared
{
	/// <summary>
	/// Basic touch class, use LocationInWindow for position
	/// </summary>
	public abstract partial class GestureTouch : IEquatable<GestureTouch>
	{
		private readonly float id;

		/// <summary>
		/// Equals method
		/// </summary>
		/// <param name="other">Other object to compare to.</param>
		/// <returns>True if equal, false if not.</returns>
		public bool Equals(GestureTouch other)
		{
			// Compares the id and both window positions. A null argument throws rather than
			// returning false.
			return (id == other.id && PreviousLocationInWindow.Equals(other.PreviousLocationInWindow) && LocationInWindow.Equals(other.LocationInWindow));
		}
	}
}
