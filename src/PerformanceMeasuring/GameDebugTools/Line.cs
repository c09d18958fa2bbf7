using Microsoft.Xna.Framework;

namespace PerformanceMeasuring.GameDebugTools
{
	/// <summary>
	/// Represents a line of text and its color.
	/// </summary>
	public struct Line
	{
		/// <summary>
		/// The color of the text.
		/// </summary>
		public Color Color;

		/// <summary>
		/// The text.
		/// </summary>
		public string Text;
	}
}
