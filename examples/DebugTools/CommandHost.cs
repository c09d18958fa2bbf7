/*
 * Turns window text input into command lines and runs them. Printable characters build a buffer,
 * and carriage return hands the buffer to ExecuteCommand. ExecuteCommand sends the line to the top
 * pushed executioner if there is one; otherwise it looks up the first word among the registered
 * callbacks. Echo colours text for the OutputWindow service and repeats it to each listener. Draw
 * shows the pending buffer through the DebugManager service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using PerformanceMeasuring.GameDebugTools;

namespace DebugTools
{
    /// <summary>
    /// A minimal command host: typed characters build a line, Enter runs it, and echoes go to the
    /// OutputWindow. Draws the line being typed at the bottom left.
    /// </summary>
    public class CommandHost : DrawableGameComponent, IDebugCommandHost
    {
        /// <summary>
        /// Keys match ignoring case, so "OUTPUT" and "output" find the same callback; registering a
        /// name again replaces its earlier callback.
        /// </summary>
        readonly Dictionary<string, DebugCommandExecute> _commands =
            new Dictionary<string, DebugCommandExecute>(StringComparer.OrdinalIgnoreCase);
        readonly List<IDebugEchoListner> _listeners = new List<IDebugEchoListner>();
        /// <summary>
        /// While this stack is not empty, the most recently pushed executioner receives every
        /// entered line instead of the command table.
        /// </summary>
        readonly Stack<IDebugCommandExecutioner> _executioners = new Stack<IDebugCommandExecutioner>();
        string _input = "";

        public CommandHost(Game game)
            : base(game)
        {
            // Puts this instance in the game's service container under IDebugCommandHost, so it
            // can be fetched by that interface type.
            Game.Services.AddService(typeof(IDebugCommandHost), this);
            Game.Window.TextInput += OnTextInput;
        }

        void OnTextInput(object sender, TextInputEventArgs e)
        {
            if (e.Character == '\r')
            {
                // The buffer is cleared before the line runs, so a callback that draws or reads
                // the input sees an empty line.
                string line = _input;
                _input = "";
                ExecuteCommand(line);
            }
            else if (e.Character == '\b')
                _input = _input.Length > 0 ? _input.Substring(0, _input.Length - 1) : "";
            else if (!char.IsControl(e.Character))
                _input += e.Character;
        }

        public void ExecuteCommand(string command)
        {
            // This check comes before splitting, so an executioner also receives blank lines and
            // lines that are never echoed.
            if (_executioners.Count > 0)
            {
                _executioners.Peek().ExecuteCommand(command);
                return;
            }

            // Runs of spaces collapse: "output  on" gives ["output", "on"]; an empty or all-space
            // line gives no words and returns without an echo.
            string[] words = command.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                return;

            Echo("> " + command);
            DebugCommandExecute callback;
            // The callback receives the words after the first, e.g. "output on" calls the "output"
            // callback with ["on"].
            if (_commands.TryGetValue(words[0], out callback))
                callback(this, words[0], words.Skip(1).ToList());
            else
                EchoError("Unknown command: " + words[0]);
        }

        public void RegisterCommand(string command, string description, DebugCommandExecute callback)
        {
            _commands[command] = callback;
        }

        public void UnregisterCommand(string command)
        {
            _commands.Remove(command);
        }

        public void Echo(string text)
        {
            Echo(DebugCommandMessage.Standard, text);
        }

        public void EchoWarning(string text)
        {
            Echo(DebugCommandMessage.Warning, text);
        }

        public void EchoError(string text)
        {
            Echo(DebugCommandMessage.Error, text);
        }

        public void Echo(DebugCommandMessage messageType, string text)
        {
            // Error maps to red and Warning to yellow; Standard and any other type fall through to
            // white.
            Color color = messageType == DebugCommandMessage.Error ? Color.Red
                : messageType == DebugCommandMessage.Warning ? Color.Yellow : Color.White;
            ((OutputWindow)Game.Services.GetService(typeof(OutputWindow))).Echo(text, color);
            // Listeners get the message type rather than the colour.
            foreach (IDebugEchoListner listener in _listeners)
                listener.Echo(messageType, text);
        }

        public void RegisterEchoListner(IDebugEchoListner listner)
        {
            _listeners.Add(listner);
        }

        public void UnregisterEchoListner(IDebugEchoListner listner)
        {
            _listeners.Remove(listner);
        }

        public void PushExecutioner(IDebugCommandExecutioner executioner)
        {
            _executioners.Push(executioner);
        }

        public void PopExecutioner()
        {
            // Pops must match earlier pushes; Stack.Pop throws InvalidOperationException when the
            // stack is empty.
            _executioners.Pop();
        }

        public override void Draw(GameTime gameTime)
        {
            // Requires the DebugManager service to be registered and its content loaded before the
            // first Draw.
            var debugManager = (DebugManager)Game.Services.GetService(typeof(DebugManager));
            debugManager.SpriteBatch.Begin();
            // The line sits 32 pixels from the left and 32 above the viewport's bottom, with "_"
            // as a cursor.
            debugManager.SpriteBatch.DrawString(debugManager.DebugFont, "> " + _input + "_",
                new Vector2(32, GraphicsDevice.Viewport.Height - 32), Color.White);
            debugManager.SpriteBatch.End();
        }
    }
}
