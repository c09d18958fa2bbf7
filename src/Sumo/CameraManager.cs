using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Sumo
{
    public class CameraManager
    {
        private SumoGame _game;

        public CameraManager(SumoGame game)
        {
            _game = game;
        }

        public Matrix ViewMatrix { get { return Matrix.CreateLookAt(new Vector3(0, 0, 25), Vector3.Zero, Vector3.Up); } }

        public void Update()
        {
        }

        public SumoGame Game { get; set; }

        public void ShakeCamera(float amount, int duration)
        {
            throw new NotImplementedException();
        }
    }
}
