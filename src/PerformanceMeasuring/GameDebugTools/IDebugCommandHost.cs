namespace PerformanceMeasuring.GameDebugTools
{
	/// <summary>
	/// Represents an debug command container.
	/// </summary>
	public interface IDebugCommandHost : IDebugEchoListner, IDebugCommandExecutioner
	{
        /// <summary>
        /// Registers a new debug command.
        /// </summary>
        /// <param name="command">The command text.</param>
        /// <param name="description">The description of the command.</param>
        /// <param name="callback">The method that gets called when the command is executed.</param>
        void RegisterCommand(string command, string description,
                             DebugCommandExecute callback);

		/// <summary>
		/// Unregisters the given debug command,
		/// so it will not be used ever again.
		/// </summary>
		/// <param name="command">The command to unregister.</param>
		void UnregisterCommand(string command);

		/// <summary>
		/// Echoes text from the given instance.
		/// </summary>
		/// <param name="text">The text to echo.</param>
		void Echo(string text);

		/// <summary>
		/// Echoes text from the given instance.
		/// </summary>
		/// <param name="text">The text to echo.</param>
		void EchoWarning(string text);

		/// <summary>
		/// Echoes text from the given instance.
		/// </summary>
		/// <param name="text">The text to echo.</param>
		void EchoError(string text);

		/// <summary>
		/// Registers an echo listner object.
		/// The object will get echo notifications from this object.
		/// </summary>
		/// <param name="listner">The listner object to register.</param>
		void RegisterEchoListner(IDebugEchoListner listner);

		/// <summary>
		/// Unregisters the given echo listner,
		/// so it will not be used ever again.
		/// </summary>
		/// <param name="listner">The listnet object to unregister.</param>
		void UnregisterEchoListner(IDebugEchoListner listner);

		/// <summary>
		/// Pushes a command executioner object onto the execution stack.
		/// </summary>
		/// <param name="executioner">the command executioner object to bush.</param>
		void PushExecutioner(IDebugCommandExecutioner executioner);

		/// <summary>
		/// Pops the top item from the command execution stack.
		/// </summary>
        void PopExecutioner();
	}
}
