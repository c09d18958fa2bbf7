using System;

namespace PerformanceMeasuring.GameDebugTools
{
	/// <summary>
	/// Options for appending numbers to string builders.
	/// </summary>
	[Flags]
	public enum AppendNumberOptions
	{
		/// <summary>
		/// No options are used.
		/// </summary>
		None = 0,

		/// <summary>
		/// Appends a plus sign ('+') for positive numbers.
		/// </summary>
		PositiveSign = 1,

		/// <summary>
		/// Appends a thousend comma (',') to numbers greater than
		/// or equal to 1,000.
		/// </summary>
		NumberGroup = 2,
	}
}
