namespace PerformanceMeasuring.GameDebugTools
{
	/// <summary>
	/// Interface for a class that listens for echo messages.
	/// </summary>
	public interface IDebugEchoListner
	{
        /// <summary>
        /// Echoes the given message type and text.
        /// </summary>
        /// <param name="messageType">The type of message.</param>
        /// <param name="text">The text.</param>
        void Echo(DebugCommandMessage messageType, string text);
	}
}
