namespace DigitalRubyShared
{
	/// <summary>
	/// Recognizes up/down/left/right swipes
	/// </summary>
	public class SwipeGestureRecognizer : GestureRecognizer
	{
		/// <summary>
		/// Optional timeout after an onDelegate to process another one, in seconds
		/// </summary>
		public float GestureCoolDown { get; set; }

		/// <summary>
		/// Directions the gesture must be to start, defaults up/down/left/right. OR
		/// for multiple.
		/// </summary>
		public SwipeGestureRecognizerDirection Directions { get; set; }

		/// <summary>
		/// Time of the last recognised swipe, used with GestureCoolDown to space out swipes.
		/// </summary>
		private float lastTime;
	}
}
