/*
 * Bundles a sound effect with its gain, pitch, pan, priority and looping settings.
 */
using Microsoft.Xna.Framework.Audio;

namespace Sumo
{
	public class SoundEffectInfo
	{
		public SoundEffect SoundEffect;
		public float Gain;
		public float Pitch;
		public float Pan;
		public int Priority;
		public bool Looped;
	}
}
