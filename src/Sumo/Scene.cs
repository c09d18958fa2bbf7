using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Sumo
{
    public class Scene
    {
        public List<Actor> Actors { get; } = new List<Actor>();

        public Arena Arena { get; private set; }

        /// <summary>
        /// Starts a match: initialises the arena and spawns a ship for each of the TeamManager's
        /// players.
        /// </summary>
        public void BeginMatch()
        {
        }

        public void EndMatch()
        {
        }

        private SumoGame _game;

        public Scene(SumoGame game)
        {
            _game = game;
        }

        public void Update(GameTime gameTime)
        {
        }

        public void Draw()
        {
        }

        public Vector2 MinActorPosition { get; set; }

        public Vector2 MaxActorPosition { get; set; }

        public int MaxParticles { get; set; }

        public int PowerupCount { get; set; }

        public void AddActor(Actor actor)
        {
            throw new NotImplementedException();
        }

        public void AddNonDeterministicActor(Actor actor)
        {
            throw new NotImplementedException();
        }

        public void CreateScoreBonusLabel(Vector2 position, int score, int playerId)
        {
            throw new NotImplementedException();
        }

        public void KillParticles()
        {
            throw new NotImplementedException();
        }

        public Particle NextParticle()
        {
            throw new NotImplementedException();
        }

        public bool PowerupExistsAtLocation(Vector2 position)
        {
            throw new NotImplementedException();
        }

        public void RemoveAllActors()
        {
            throw new NotImplementedException();
        }
    }
}
