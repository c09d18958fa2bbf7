using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Sumo
{
    /// <summary>
    /// Base of every game object. The scene steps an actor in two halves: Update runs OnUpdate and
    /// turns the forces added this step into velocity, then, after collisions, Move adds the
    /// velocity to the position. Velocity is in world units per update, so the path of one step
    /// runs from _previousPosition to Position.
    /// </summary>
    public class Actor
    {
        protected SumoGame _game;

        protected Scene _scene;

        protected int _playerId = -1;

        /// <summary>
        /// Facing in radians, 0 along +X.
        /// </summary>
        protected float _direction;

        protected bool _collidable;

        protected Colour _tint = Colour.White;

        protected PhysicsData _physicsData;

        public Vector2 _previousPosition;

        public Vector2 Position;

        public Vector2 Velocity;

        /// <summary>
        /// For an actor with an Owner: added to the point it rides at.
        /// </summary>
        protected Vector2 Offset;

        /// <summary>
        /// Drawn size in world units; from the actor data's BaseSize.
        /// </summary>
        public Vector2 Size;

        /// <summary>
        /// The texture-info name drawn by the default OnDraw; null draws nothing.
        /// </summary>
        protected string _textureName;

        /// <summary>
        /// The actor this one rides on: each step its position is the owner's position plus
        /// AttachDistance along its own direction plus Offset. It is not updated or drawn while the
        /// owner is inactive.
        /// </summary>
        public Actor Owner;

        public float AttachDistance;

        /// <summary>
        /// Updates left of the spawn animation (SpawnSystem) and the draw scale it gives.
        /// </summary>
        public int SpawnTicks;

        public float SpawnScale = 1.0f;

        private Vector2 _force;

        public Actor(SumoGame game)
        {
            _game = game;
            ActorData data = game.DataManager.ActorData(ActorClass);
            _physicsData = new PhysicsData { CollisionRadius = data.CollisionRadius, Mass = data.Mass, Drag = data.Drag };
            Size = data.BaseSize;
            _textureName = data.TextureAsset ?? ActorClass.ToString();
        }

        public bool Active { get; private set; }

        protected bool Collidable
        {
            get { return _collidable; }
            set { _collidable = value; }
        }

        public PhysicsData PhysicsData
        {
            get { return _physicsData; }
        }

        public int PlayerId
        {
            get { return _playerId; }
            set { _playerId = value; }
        }

        public float Direction
        {
            get { return _direction; }
            set { _direction = value; }
        }

        public Colour Tint
        {
            get { return _tint; }
            set { _tint = value; }
        }

        public Scene Scene
        {
            get { return _scene; }
        }

        public virtual ActorType ActorType
        {
            get { return ActorType.SpecialEffect; }
        }

        public virtual ActorClass ActorClass
        {
            get { return ActorClass.StandardParticleSystem; }
        }

        /// <summary>
        /// The actor's collision category (one bit per ActorType) while it is active and
        /// collidable; -1 takes no part in collisions.
        /// </summary>
        public virtual int CollisionMask
        {
            get { return (Active && _collidable) ? 1 << (int)ActorType : -1; }
        }

        /// <summary>
        /// Makes the actor ready for a scene: active, still, and set up by OnInitialise. The
        /// factory calls it; calling it again restarts the actor.
        /// </summary>
        public void Initialise()
        {
            Active = true;
            Velocity = Vector2.Zero;
            Offset = Vector2.Zero;
            _force = Vector2.Zero;
            _previousPosition = Position;
            OnInitialise();
        }

        public void AddedToScene(Scene scene)
        {
            _scene = scene;
            OnAddedToScene();
        }

        /// <summary>
        /// Adds a push, taken as a change of velocity times the mass, at the next update.
        /// </summary>
        public void AddForce(Vector2 force)
        {
            _force += force;
        }

        public virtual void Deactivate()
        {
            Active = false;
        }

        public virtual void Explode()
        {
        }

        public virtual void RegisterHit(Actor attacker, float damage)
        {
        }

        public bool IsHidden
        {
            get { return !Active || (Owner != null && !Owner.Active); }
        }

        public void Update(GameTime gameTime)
        {
            if (IsHidden)
                return;

            _previousPosition = Position;
            OnUpdate(gameTime);

            float mass = _physicsData.Mass > 0 ? _physicsData.Mass : 1.0f;
            Velocity += _force / mass;
            _force = Vector2.Zero;
            Velocity *= 1.0f - _physicsData.Drag;
        }

        /// <summary>
        /// Moves a free actor by its velocity; an owned one follows its owner.
        /// </summary>
        public void Move()
        {
            if (IsHidden)
                return;

            if (Owner == null)
            {
                Position += Velocity;
            }
            else
            {
                Position = Owner.Position + VectorHelper.Polar(AttachDistance, _direction) + Offset;
                Velocity = Owner.Velocity;
            }
        }

        public void Draw(WorldSpriteBatch worldSpriteBatch, float percentDone)
        {
            if (!IsHidden)
                OnDraw(worldSpriteBatch, percentDone);
        }

        public void Collide(Actor collider, float time)
        {
            OnCollision(collider, time);
        }

        protected virtual void OnInitialise()
        {
        }

        protected virtual void OnAddedToScene()
        {
        }

        protected virtual void OnUpdate(GameTime gameTime)
        {
        }

        /// <summary>
        /// Draws the actor's texture at its position, size (times the spawn scale) and facing.
        /// </summary>
        protected virtual void OnDraw(WorldSpriteBatch worldSpriteBatch, float percentDone)
        {
            DrawTexture(worldSpriteBatch, _textureName, Position, Size * SpawnScale, _tint);
        }

        protected void DrawTexture(WorldSpriteBatch worldSpriteBatch, string textureName, Vector2 position, Vector2 size, Colour tint)
        {
            if (textureName == null)
                return;

            TextureInfo info = _game.TextureManager.GetTextureInfo(textureName);
            if (info != null)
            {
                worldSpriteBatch.Draw(new QuadStruct(position, size, _direction), info.TextureId, info.SourceRect, tint.ToColor(), RenderState.Transparent);
            }
        }

        protected virtual void OnCollision(Actor collider, float time)
        {
        }
    }
}
