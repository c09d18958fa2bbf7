using System.Collections.Generic;

namespace PerformanceMeasuring.GameDebugTools
{
	/// <summary>
	/// Defines a method that executes a debug command.
	/// </summary>
	/// <param name="host">The host that holds the executed command.</param>
	/// <param name="command">The executed command.</param>
	/// <param name="arguments">The terms.</param>
	public delegate void DebugCommandExecute(IDebugCommandHost host, string command,
	                                         IList<string> arguments);
}
