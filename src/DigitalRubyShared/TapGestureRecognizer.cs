namespace DigitalRubyShared
{
	/// <summary>
	/// Simple gesture recognizer for tapping - works with mouse down or touch down - consider this an example of how to make a gesture recognizer
	/// override Update for Unity
	/// </summary>
	public class TapGestureRecognizer : GestureRecognizer
	{
	}
}
