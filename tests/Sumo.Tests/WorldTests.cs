/*
 * Tests the match world on the shared game: ships, damage and scoring, punches, powerups, walls,
 * weapons, particles and the camera. Most tests call StartMatch for one player per team index,
 * then move ships directly with Place, fire through Shoot or by setting a player's intent, advance
 * with the fixture's Step, and check health, scores, positions and scene contents. The constructor
 * snapshots every writable value-type property of the environment settings and the current game
 * rules by reflection, and Dispose ends the match and writes those values back, so tests can
 * change settings freely. Positions assume the arena that ArenaSize 0 gives, whose right wall the
 * tests take to be at x = 13.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using Xunit;

namespace Sumo.Tests
{
    /// <summary>
    /// The world of a match: ships, collisions and damage, punches, powerups, the arena's walls,
    /// every weapon's bullets, particles, the camera and the screen flash.
    /// </summary>
    [Collection("Game")]
    public class WorldTests : IDisposable
    {
        private readonly GameFixture _f;

        private readonly SumoGame _game;

        /// <summary>
        /// Holds each writable value-type property with the value it had before the test;
        /// properties of reference type are not captured.
        /// </summary>
        private readonly List<KeyValuePair<PropertyInfo, object>> _saved = new List<KeyValuePair<PropertyInfo, object>>();

        public WorldTests(GameFixture fixture)
        {
            _f = fixture;
            _game = fixture.Game;
            // The settings and rules the tests change are put back afterwards.
            foreach (object o in new object[] { _game.EnvironmentSettings, _game.CurrentGameOptions.GameRules })
            {
                foreach (PropertyInfo p in o.GetType().GetProperties().Where(p => p.CanWrite && p.PropertyType.IsValueType))
                    _saved.Add(new KeyValuePair<PropertyInfo, object>(p, p.GetValue(o)));
            }
        }

        public void Dispose()
        {
            _game.Scene.EndMatch();
            foreach (var saved in _saved)
            {
                // The target object is chosen by the property's declaring type: GameRules
                // properties go back to the rules and all others to the environment settings.
                object o = saved.Key.DeclaringType == typeof(GameRules) ? (object)_game.CurrentGameOptions.GameRules : _game.EnvironmentSettings;
                saved.Key.SetValue(o, saved.Value);
            }
        }

        private GameRules Rules
        {
            get { return _game.CurrentGameOptions.GameRules; }
        }

        private Scene Scene
        {
            get { return _game.Scene; }
        }

        /// <summary>
        /// Starts a match of one player per entry, in the team given, with no powerups, walls that
        /// bounce, normal punches, team kills and the standard weapon. The players are not read
        /// from any controls, so their intent is what the test sets. Steps until the ships have
        /// spawned and takes away their spawn immunity.
        /// </summary>
        private Ship[] StartMatch(params int[] teams)
        {
            // Returning to a menu state first means the match below is set up fresh, whatever
            // state an earlier test left.
            _game.ChangeState(new MenuGameState());
            Rules.SpawnPowerups = 0;
            Rules.RingoutBehaviour = RingoutBehaviour.Bounce;
            Rules.PunchDamage = PunchDamage.NormalDamage;
            Rules.TeamKills = true;
            Rules.DefaultWeaponType = WeaponType.Standard;
            Rules.MatchTime = 5;
            // ArenaSize 0 gives the arena that the tests' coordinates assume, with the right wall
            // at x = 13.
            Rules.ArenaSize = 0.0f;
            _game.TeamManager.RemoveTeamMembers();
            for (int i = 0; i < teams.Length; i++)
            {
                // Clearing the bot profile stops bots from driving these players, so each player's
                // intent is only what the test sets.
                _game.GetPlayer(i).BotProfile = null;
                _game.TeamManager.Teams[teams[i]].AddPlayer(_game.GetPlayer(i));
            }
            _game.TeamManager.BeginMatch(teams.Length);
            Scene.BeginMatch();
            // The spawn delay plus five frames leaves time for every ship to appear before the
            // ships are collected.
            _f.Step(SpawnSystem.SpawnTicks + 5);

            Ship[] ships = _game.TeamManager.Players.Select(p => p.Ship).ToArray();
            // Spawn immunity is cleared so that the first hits in a test land.
            foreach (Ship ship in ships)
                ship.ImmuneTicks = 0;
            return ships;
        }

        private static void Place(Ship ship, float x, float y, float direction = 0.0f)
        {
            ship.Position = new Vector2(x, y);
            // Velocity is zeroed so motion from an earlier step does not carry the ship away from
            // the placed spot.
            ship.Velocity = Vector2.Zero;
            ship.Direction = direction;
        }

        private Actor Add(ActorClass actorClass, Vector2 position)
        {
            Actor actor = _game.ActorFactory.Create(actorClass);
            actor.Position = position;
            Scene.AddActor(actor);
            return actor;
        }

        /// <summary>
        /// Fires one bullet of a class from a ship along its facing.
        /// </summary>
        private Bullet Shoot(Ship ship, ActorClass bulletClass)
        {
            Bullet bullet = (Bullet)_game.ActorFactory.Create(bulletClass);
            // The bullet goes straight into the scene, so the ship's weapon and ammo are not used.
            bullet.Launch(ship, ship.Direction);
            Scene.AddActor(bullet);
            return bullet;
        }

        private List<Particle> ActiveParticles()
        {
            var particles = new List<Particle>();
            // NextParticle is called MaxParticles times, and each particle it hands back that is
            // active is kept.
            for (int i = 0; i < Scene.MaxParticles; i++)
            {
                Particle particle = Scene.NextParticle();
                if (particle.Active)
                    particles.Add(particle);
            }
            return particles;
        }

        [Fact]
        public void AMatchSpawnsAShipPerPlayerThatMovesTurnsFiresAndPunchesAsItsPlayerWants()
        {
            Ship[] ships = StartMatch(0, 1);

            Assert.True(Scene.Arena.IsActive);
            for (int i = 0; i < ships.Length; i++)
            {
                Assert.Equal(Scene.Arena.GetSpawnPoint(i), ships[i].Position);
                Assert.Contains(ships[i], Scene.Actors);
                Assert.Contains(ships[i].BoxingGlove, Scene.Actors);
            }

            Player player = _game.GetPlayer(0);
            // In screen terms, up is negative Y, so the ship moves up and its Y drops below 4
            // within 20 steps.
            player.Thrust = new Vector2(0, -1);
            player.Aim = new Vector2(0, -1);
            player.Fire = true;
            _f.Step(20);
            Assert.True(ships[0].Position.Y < 4.0f);
            // Aiming at (0, -1) gives a facing of -π/2 radians, checked to three decimal places.
            Assert.Equal(-MathHelper.PiOver2, ships[0].Direction, 3);
            Assert.True(Scene.Actors.OfType<StandardBullet>().Count(b => b.PlayerId == 0) >= 1);

            player.Fire = false;
            player.Punch = true;
            _f.Step(2);
            Assert.True(ships[0].BoxingGlove.IsPunching);
        }

        [Fact]
        public void BulletsDamagePushAndScoreOnOtherShipsButNotOnImmuneShipsOrTeamMates()
        {
            // Ships 1 and 2 are on the same team, so ship 2's shot at ship 1 tests team kills.
            Ship[] ships = StartMatch(0, 1, 1);
            Place(ships[0], -4, 0);
            Place(ships[1], 0, 0);
            Place(ships[2], -4, -6);

            // Ship 0 at (-4, 0) faces along +X toward ship 1 at (0, 0); a standard bullet takes 5
            // health, pushes the target along +X and gives the shooter HitScore.
            Shoot(ships[0], ActorClass.StandardBullet);
            _f.Step(12);
            Assert.Equal(Ship.MaxHealth - 5, ships[1].Health);
            Assert.True(ships[1].Velocity.X > 0);
            Assert.Equal(0, ships[1].LastHitByPlayerId);
            Assert.Equal(Bullet.HitScore, _game.GetPlayer(0).Score);

            // Immune, then a team-mate's shot with team kills off.
            ships[1].ImmuneTicks = 100;
            Place(ships[1], 0, 0);
            Shoot(ships[0], ActorClass.StandardBullet);
            _f.Step(12);
            ships[1].ImmuneTicks = 0;
            Rules.TeamKills = false;
            Place(ships[1], 0, -6);
            Shoot(ships[2], ActorClass.StandardBullet);
            _f.Step(12);
            // Health is still MaxHealth - 5, so neither the shot at the immune ship nor the
            // team-mate's shot did damage.
            Assert.Equal(Ship.MaxHealth - 5, ships[1].Health);

            // A kill scores the kill and puts the victim out of play.
            ships[1].Health = 1;
            Place(ships[1], 0, 0);
            Shoot(ships[0], ActorClass.StandardBullet);
            _f.Step(12);
            Assert.False(ships[1].Active);
            Assert.Equal(1, _game.GetPlayer(0).Kills);
            Assert.Equal(1, _game.GetPlayer(1).Deaths);
            // The final score is one HitScore plus one KillScore, so the killing hit added
            // KillScore and no further HitScore.
            Assert.Equal(Bullet.HitScore + Bullet.KillScore, _game.GetPlayer(0).Score);
        }

        [Fact]
        public void APunchPushesAndScoresAndDamagesAsPunchDamageSaysAndSparesTeamMatesWithoutTeamKills()
        {
            // Each case lists the setting, whether team kills are on, the target's team, the
            // expected health after one punch, and whether it is pushed; NormalDamage takes 20,
            // HalfDamage 10, DoubleDamage 40.
            var cases = new[]
            {
                (Damage: PunchDamage.NormalDamage, TeamKills: true, Team: 1, Health: 80f, Pushed: true),
                (Damage: PunchDamage.HalfDamage, TeamKills: true, Team: 1, Health: 90f, Pushed: true),
                (Damage: PunchDamage.DoubleDamage, TeamKills: true, Team: 1, Health: 60f, Pushed: true),
                (Damage: PunchDamage.NoDamage, TeamKills: true, Team: 1, Health: 100f, Pushed: true),
                (Damage: PunchDamage.Disabled, TeamKills: true, Team: 1, Health: 100f, Pushed: false),
                (Damage: PunchDamage.NormalDamage, TeamKills: false, Team: 0, Health: 100f, Pushed: false)
            };
            foreach (var c in cases)
            {
                // A new match is started for each case, so health, positions and scores begin
                // again.
                Ship[] ships = StartMatch(0, c.Team);
                Rules.PunchDamage = c.Damage;
                Rules.TeamKills = c.TeamKills;
                Place(ships[0], 0, 0);
                // At 3.5 units to the right of ship 0, ship 1 is within the punch's reach, and a
                // push carries it past x = 3.6.
                Place(ships[1], 3.5f, 0);
                _f.Step(1);
                // Punch is held for exactly one frame, then the punch is given ten frames to land.
                _game.GetPlayer(0).Punch = true;
                _f.Step(1);
                _game.GetPlayer(0).Punch = false;
                _f.Step(10);

                Assert.Equal(c.Health, ships[1].Health);
                Assert.Equal(c.Pushed, ships[1].Position.X > 3.6f);
                // A punch that lands scores 100 in size even with NoDamage; a disabled punch, or
                // one on a team-mate without team kills, scores nothing.
                Assert.Equal(c.Pushed ? 100 : 0, Math.Abs(_game.GetPlayer(0).Score));
            }
        }

        [Fact]
        public void PowerupsGiveTheirWeaponHealthOrImmunityToTheShipThatTouchesThem()
        {
            Ship ship = StartMatch(0)[0];
            var weapons = new Dictionary<ActorClass, ActorClass>
            {
                { ActorClass.MachineGunPowerup, ActorClass.MachineGunWeapon },
                { ActorClass.ShotgunPowerup, ActorClass.ShotgunWeapon },
                { ActorClass.LaserPowerup, ActorClass.LaserWeapon },
                { ActorClass.RailgunPowerup, ActorClass.RailgunWeapon },
                { ActorClass.HomingPowerup, ActorClass.HomingWeapon },
                { ActorClass.FlameThrowerPowerup, ActorClass.FlameThrowerWeapon },
                { ActorClass.BombPowerup, ActorClass.BombWeapon },
                { ActorClass.LightningPowerup, ActorClass.LightningWeapon }
            };
            foreach (var pair in weapons)
            {
                // Each powerup is placed one unit from the ship so that one step is enough for the
                // ship to touch it.
                Actor powerup = Add(pair.Key, ship.Position + new Vector2(1, 0));
                Assert.Equal(1, Scene.PowerupCount);
                _f.Step(1);
                Assert.False(powerup.Active);
                Assert.Equal(0, Scene.PowerupCount);
                Assert.Equal(pair.Value, ship.Weapon.ActorClass);
                Assert.True(ship.Weapon.Ammo > 0);
            }

            ship.Health = 30;
            Add(ActorClass.HealthPowerup, ship.Position);
            _f.Step(1);
            Assert.Equal(30 + HealthPowerup.Amount, ship.Health);
            Add(ActorClass.ImmunePowerup, ship.Position);
            _f.Step(1);
            // One tick may already have passed in the step, so the immunity is allowed to be one
            // below ImmunePowerup.ImmuneTicks.
            Assert.True(ship.ImmuneTicks >= ImmunePowerup.ImmuneTicks - 1);
        }

        [Fact]
        public void TheArenaSpawnsEveryKindOfPowerupAndShadesItsFloorTiles()
        {
            StartMatch(0);
            Scene.RemoveAllActors();
            Rules.SpawnPowerups = 1;
            // With up to eight powerups at a time, thirty fresh starts are expected to show all
            // ten kinds: the eight weapon powerups plus health and immunity.
            Rules.MaxPowerups = 8;
            var kinds = new HashSet<ActorClass>();
            for (int round = 0; round < 30; round++)
            {
                // A new clock spawns powerups on its first tick.
                Scene.Arena.Initialise();
                Scene.Arena.Update();
                kinds.UnionWith(Scene.Actors.Where(a => a.ActorType == ActorType.Powerup).Select(a => a.ActorClass));
                Scene.RemoveAllActors();
            }
            Assert.Equal(10, kinds.Count);

            // Tiles start in the base shade, 0.1 give or take the spread, not black.
            var arena = new Arena(_game);
            arena.Initialise();
            // The arena's private tile array is read through reflection, and the Colour field of
            // its first tile is checked to have a blue channel between 0.05 and 0.15.
            object tile = GameFixture.Field<Array>(arena, "_arenaTiles").GetValue(0, 0);
            Colour shade = (Colour)tile.GetType().GetField("Colour").GetValue(tile);
            Assert.InRange(shade.B, 0.05f, 0.15f);
        }

        [Fact]
        public void WallsBounceShipsOrExplodeThemCreditingTheLastHitterAndShipsRespawn()
        {
            Ship[] ships = StartMatch(0, 1);
            // At 0.3 units per step from x = 11.8, the ship reaches the wall within the five
            // steps.
            float right = 13.0f;
            Place(ships[1], right - 1.2f, 0);
            ships[1].Velocity = new Vector2(0.3f, 0);
            _f.Step(5);
            Assert.True(ships[1].Active);
            // After the bounce the ship is inside the wall, counting its collision radius, and its
            // X velocity is reversed.
            Assert.True(ships[1].Position.X + ships[1].PhysicsData.CollisionRadius <= right);
            Assert.True(ships[1].Velocity.X < 0);

            // Explode: an immune ship still bounces; the others explode.
            Rules.RingoutBehaviour = RingoutBehaviour.Explode;
            ships[1].ImmuneTicks = 30;
            Place(ships[1], right - 1.2f, 0);
            ships[1].Velocity = new Vector2(0.3f, 0);
            _f.Step(5);
            Assert.True(ships[1].Active);

            ships[1].ImmuneTicks = 0;
            // Player 0 is marked as the last to hit ship 1, so the ring-out is credited as player
            // 0's kill.
            ships[1].LastHitByPlayerId = 0;
            ships[1].LastHitTicks = 60;
            Place(ships[1], right - 1.2f, 0);
            ships[1].Velocity = new Vector2(0.3f, 0);
            _f.Step(5);
            Assert.False(ships[1].Active);
            Assert.Equal(1, _game.GetPlayer(0).Kills);
            // The explosion adds a particle system to the non-deterministic actors.
            Assert.Contains(Scene.NonDeterministicActors, a => a is ParticleSystem);

            // After the respawn delay the ship returns at its own spawn point with full health and
            // fresh immunity.
            _f.Step(Scene.RespawnTicks + 1);
            Assert.True(ships[1].Active);
            Assert.Equal(Scene.Arena.GetSpawnPoint(1), ships[1].Position);
            Assert.Equal(Ship.MaxHealth, ships[1].Health);
            Assert.True(ships[1].ImmuneTicks > 0);

            // With nobody to credit, the ring-out is the ship's own kill.
            ships[1].ImmuneTicks = 0;
            Place(ships[1], right - 1.2f, 0);
            ships[1].Velocity = new Vector2(0.3f, 0);
            _f.Step(5);
            // Deaths now count both ring-outs, and a ring-out with no one to credit takes one kill
            // away from its own player, which leaves -1.
            Assert.Equal(2, _game.GetPlayer(1).Deaths);
            Assert.Equal(-1, _game.GetPlayer(1).Kills);
        }

        [Fact]
        public void EveryWeaponFiresItsOwnBulletsWhichStopAtTheWallsAndRunsOutToTheDefault()
        {
            Ship ship = StartMatch(0)[0];
            Player player = _game.GetPlayer(0);
            // Every weapon type except None is fired once through its weapon class.
            foreach (WeaponType type in Enum.GetValues(typeof(WeaponType)).Cast<WeaponType>().Where(t => t != WeaponType.None))
            {
                ActorClass weaponClass = Weapon.WeaponClass(type).Value;
                FireOnce(ship, player, weaponClass);
            }
            FireOnce(ship, player, ActorClass.LightningWeapon);

            // A bullet stops where it meets the wall, well before its life runs out.
            Place(ship, 0, 0);
            Bullet bullet = Shoot(ship, ActorClass.StandardBullet);
            for (int i = 0; i < 40 && bullet.Active; i++)
                _f.Step(1);
            Assert.False(bullet.Active);
            // Fired along +X from the origin, the bullet is stopped with its edge on the x = 13
            // wall, checked to two decimal places.
            Assert.Equal(13.0f - bullet.PhysicsData.CollisionRadius, bullet.Position.X, 2);

            // The last shot of a powerup weapon gives back the default weapon.
            ship.SetWeapon(ActorClass.ShotgunWeapon, false);
            ship.Weapon.Ammo = 1;
            player.Fire = true;
            _f.Step(1);
            player.Fire = false;
            Assert.Equal(ActorClass.StandardWeapon, ship.Weapon.ActorClass);
            Assert.Equal(-1, ship.Weapon.Ammo);
        }

        private void FireOnce(Ship ship, Player player, ActorClass weaponClass)
        {
            Place(ship, 0, 0);
            ship.SetWeapon(weaponClass, false);
            Weapon weapon = ship.Weapon;
            // The bullet class name is taken from the weapon's name, for example ShotgunWeapon
            // becomes ShotgunBullet.
            string bulletClass = weaponClass.ToString().Replace("Weapon", "Bullet");
            player.Fire = true;
            _f.Step(1);
            player.Fire = false;

            List<Bullet> bullets = Scene.Actors.OfType<Bullet>().ToList();
            // Every bullet in the scene is counted, so the last weapon's bullets must be gone
            // first; the shotgun fires 5 bullets and every other weapon 1, while each shot uses
            // one round of ammo.
            Assert.Equal(weaponClass == ActorClass.ShotgunWeapon ? 5 : 1, bullets.Count);
            Assert.All(bullets, b => Assert.Equal(bulletClass, b.ActorClass.ToString()));
            Assert.Equal(weapon.MaxAmmo - 1, weapon.Ammo);
            // The railgun's trail is drawn once its slug stops.
            if (weaponClass == ActorClass.RailgunWeapon)
            {
                Assert.Contains(Scene.NonDeterministicActors, a => a is RailgunBulletSpecialEffect);
                // Particles are cleared first so that any active ones ten steps later come from
                // the railgun's trail.
                Scene.KillParticles();
                _f.Step(10);
                Assert.NotEmpty(ActiveParticles());
            }

            // Two hundred steps let every bullet end, so the next weapon's count starts from an
            // empty scene.
            _f.Step(200);
            Assert.Empty(Scene.Actors.OfType<Bullet>());
        }

        [Fact]
        public void HomingBulletsTurnTowardTheNearestShipTheyMayHitAndBombsHitEveryShipInTheirBlast()
        {
            // Each ship is on its own team, so any of them can be hit.
            Ship[] ships = StartMatch(0, 1, 2);
            Place(ships[0], 0, 0);
            Place(ships[1], 0, 6);
            Place(ships[2], -10, -6);
            Bullet missile = Shoot(ships[0], ActorClass.HomingBullet);
            _f.Step(10);
            // Fired along +X, the missile turns toward ship 1 at (0, 6), which is nearer than ship
            // 2; 10 steps later its facing is more than 0.5 radians toward +Y.
            Assert.True(missile.Direction > 0.5f);
            _f.Step(60);
            Assert.False(missile.Active);
            Assert.Equal(Ship.MaxHealth - missile.Damage, ships[1].Health);
            Assert.Equal(Ship.MaxHealth, ships[2].Health);

            Place(ships[1], 3, 0);
            // Ship 1 is straight ahead of the bomb and ship 2 is 2.5 units to one side, so the
            // blast catches both and pushes ship 2 further along +Y; the shooter is outside the
            // blast.
            Place(ships[2], 3, 2.5f);
            ships[1].Health = ships[2].Health = Ship.MaxHealth;
            Shoot(ships[0], ActorClass.BombBullet);
            _f.Step(10);
            Assert.True(ships[1].Health < Ship.MaxHealth);
            Assert.True(ships[2].Health < Ship.MaxHealth);
            Assert.True(ships[2].Velocity.Y > 0);
            Assert.Equal(Ship.MaxHealth, ships[0].Health);
        }

        [Fact]
        public void ParticleSystemsEmitAsTheParticlesAndPlayerColoursSettingsSayAlsoWithNoMatch()
        {
            // With no match running, particle systems are still expected to emit.
            Scene.EndMatch();
            Colour red = new Colour(1, 0, 0, 1);
            foreach (var c in new[] { (Particles: 0.5f, PlayerColours: 1.0f), (Particles: 0.0f, PlayerColours: 1.0f), (Particles: 1.0f, PlayerColours: 0.0f) })
            {
                _game.EnvironmentSettings.Particles = c.Particles;
                _game.EnvironmentSettings.PlayerColoursValue = c.PlayerColours;
                Scene.KillParticles();
                Scene.AddParticleSystem("ShipExplosion", Vector2.Zero, 0.01f, 0, red);
                _f.Step(1);
                int count = ActiveParticles().Count(p => p.Tint == Color.Red);
                // The test expects 150 particles at Particles 1.0, scaled by the setting, for
                // example 0.5 gives 75; they take the red tint only when PlayerColoursValue is 1.
                Assert.Equal(c.PlayerColours == 1.0f ? (int)(150 * c.Particles) : 0, count);
            }

            // The title screen's fireworks, made as IntroMenu makes them.
            Scene.KillParticles();
            ParticleSystem fireworks = (ParticleSystem)_game.ActorFactory.Create(ActorClass.ParticleSystem);
            // A lifetime of 0.4 ends the fireworks system within the 30 steps, while the particles
            // it made stay active until KillParticles removes them.
            fireworks.Lifetime = 0.4f;
            fireworks.Template = _game.ParticleSystemTemplateManager.GetTemplate("MenuFireworks1");
            Scene.AddNonDeterministicActor(fireworks);
            _f.Step(30);
            Assert.False(fireworks.Active);
            Assert.NotEmpty(ActiveParticles());
            Scene.KillParticles();
            Assert.Empty(ActiveParticles());
        }

        [Fact]
        public void ExplosionsFlashAndShakeAsTheSettingsSayAndTheGameCameraFollowsTheShips()
        {
            Ship[] ships = StartMatch(0, 1);
            _game.EnvironmentSettings.ScreenFlash = 0.0f;
            _game.EnvironmentSettings.ScreenShake = 0.0f;
            // A hit of 1000 destroys the ship at once; with both settings at zero, there is
            // neither a flash nor a shake.
            ships[1].RegisterHit(ships[0], 1000);
            _f.Step(1);
            Assert.False(ships[1].Active);
            Assert.Null(Scene.ScreenFlash);
            Assert.Equal(Vector3.Zero, _game.CameraManager.Shake);

            _game.EnvironmentSettings.ScreenFlash = 0.5f;
            _game.EnvironmentSettings.ScreenShake = 1.0f;
            ships[0].RegisterHit(ships[1], 1000);
            // The flash is set within RegisterHit itself, before any step; with the flash setting
            // at 0.5 its alpha is 0.3.
            Assert.Equal(0.3f, Scene.ScreenFlash.Colour.A, 3);
            _f.Step(1);
            Assert.NotEqual(Vector3.Zero, _game.CameraManager.Shake);

            // Both ships back at (8, 4) and (10, 4): the camera pans over to them.
            _f.Step(Scene.RespawnTicks + 30);
            _game.EnvironmentSettings.DynamicCamera = true;
            Place(ships[0], 8, 4);
            Place(ships[1], 10, 4);
            _f.Step(250);
            // The inverse of the view matrix gives the camera's position in world space.
            Vector3 eye = Matrix.Invert(_game.ViewMatrix).Translation;
            // The camera centres on the midpoint (9, 4) of the two ships and moves in closer than
            // its resting distance.
            Assert.Equal(9.0f, eye.X, 0);
            Assert.Equal(4.0f, eye.Y, 0);
            Assert.True(eye.Z < CameraManager.Distance);
            // Within its dead zone the zoom rests.
            _f.Step(1);
            Assert.Equal(eye, Matrix.Invert(_game.ViewMatrix).Translation);

            _game.EnvironmentSettings.DynamicCamera = false;
            _f.Step(1);
            // With the dynamic camera off, one step puts the camera back at (0, 0, Distance).
            Assert.Equal(new Vector3(0, 0, CameraManager.Distance), Matrix.Invert(_game.ViewMatrix).Translation);
        }
    }
}
