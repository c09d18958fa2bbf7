namespace PerformanceMeasuring.GameDebugTools
{
	/// <summary>
	/// Represents an alignment.
	/// </summary>
	[System.Flags]
	public enum Align
	{
		/// <summary>
		/// No alignment.
		/// </summary>
		None = 0,

		/// <summary>
		/// Aligns to left horizontally.
		/// </summary>
		Left = 1,

		/// <summary>
		/// Aligns to right horizontally.
		/// </summary>
		Right = 2,

		/// <summary>
		/// Aligns to the center horizontally.
		/// </summary>
		HorizontalCenter = 4,

		/// <summary>
		/// Aligns to the top vertically.
		/// </summary>
		Top = 8,

		/// <summary>
		/// Aligns to the bottom vertically.
		/// </summary>
		Bottom = 16,

		/// <summary>
		/// Aligns to the center vertically.
		/// </summary>
		VerticalCenter = 32,

		/// <summary>
		/// Aligns to top and left.
		/// </summary>
		TopLeft = Top | Left,

		/// <summary>
		/// Aligns to top and right.
		/// </summary>
		TopRight = Top | Right,

		/// <summary>
		/// Aligns to top and center.
		/// </summary>
		TopCenter = Top | HorizontalCenter,

		/// <summary>
		/// Aligns to bottom and left.
		/// </summary>
		BottomLeft = Bottom | Left,

		BottomRight = Bottom | Right,

		BottomCenter = Bottom | HorizontalCenter,

		/// <summary>
		/// Aligns to center and left.
		/// </summary>
		CenterLeft = Left | VerticalCenter,

		CenterRight = Right | VerticalCenter,

		Center = HorizontalCenter | VerticalCenter,
	}
}
