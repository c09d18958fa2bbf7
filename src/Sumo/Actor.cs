using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Sumo
{
    public class Actor
    {
        protected SumoGame _game;

        protected Scene _scene;

        protected int _playerId;

        protected float _direction;

        protected bool _collidable;

        protected Colour _tint;

        protected PhysicsData _physicsData;

        public Vector2 _previousPosition;

        public Vector2 Position;

        public Vector2 Velocity;

        protected Vector2 Offset;

        public Actor(SumoGame game)
        {
        }

        public bool Active { get; set; }

        protected bool Collidable { get; set; }

        public PhysicsData PhysicsData { get; set; }

        public int PlayerId { get; set; }

        public Colour Tint { get; set; }

        public virtual ActorType ActorType { get; set; }

        public virtual ActorClass ActorClass { get; set; }

        public virtual int CollisionMask { get; set; }

        public void AddForce(Vector2 force)
        {
            throw new NotImplementedException();
        }

        public void Deactivate()
        {
            throw new NotImplementedException();
        }

        public void Explode()
        {
            throw new NotImplementedException();
        }

        public void RegisterHit(Actor attacker, float damage)
        {
            throw new NotImplementedException();
        }

        protected virtual void OnInitialise()
        {
            throw new NotImplementedException();
        }

        protected virtual void OnAddedToScene()
        {
            throw new NotImplementedException();
        }

        protected virtual void OnUpdate(GameTime gameTime)
        {
            throw new NotImplementedException();
        }

        protected virtual void OnDraw(WorldSpriteBatch worldSpriteBatch, float percentDone)
        {
            throw new NotImplementedException();
        }

        protected virtual void OnCollision(Actor collider, float time)
        {
            throw new NotImplementedException();
        }
    }
}
