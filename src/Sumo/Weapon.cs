using Microsoft.Xna.Framework;

namespace Sumo
{
    /// <summary>
    /// A ship's gun. It rides on its ship (not in the scene) and, while fire is held, shoots its
    /// bullets every FireTicks updates until its ammo runs out; -1 ammo never runs out (the
    /// default weapon). Each class's rate, ammo, shots per fire, spread and sound are set here by
    /// its ActorClass; the class itself makes the bullet.
    /// </summary>
    public class Weapon : Actor
    {
        public int Ammo;

        public int MaxAmmo;

        public int FireTicks;

        /// <summary>
        /// Bullets per shot, fanned out by Spread radians between neighbours, each turned by up to
        /// Jitter radians at random.
        /// </summary>
        public int Shots = 1;

        public float Spread;

        public float Jitter;

        public string FireSound;

        private int _cooldown;

        public Weapon(SumoGame game)
            : base(game)
        {
            _textureName = null;
            switch (ActorClass)
            {
                case ActorClass.MachineGunWeapon:
                    Set(5, 120, "MachineGunWeaponFire");
                    Jitter = 0.06f;
                    break;
                case ActorClass.ShotgunWeapon:
                    Set(30, 12, "ShotgunWeaponFire");
                    Shots = 5;
                    Spread = 0.12f;
                    break;
                case ActorClass.LaserWeapon:
                    Set(8, 60, "LaserWeaponFire");
                    break;
                case ActorClass.RailgunWeapon:
                    Set(45, 8, "RailgunWeaponFire");
                    break;
                case ActorClass.HomingWeapon:
                    Set(30, 12, "HomingMissileWeaponFire");
                    break;
                case ActorClass.FlameThrowerWeapon:
                    Set(3, 200, "FlameThrowerWeaponFire");
                    Jitter = 0.25f;
                    break;
                case ActorClass.BombWeapon:
                    Set(50, 6, "BombWeaponFire");
                    break;
                case ActorClass.LightningWeapon:
                    Set(10, 40, "LaserWeaponFire");
                    break;
                default:
                    Set(12, 100, "StandardBulletSpawn");
                    break;
            }
        }

        private void Set(int fireTicks, int ammo, string fireSound)
        {
            FireTicks = fireTicks;
            Ammo = ammo;
            MaxAmmo = ammo;
            FireSound = fireSound;
        }

        public override ActorType ActorType
        {
            get { return ActorType.Weapon; }
        }

        public override ActorClass ActorClass
        {
            get { return ActorClass.StandardWeapon; }
        }

        /// <summary>
        /// The weapon class a WeaponType names; None has no weapon.
        /// </summary>
        public static ActorClass? WeaponClass(WeaponType weaponType)
        {
            switch (weaponType)
            {
                case WeaponType.Standard: return ActorClass.StandardWeapon;
                case WeaponType.FlameThrower: return ActorClass.FlameThrowerWeapon;
                case WeaponType.Homing: return ActorClass.HomingWeapon;
                case WeaponType.Laser: return ActorClass.LaserWeapon;
                case WeaponType.MachineGun: return ActorClass.MachineGunWeapon;
                case WeaponType.Railgun: return ActorClass.RailgunWeapon;
                case WeaponType.Shotgun: return ActorClass.ShotgunWeapon;
                case WeaponType.Bomb: return ActorClass.BombWeapon;
                default: return null;
            }
        }

        public bool Empty
        {
            get { return Ammo == 0; }
        }

        /// <summary>
        /// Steps the weapon of a ship by one update, firing if fire is held and it is ready.
        /// </summary>
        public void Update(Ship ship, bool fire)
        {
            if (_cooldown > 0)
                _cooldown--;

            if (!fire || _cooldown > 0 || Ammo == 0)
                return;

            for (int i = 0; i < Shots; i++)
            {
                float angle = ship.Direction + (i - (Shots - 1) / 2.0f) * Spread + RandomHelper.GetFloat(-Jitter, Jitter);
                Bullet bullet = CreateBullet();
                bullet.Launch(ship, angle);
                ship.Scene.AddActor(bullet);
            }

            _cooldown = FireTicks;
            if (Ammo > 0)
                Ammo--;
            _game.PlaySound(FireSound);
        }

        protected virtual Bullet CreateBullet()
        {
            return (Bullet)_game.ActorFactory.Create(ActorClass.StandardBullet);
        }
    }
}
