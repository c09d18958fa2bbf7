namespace PerformanceMeasuring.GameDebugTools
{
	/// <summary>
	/// Specifies the message type.
	/// </summary>
	public enum DebugCommandMessage
	{
		/// <summary>
		/// The message is a standard message.
		/// </summary>
		Standard = 1,
		
		/// <summary>
		/// The message is an error.
		/// </summary>
		Error = 2,

		/// <summary>
		/// The message is a warning.
		/// </summary>
		Warning = 3,
	}
}
