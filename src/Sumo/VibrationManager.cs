using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Sumo
{
    /// <summary>
    /// Shakes the players' game pads: each vibration starts at its amount and fades to nothing over
    /// its duration in updates; the stronger one wins when two overlap. Nothing shakes while the
    /// Vibration setting is off, or for a bot or a mouse player.
    /// </summary>
    public class VibrationManager
    {
        private const int Pads = 4;

        private SumoGame _game;

        /// <summary>
        /// Per pad, for the left (0) and right (1) motor: the starting amount, the updates left and
        /// the whole duration.
        /// </summary>
        private readonly float[,] _amounts = new float[Pads, 2];
        private readonly int[,] _ticksLeft = new int[Pads, 2];
        private readonly int[,] _durations = new int[Pads, 2];

        /// <summary>
        /// The motor speeds last sent to each pad, so a pad is only told of a change.
        /// </summary>
        private readonly Vector2[] _sent = new Vector2[Pads];

        public VibrationManager(SumoGame game)
        {
            _game = game;
        }

        public void Update()
        {
            bool enabled = _game.EnvironmentSettings.Vibration;

            for (int pad = 0; pad < Pads; pad++)
            {
                Vector2 speeds = enabled ? new Vector2(Level(pad, 0), Level(pad, 1)) : Vector2.Zero;

                for (int motor = 0; motor < 2; motor++)
                {
                    if (_ticksLeft[pad, motor] > 0)
                    {
                        _ticksLeft[pad, motor]--;
                    }
                }

                if (speeds != _sent[pad])
                {
                    GamePad.SetVibration((PlayerIndex)pad, speeds.X, speeds.Y);
                    _sent[pad] = speeds;
                }
            }
        }

        /// <summary>
        /// Shakes the heavy left motor of the player's pad (amount 0 to 1, duration in updates).
        /// </summary>
        public void AddLeftVibration(int playerId, float amount, int duration)
        {
            AddVibration(playerId, 0, amount, duration);
        }

        /// <summary>
        /// The speed a motor runs at now, 0 to 1.
        /// </summary>
        private float Level(int pad, int motor)
        {
            if (_ticksLeft[pad, motor] <= 0)
            {
                return 0.0f;
            }

            return _amounts[pad, motor] * _ticksLeft[pad, motor] / _durations[pad, motor];
        }

        private void AddVibration(int playerId, int motor, float amount, int duration)
        {
            Player player = _game.GetPlayer(playerId);
            if (player == null || player.BotProfile != null || player.ControlType == ControlType.Mouse || duration <= 0)
            {
                return;
            }

            int pad = (int)player.PlayerIndex;
            amount = MathHelper.Clamp(amount, 0.0f, 1.0f);
            if (amount >= Level(pad, motor))
            {
                _amounts[pad, motor] = amount;
                _ticksLeft[pad, motor] = duration;
                _durations[pad, motor] = duration;
            }
        }
    }
}
