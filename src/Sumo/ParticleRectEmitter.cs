using Microsoft.Xna.Framework;

namespace Sumo
{
    /// <summary>
    /// Implements a rectange based particle emitter.
    /// </summary>
    public class ParticleRectEmitter : IParticleEmitter
    {
        #region Private Variables

        /// <summary>
        /// The width of the emission rectange.
        /// </summary>
        float _width;

        /// <summary>
        /// The height of the emission rectange.
        /// </summary>
        float _height;

        /// <summary>
        /// Half the width of the emission rectange.
        /// </summary>
        float _halfWidth;

        /// <summary>
        /// Half the height of the emission rectange.
        /// </summary>
        float _halfHeight;

        #endregion

        #region IParticleEmitter Overrides

        /// <summary>
        /// Sets the emitter specific data, in this case the emitter shape.
        /// </summary>
        /// <param name="data">The emitter specific data to be interpreted by this emitter.</param>
        public void SetData( string data )
        {
            // The data is "width,height", for example "4, 2". Fewer than two values throws an
            // index error, and extra values are ignored.
            string[] values = data.Split( ',' );
            _width = ConversionHelper.ToFloat( values[0].Trim() );
            _height = ConversionHelper.ToFloat( values[1].Trim() );
            // Halves are cached because GetPosition runs once per particle.
            _halfWidth = _width * 0.5f;
            _halfHeight = _height * 0.5f;
        }

        /// <summary>
        /// Sets the emitter space that the emitter covers.
        /// </summary>
        /// <param name="width">The width of the emitter space.</param>
        /// <param name="height">The height of the emitter space.</param>
        public void SetBounds( float width, float height )
        {
            // Overwrites any shape set by SetData, keeping the cached halves in step.
            _width = width;
            _height = height;
            _halfWidth = _width * 0.5f;
            _halfHeight = _height * 0.5f;
        }
        
        /// <summary>
        /// Returns a random emission position with in the emitter space.
        /// </summary>
        /// <returns></returns>
        public Vector2 GetPosition()
        {
            // The area is centred on the emitter. For example, width 4 and height 2 give x in
            // -2..2 and y in -1..1.
            return RandomHelper.GetVector( -_halfWidth, _halfWidth, -_halfHeight, _halfHeight );
        }

        #endregion
    }
}
