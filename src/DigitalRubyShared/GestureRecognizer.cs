using System;

namespace DigitalRubyShared
{
	/// <summary>
	/// Base class for touch gesture recognition
	/// Derive from this class and implement the necessary code for a new gesture type
	/// Override Update() for processing updated touches
	/// </summary>
	public abstract partial class GestureRecognizer : IDisposable
	{
	}
}
