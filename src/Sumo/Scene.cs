using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Sumo
{
    /// <summary>
    /// The world: the arena of the match, its actors, the cosmetic actors (particle systems,
    /// effects, score labels) kept apart from the match's own, the shared particle pool and the
    /// screen flash. Each update steps every actor (Update), collides the match's actors, moves
    /// them (Move), keeps them inside the arena walls and drops the inactive ones.
    /// </summary>
    public class Scene
    {
        /// <summary>
        /// Updates a dead ship waits before it comes back at its spawn point.
        /// </summary>
        public const int RespawnTicks = 120;

        /// <summary>
        /// Which collision categories hit which: the first of each pair gets OnCollision with the
        /// second as collider.
        /// </summary>
        private static readonly ActorType[,] CollisionMap =
        {
            { ActorType.BoxingGlove, ActorType.Ship },
            { ActorType.Bullet, ActorType.Ship },
            { ActorType.Powerup, ActorType.Ship },
            { ActorType.Ship, ActorType.Ship }
        };

        private SumoGame _game;

        private readonly List<Actor> _nonDeterministicActors = new List<Actor>();

        private readonly Particle[] _particles = new Particle[2048];

        private int _nextParticle;

        private ScreenFlash _screenFlash;

        public Scene(SumoGame game)
        {
            _game = game;
            for (int i = 0; i < _particles.Length; i++)
                _particles[i] = new Particle();
        }

        /// <summary>
        /// The match's actors: ships, gloves, labels, bullets and powerups.
        /// </summary>
        public List<Actor> Actors { get; } = new List<Actor>();

        /// <summary>
        /// The cosmetic actors, kept out of collisions and of anything a match's outcome reads.
        /// </summary>
        public List<Actor> NonDeterministicActors
        {
            get { return _nonDeterministicActors; }
        }

        public Arena Arena { get; private set; }

        public Vector2 MinActorPosition { get; private set; }

        public Vector2 MaxActorPosition { get; private set; }

        public int MaxParticles
        {
            get { return _particles.Length; }
        }

        public bool MatchRunning
        {
            get { return Arena != null && Arena.IsActive; }
        }

        public int PowerupCount
        {
            get
            {
                int count = 0;
                foreach (Actor actor in Actors)
                {
                    if (actor.Active && actor.ActorType == ActorType.Powerup)
                        count++;
                }
                return count;
            }
        }

        public ScreenFlash ScreenFlash
        {
            get { return _screenFlash; }
        }

        /// <summary>
        /// Starts a match: initialises the arena and spawns a ship for each of the TeamManager's
        /// players.
        /// </summary>
        public void BeginMatch()
        {
            RemoveAllActors();
            KillParticles();

            if (Arena == null)
                Arena = new Arena(_game);
            Arena.Initialise();

            foreach (Player player in _game.TeamManager.Players)
            {
                Ship ship = (Ship)_game.ActorFactory.Create(ActorClass.Ship);
                ship.Join(player, Arena.GetSpawnPoint(player.PlayerId));
                AddActor(ship);
                player.Ship = ship;
            }
            UpdateActorBounds();
        }

        public void EndMatch()
        {
            RemoveAllActors();
            KillParticles();
            if (Arena != null)
                Arena.Deactivate();
        }

        public void Update(GameTime gameTime)
        {
            if (MatchRunning)
                Arena.Update();

            UpdateActors(Actors, true, gameTime);
            UpdateActors(_nonDeterministicActors, false, gameTime);

            foreach (Particle particle in _particles)
                particle.Update();

            if (MatchRunning)
                RespawnShips();

            if (_screenFlash != null)
            {
                _screenFlash.Colour = _screenFlash.Colour - _screenFlash.ColourDelta;
                _screenFlash.Duration--;
                if (_screenFlash.Duration <= 0)
                    _screenFlash = null;
            }

            UpdateActorBounds();
        }

        private void UpdateActors(List<Actor> actors, bool collide, GameTime gameTime)
        {
            // Actors added while stepping are appended and stepped in the same pass.
            for (int i = 0; i < actors.Count; i++)
                actors[i].Update(gameTime);

            if (collide)
                Collide(actors);

            // Free actors move first, so the owned ones follow where their owners went.
            for (int i = 0; i < actors.Count; i++)
            {
                if (actors[i].Owner == null)
                    actors[i].Move();
            }
            for (int i = 0; i < actors.Count; i++)
            {
                if (actors[i].Owner != null)
                    actors[i].Move();
            }

            if (MatchRunning)
            {
                for (int i = 0; i < actors.Count; i++)
                {
                    if (actors[i].Active)
                        Arena.ConstrainActor(actors[i]);
                }
            }

            actors.RemoveAll(actor => !actor.Active);
        }

        /// <summary>
        /// Tests each pair that the collision map joins, sweeping both circles along this update's
        /// velocities, and tells the hitter at which fraction of the update they touched.
        /// </summary>
        private void Collide(List<Actor> actors)
        {
            for (int i = 0; i < actors.Count; i++)
            {
                for (int j = i + 1; j < actors.Count; j++)
                {
                    Actor a = actors[i];
                    Actor b = actors[j];
                    if (a.IsHidden || a.CollisionMask == -1)
                        break;
                    if (b.IsHidden || b.CollisionMask == -1)
                        continue;

                    CollisionMapRouter route = Route(a.CollisionMask, b.CollisionMask);
                    float time;
                    if (route == CollisionMapRouter.NoMatch || !SweptCirclesIntersect(a, b, out time))
                        continue;

                    if (route == CollisionMapRouter.Actor1HitsActor2)
                        a.Collide(b, time);
                    else
                        b.Collide(a, time);
                }
            }
        }

        public static CollisionMapRouter Route(int mask1, int mask2)
        {
            for (int i = 0; i < CollisionMap.GetLength(0); i++)
            {
                int hitter = 1 << (int)CollisionMap[i, 0];
                int target = 1 << (int)CollisionMap[i, 1];
                if (mask1 == hitter && mask2 == target)
                    return CollisionMapRouter.Actor1HitsActor2;
                if (mask2 == hitter && mask1 == target)
                    return CollisionMapRouter.Actor2HitsActor1;
            }
            return CollisionMapRouter.NoMatch;
        }

        /// <summary>
        /// The first time in 0..1 at which the two circles, moving by their velocities, touch; 0
        /// when they already overlap.
        /// </summary>
        public static bool SweptCirclesIntersect(Actor a, Actor b, out float time)
        {
            time = 0.0f;
            Vector2 p = a.Position - b.Position;
            Vector2 d = a.Velocity - b.Velocity;
            float r = a.PhysicsData.CollisionRadius + b.PhysicsData.CollisionRadius;
            float c = p.LengthSquared() - r * r;
            if (c <= 0.0f)
                return true;

            float qa = d.LengthSquared();
            float qb = 2.0f * Vector2.Dot(p, d);
            float discriminant = qb * qb - 4.0f * qa * c;
            if (qa == 0.0f || qb >= 0.0f || discriminant < 0.0f)
                return false;

            time = (-qb - (float)Math.Sqrt(discriminant)) / (2.0f * qa);
            return time <= 1.0f;
        }

        private void RespawnShips()
        {
            foreach (Player player in _game.TeamManager.Players)
            {
                Ship ship = player.Ship;
                if (ship != null && !ship.Active && ++ship.RespawnTicks >= RespawnTicks)
                {
                    ship.Respawn(Arena.GetSpawnPoint(player.PlayerId));
                    AddActor(ship);
                }
            }
        }

        /// <summary>
        /// The bounds of the ships in play, which the game camera frames.
        /// </summary>
        private void UpdateActorBounds()
        {
            bool found = false;
            Vector2 min = Vector2.Zero;
            Vector2 max = Vector2.Zero;
            foreach (Actor actor in Actors)
            {
                if (actor.ActorType != ActorType.Ship || !actor.Active)
                    continue;
                min = found ? Vector2.Min(min, actor.Position) : actor.Position;
                max = found ? Vector2.Max(max, actor.Position) : actor.Position;
                found = true;
            }
            if (found)
            {
                MinActorPosition = min;
                MaxActorPosition = max;
            }
        }

        public void Draw()
        {
            bool anyParticle = Array.Exists(_particles, p => p.Active);
            if (!MatchRunning && Actors.Count == 0 && _nonDeterministicActors.Count == 0 && !anyParticle && _screenFlash == null)
                return;

            if (MatchRunning)
                Arena.Draw(1.0f);

            BasicEffect effect = (BasicEffect)_game.EffectManager.GetEffect("BasicEffect");
            effect.World = Matrix.Identity;
            effect.View = _game.ViewMatrix;
            effect.Projection = _game.ProjectionMatrix;

            WorldSpriteBatch batch = _game.WorldSpriteBatch;
            batch.Begin(effect);
            foreach (Actor actor in Actors)
                actor.Draw(batch, 1.0f);
            foreach (Actor actor in _nonDeterministicActors)
                actor.Draw(batch, 1.0f);
            batch.End();

            // Effects draw into the pool as well, so the particles go last.
            if (anyParticle || _nonDeterministicActors.Count > 0)
            {
                batch.Begin(effect);
                foreach (Particle particle in _particles)
                {
                    if (particle.Active)
                        particle.Draw(batch);
                }
                batch.End();
            }

            if (_screenFlash != null)
            {
                effect.TextureEnabled = false;
                _game.QuadBatch.Begin(effect);
                _game.QuadBatch.Draw(new QuadStruct(Vector2.Zero, 0.1f, new Vector2(100, 60), 0.0f), _screenFlash.Colour.ToColor(), RenderState.Transparent);
                _game.QuadBatch.End();
                effect.TextureEnabled = true;
            }
        }

        public void AddActor(Actor actor)
        {
            Actors.Add(actor);
            actor.AddedToScene(this);
        }

        /// <summary>
        /// Adds a cosmetic actor, which is stepped and drawn but never collides; it also runs when
        /// no match does (the title screen's fireworks).
        /// </summary>
        public void AddNonDeterministicActor(Actor actor)
        {
            _nonDeterministicActors.Add(actor);
            actor.AddedToScene(this);
        }

        /// <summary>
        /// Starts a particle system from the named template at a position, tinted for a player
        /// (-1 for none).
        /// </summary>
        public void AddParticleSystem(string templateName, Vector2 position, float lifetime, int playerId, Colour tint)
        {
            ParticleSystem particleSystem = (ParticleSystem)_game.ActorFactory.Create(ActorClass.ParticleSystem);
            particleSystem.Template = _game.ParticleSystemTemplateManager.GetTemplate(templateName);
            particleSystem.Lifetime = lifetime;
            particleSystem.Position = position;
            particleSystem.PlayerId = playerId;
            particleSystem.Tint = tint;
            AddNonDeterministicActor(particleSystem);
        }

        public void CreateScoreBonusLabel(Vector2 position, int score, int playerId)
        {
            ScoreBonusLabel label = (ScoreBonusLabel)_game.ActorFactory.Create(ActorClass.ScoreBonusLabel);
            label.Position = position;
            label.PlayerId = playerId;
            label.SetScore(score);
            Player player = _game.GetPlayer(playerId);
            if (player != null && player.Ship != null)
                label.Tint = player.Ship.Tint;
            AddNonDeterministicActor(label);
        }

        /// <summary>
        /// Shows a flash over the scene, its strength scaled by the ScreenFlash setting.
        /// </summary>
        public void Flash(ScreenFlash screenFlash)
        {
            float amount = _game.EnvironmentSettings.ScreenFlash;
            if (amount <= 0.0f)
                return;
            screenFlash.Colour.A *= amount;
            screenFlash.ColourDelta.A *= amount;
            _screenFlash = screenFlash;
        }

        public void KillParticles()
        {
            foreach (Particle particle in _particles)
                particle.Active = false;
        }

        /// <summary>
        /// Walks the pool one particle at a time, wrapping at the end.
        /// </summary>
        public Particle NextParticle()
        {
            Particle particle = _particles[_nextParticle];
            _nextParticle = (_nextParticle + 1) % _particles.Length;
            return particle;
        }

        /// <summary>
        /// The whole number of particles to emit for a nominal count, scaled by the Particles
        /// setting; a fraction left over gives one more particle by chance.
        /// </summary>
        public int ScaleParticles(float count)
        {
            float scaled = count * _game.EnvironmentSettings.Particles;
            int whole = (int)scaled;
            if (RandomHelper.GetFloat(1.0f) < scaled - whole)
                whole++;
            return whole;
        }

        /// <summary>
        /// Emits particles from a template at a position, their headings turned by direction. A
        /// player's particles take the player's tint as far as PlayerColoursValue says. A full
        /// pool gives fewer particles.
        /// </summary>
        public void EmitParticles(ParticleSystemTemplate template, Vector2 position, float direction, int count, int playerId, Colour tint)
        {
            int n = 0;
            for (int tries = 0; tries < _particles.Length && n < count; tries++)
            {
                Particle particle = NextParticle();
                if (particle.Active)
                    continue;

                n++;
                particle.Reset(template);
                particle.Position = position + template.Emitter.GetPosition();
                particle.Velocity = Vector2.Transform(particle.Velocity, Matrix.CreateRotationZ(direction));

                float playerColours = _game.EnvironmentSettings.PlayerColoursValue;
                if (playerId != -1 && playerColours > 0.0f)
                {
                    Color start = particle.Tint;
                    Color player = tint.ToColor();
                    particle.Tint = Color.Lerp(start, player, playerColours);
                }
            }
        }

        /// <summary>
        /// The actor nearest the position of those that match, or null.
        /// </summary>
        public Actor Nearest(Vector2 position, Predicate<Actor> match)
        {
            Actor nearest = null;
            float nearestDistance = float.MaxValue;
            foreach (Actor actor in Actors)
            {
                if (!match(actor))
                    continue;
                float distance = Vector2.DistanceSquared(position, actor.Position);
                if (distance < nearestDistance)
                {
                    nearestDistance = distance;
                    nearest = actor;
                }
            }
            return nearest;
        }

        public bool PowerupExistsAtLocation(Vector2 position)
        {
            foreach (Actor actor in Actors)
            {
                if (actor.Active && actor.ActorType == ActorType.Powerup && Vector2.DistanceSquared(actor.Position, position) < 0.01f)
                    return true;
            }
            return false;
        }

        public void RemoveAllActors()
        {
            Actors.Clear();
            _nonDeterministicActors.Clear();
            _screenFlash = null;
        }
    }
}
