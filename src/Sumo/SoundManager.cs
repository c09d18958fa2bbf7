/*
 * Loads sound and music clips into two name-keyed stores and plays them scaled by volume settings.
 * LoadContent must run before any name lookup, because the name-based sound methods index the
 * store directly and an unknown name throws KeyNotFoundException. One-shot sounds fire and forget
 * through SoundEffect.Play, while music lives in a single looping instance that PlayMusic replaces
 * and the MusicVolume setter adjusts live. Callers that need control over a sound, such as a
 * looping one, get their own SoundEffectInstance.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;


namespace Sumo
{
    public class SoundManager
    {
        private readonly Dictionary<string, SoundEffectInfo> _musicStore = new Dictionary<string, SoundEffectInfo>();
        private readonly Dictionary<string, SoundEffectInfo> _soundStore = new Dictionary<string, SoundEffectInfo>();
        /// <summary>
        /// The only music instance this class keeps; PlayMusic disposes it before creating the
        /// next.
        /// </summary>
        private SoundEffectInstance _music;

        /// <summary>
        /// Both volumes start at 0 because they have no initializer, so music and PlaySound output
        /// stay silent until the volume setters are called.
        /// </summary>
        private float _musicVolume;
        private float _sfxVolume;

        public float MusicVolume
        {
            get { return _musicVolume; }

            set
            {
                // Clamped to 0..1, so 1.5 becomes 1 and -0.2 becomes 0; a track already playing
                // picks up the new volume at once.
                _musicVolume = MathHelper.Clamp(value, 0, 1);
                if (_music != null)
                    _music.Volume = _musicVolume;
            }
        }

        public float SfxVolume
        {
            get { return _sfxVolume; }
            // Only later PlaySound calls see the new value; instances already handed out keep
            // their own volume.
            set { _sfxVolume = MathHelper.Clamp(value, 0, 1); }
        }

        public void LoadContent(ContentManager contentManager)
        {
            // Dictionary.Add throws ArgumentException on a duplicate key, so a second LoadContent
            // call on the same manager fails at this first entry.
            _musicStore.Add("PoweredDarkMusic", new SoundEffectInfo{ SoundEffect = contentManager.Load<SoundEffect>(Platform.Content + "/Music/PoweredDarkMusic"), Gain = 1f, Priority = 1000, Looped = true });
            // Numbered sounds load at full gain, most others at 0.7 and the flame thrower at 0.3;
            // PlaySound multiplies the gain by SfxVolume at play time.
            _soundStore.Add("1", new SoundEffectInfo { SoundEffect = contentManager.Load<SoundEffect>(Platform.Content + "/Sounds/1"), Gain = 1f } );
            _soundStore.Add("1MinuteRemaining", new SoundEffectInfo { SoundEffect = contentManager.Load<SoundEffect>(Platform.Content + "/Sounds/1MinuteRemaining"), Gain = 0.7f } );
            _soundStore.Add("2", new SoundEffectInfo { SoundEffect = contentManager.Load<SoundEffect>(Platform.Content + "/Sounds/2"), Gain = 1f } );
            _soundStore.Add("2MinutesRemaining", new SoundEffectInfo { SoundEffect = contentManager.Load<SoundEffect>(Platform.Content + "/Sounds/2MinutesRemaining"), Gain = 0.7f } );
            _soundStore.Add("3", new SoundEffectInfo { SoundEffect = contentManager.Load<SoundEffect>(Platform.Content + "/Sounds/3"), Gain = 1f } );
            _soundStore.Add("3MinutesRemaining", new SoundEffectInfo { SoundEffect = contentManager.Load<SoundEffect>(Platform.Content+"/Sounds/3MinutesRemaining"), Gain = 0.7f } );
            _soundStore.Add("4", new SoundEffectInfo { SoundEffect = contentManager.Load<SoundEffect>(Platform.Content+"/Sounds/4"), Gain = 1f } );
            _soundStore.Add("4MinutesRemaining", new SoundEffectInfo { SoundEffect = contentManager.Load<SoundEffect>(Platform.Content + "/Sounds/4MinutesRemaining"), Gain = 0.7f } );
            _soundStore.Add("5", new SoundEffectInfo { SoundEffect = contentManager.Load<SoundEffect>(Platform.Content+"/Sounds/5"), Gain = 1f } );
            _soundStore.Add("5MinutesRemaining", new SoundEffectInfo { SoundEffect = contentManager.Load<SoundEffect>(Platform.Content+"/Sounds/5MinutesRemaining"), Gain = 0.7f } );
            _soundStore.Add("6", new SoundEffectInfo { SoundEffect = contentManager.Load<SoundEffect>(Platform.Content + "/Sounds/6"), Gain = 1f } );
            _soundStore.Add("6MinutesRemaining", new SoundEffectInfo { SoundEffect = contentManager.Load<SoundEffect>(Platform.Content + "/Sounds/6MinutesRemaining"), Gain = 0.7f } );
            _soundStore.Add("7", new SoundEffectInfo { SoundEffect = contentManager.Load<SoundEffect>(Platform.Content + "/Sounds/7"), Gain = 1f } );
            _soundStore.Add("7MinutesRemaining", new SoundEffectInfo { SoundEffect = contentManager.Load<SoundEffect>(Platform.Content + "/Sounds/7MinutesRemaining"), Gain = 0.7f } );
            _soundStore.Add("8", new SoundEffectInfo { SoundEffect = contentManager.Load<SoundEffect>(Platform.Content + "/Sounds/8"), Gain = 1f } );
            _soundStore.Add("8MinutesRemaining", new SoundEffectInfo { SoundEffect = contentManager.Load<SoundEffect>(Platform.Content + "/Sounds/8MinutesRemaining"), Gain = 0.7f } );
            _soundStore.Add("9", new SoundEffectInfo { SoundEffect = contentManager.Load<SoundEffect>(Platform.Content + "/Sounds/9"), Gain = 1f } );
            _soundStore.Add("9MinutesRemaining", new SoundEffectInfo { SoundEffect = contentManager.Load<SoundEffect>(Platform.Content + "/Sounds/9MinutesRemaining"), Gain = 0.7f } );
            _soundStore.Add("10", new SoundEffectInfo { SoundEffect = contentManager.Load<SoundEffect>(Platform.Content+"/Sounds/10"), Gain = 1f } );
            _soundStore.Add("BombWeaponFire", new SoundEffectInfo { SoundEffect = contentManager.Load<SoundEffect>(Platform.Content + "/Sounds/BombWeaponFire"), Gain = 0.7f } );
            // Looped is stored for SoundEffectInstance to copy; PlaySound ignores it, so this
            // sound loops only when played through an instance.
            _soundStore.Add("FlameThrowerWeaponFire", new SoundEffectInfo { SoundEffect = contentManager.Load<SoundEffect>(Platform.Content+"/Sounds/FlameThrowerWeaponFire"), Gain = 0.3f, Looped = true } );
            _soundStore.Add("Gong", new SoundEffectInfo { SoundEffect = contentManager.Load<SoundEffect>(Platform.Content + "/Sounds/Gong"), Gain = 0.7f } );
            _soundStore.Add("HomingMissileWeaponFire", new SoundEffectInfo { SoundEffect = contentManager.Load<SoundEffect>(Platform.Content + "/Sounds/HomingMissileWeaponFire"), Gain = 0.7f } );
            _soundStore.Add("LaserWeaponFire", new SoundEffectInfo { SoundEffect = contentManager.Load<SoundEffect>(Platform.Content + "/Sounds/LaserWeaponFire"), Gain = 0.7f } );
            _soundStore.Add("MachineGunWeaponFire", new SoundEffectInfo { SoundEffect = contentManager.Load<SoundEffect>(Platform.Content + "/Sounds/MachineGunWeaponFire"), Gain = 0.7f } );
            _soundStore.Add("MedalGained", new SoundEffectInfo { SoundEffect = contentManager.Load<SoundEffect>(Platform.Content + "/Sounds/MedalGained"), Gain = 0.7f } );
            _soundStore.Add("MenuItemChange", new SoundEffectInfo { SoundEffect = contentManager.Load<SoundEffect>(Platform.Content + "/Sounds/MenuItemChange"), Gain = 0.7f } );
            _soundStore.Add("MenuItemGotFocus", new SoundEffectInfo { SoundEffect = contentManager.Load<SoundEffect>(Platform.Content + "/Sounds/MenuItemGotFocus"), Gain = 0.7f } );
            _soundStore.Add("MenuItemSelect", new SoundEffectInfo { SoundEffect = contentManager.Load<SoundEffect>(Platform.Content+"/Sounds/MenuItemSelect"), Gain = 0.7f } );
            _soundStore.Add("PowerupCollected", new SoundEffectInfo { SoundEffect = contentManager.Load<SoundEffect>(Platform.Content + "/Sounds/PowerupCollected"), Gain = 0.7f } );
            _soundStore.Add("RailgunWeaponFire", new SoundEffectInfo { SoundEffect = contentManager.Load<SoundEffect>(Platform.Content + "/Sounds/RailgunWeaponFire"), Gain = 0.7f } );
            _soundStore.Add("ShipExplosion", new SoundEffectInfo { SoundEffect = contentManager.Load<SoundEffect>(Platform.Content + "/Sounds/ShipExplosion"), Gain = 0.7f } );
            _soundStore.Add("ShotgunWeaponFire", new SoundEffectInfo { SoundEffect = contentManager.Load<SoundEffect>(Platform.Content + "/Sounds/ShotgunWeaponFire"), Gain = 0.7f } );
            _soundStore.Add("StandardBulletSpawn", new SoundEffectInfo { SoundEffect = contentManager.Load<SoundEffect>(Platform.Content + "/Sounds/StandardBulletSpawn"), Gain = 0.7f } );
        }

        public void PlaySound(String name)
        {
            SoundEffectInfo sound = _soundStore[name];

            // Volume is gain times SfxVolume, e.g. 0.7 x 0.5 = 0.35; pitch and pan come from the
            // stored info.
            sound.SoundEffect.Play(sound.Gain * this.SfxVolume, sound.Pitch, sound.Pan);
        }

        public void PlaySound(SoundEffectInfo soundEffectInfo)
        {
            // Passes the stored gain and pitch on; unlike the name overload, the stored pan is not
            // used.
            PlaySound(soundEffectInfo, soundEffectInfo.Gain, soundEffectInfo.Pitch);
        }

        public void PlaySound(SoundEffectInfo soundEffectInfo, float gain, float pitch)
        {
            // Pan is fixed at 0, the centre, and only the gain is scaled by SfxVolume.
            soundEffectInfo.SoundEffect.Play(gain * this.SfxVolume, pitch, 0f);
        }

        public void PlayMusic(String name)
        {
            // The old track is stopped and disposed before the new name is checked, so an unknown
            // name leaves silence rather than the previous music.
            if (_music != null)
            {
                if (_music.State != SoundState.Stopped)
                    _music.Stop();
                _music.Dispose();
                _music = null;
            }

            if (!_musicStore.ContainsKey(name))
                return;

            _music = _musicStore[name].SoundEffect.CreateInstance();
            // Looping is forced on whatever the stored Looped flag says, and Volume is MusicVolume
            // alone, without the stored Gain.
            _music.IsLooped = true;
            _music.Volume = _musicVolume;
            _music.Play();
        }

        public SoundEffectInstance SoundEffectInstance(String name)
        {
            SoundEffectInfo info = _soundStore[name];
            // The manager keeps no reference to this instance, so the caller is the one to play,
            // stop and dispose it.
            SoundEffectInstance instance = info.SoundEffect.CreateInstance();
            instance.IsLooped = info.Looped;
            // Volume is the raw stored gain, not scaled by SfxVolume as PlaySound does.
            instance.Volume = info.Gain;

            return instance;
        }

        public SoundEffectInstance SoundEffectInstance(String name, float gain, float pitch)
        {
            SoundEffectInfo info = _soundStore[name];
            SoundEffectInstance instance = info.SoundEffect.CreateInstance();

            // The caller's gain and pitch replace the stored values; only Looped comes from the
            // stored info.
            instance.Volume = gain;
            instance.Pitch = pitch;
            instance.IsLooped = info.Looped;

            return instance;
        }

        public SoundEffectInfo SoundEffectInfo(String name)
        {
            return _soundStore[name];
        }

        public IEnumerable<SoundEffectInfo> Sounds
        {
            // Returns the dictionary's live value collection, not a copy.
            get { return _soundStore.Values; }
        }

        public IEnumerable<string> SoundKeys
        {
            get { return _soundStore.Keys; }
        }
    }
}
