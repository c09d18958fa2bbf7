using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Sumo
{
    public class Camera
    {
        protected CameraManager _cameraManager;

        protected Vector3 _offset;

        protected Matrix ViewMatrix { get; set; }

        public Camera(CameraManager cameraManager)
        {
        }

        public virtual void OnUpdate()
        {
            throw new NotImplementedException();
        }
    }
}
