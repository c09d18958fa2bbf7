using System;
using System.IO;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Sumo.Tests
{
    /// <summary>
    /// The one SumoGame of the test run, started as Program starts it (MonoGame allows one Game a
    /// process) and stepped a frame at a time. Its saves go to a fresh folder.
    /// </summary>
    public class GameFixture : IDisposable
    {
        public SumoGame Game { get; private set; }

        public GameFixture()
        {
            Environment.SetEnvironmentVariable("SUMO_SAVE_DIR", Path.Combine(Path.GetTempPath(), "sumo-tests-" + Guid.NewGuid().ToString("N")));
            Directory.SetCurrentDirectory(AppContext.BaseDirectory);
            Game = new SumoGame();
            Game.RunOneFrame();
        }

        /// <summary>
        /// Runs the game for a number of frames.
        /// </summary>
        public void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++)
                Game.RunOneFrame();
        }

        /// <summary>
        /// Presses and releases a key, as the keyboard does over two updates of the menus.
        /// </summary>
        public void Press(Keys key)
        {
            InputHelper.SetKeyboard(new KeyboardState(key));
            Game.MenuManager.Update();
            InputHelper.SetKeyboard(new KeyboardState());
            Game.MenuManager.Update();
        }

        /// <summary>
        /// Calls a private method, such as a menu's handler of a button.
        /// </summary>
        public static void Invoke(object target, string method, params object[] arguments)
        {
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, arguments);
        }

        /// <summary>
        /// Calls a private click handler as its button does.
        /// </summary>
        public static void Click(object target, string handler)
        {
            Invoke(target, handler, null, EventArgs.Empty);
        }

        /// <summary>
        /// Reads a private field, declared on the object's class or on one it derives from.
        /// </summary>
        public static T Field<T>(object target, string name)
        {
            Type type = target.GetType();
            while (type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic) == null)
                type = type.BaseType;
            return (T)type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
        }

        public void Dispose()
        {
            Game.Dispose();
        }
    }

    [CollectionDefinition("Game")]
    public class GameCollection : ICollectionFixture<GameFixture>
    {
    }
}
