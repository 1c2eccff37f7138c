namespace DigitalRubyShared
{
	/// <summary>
	/// Rotate* gesture recognizer - works with multiple fingers - consider this an example of how to make a gesture recognizer
	/// override Update for Unity
	/// </summary>
	public class RotateGestureRecognizer : GestureRecognizer
	{
		/// <summary>
		/// Event that is fired as the rotation angle changes
		/// </summary>
		public event GestureHandler RotateAngleChanged;
	}
}
