using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace Sumo
{
    /// <summary>
    /// Records the intent of every player of a match, frame by frame, from Record until Stop.
    /// </summary>
    public class DemoRecorder
    {
        /// <summary>
        /// One player's intent in one frame.
        /// </summary>
        public struct Intent
        {
            public Vector2 Thrust;
            public Vector2 Aim;
            public bool Fire;
            public bool Punch;
        }

        private SumoGame _game;

        public DemoRecorder(SumoGame game)
        {
            _game = game;
        }

        /// <summary>
        /// The recorded frames, each with the intent of the match's players in id order.
        /// </summary>
        public List<Intent[]> Frames { get; } = new List<Intent[]>();

        public DemoRecorderState State { get; private set; }

        public void Stop()
        {
            State = DemoRecorderState.Stopped;
        }

        /// <summary>
        /// Starts a new recording.
        /// </summary>
        public void Record()
        {
            Frames.Clear();
            State = DemoRecorderState.Recording;
        }

        /// <summary>
        /// Adds this frame's intents while recording; the play state calls it after the players
        /// have updated.
        /// </summary>
        public void RecordFrame()
        {
            if( State != DemoRecorderState.Recording )
                return;

            List<Player> players = _game.TeamManager.Players;
            Intent[] frame = new Intent[players.Count];
            for( int i = 0; i < frame.Length; i++ )
            {
                frame[i].Thrust = players[i].Thrust;
                frame[i].Aim = players[i].Aim;
                frame[i].Fire = players[i].Fire;
                frame[i].Punch = players[i].Punch;
            }
            Frames.Add( frame );
        }
    }
}
