/*
 * Tests the single player menu and a mission's match through the shared game from the "Game"
 * collection fixture. Each test calls OpenMission, which closes all menus, sets the primary
 * controller, gamertag and first profile, picks Easy and a mission by its index, and then pushes
 * the single player menu. The menu's private controls are read through GameFixture.Field. Tests
 * that change a profile's kill counts set them back to zero at their end. Dispose turns the trial
 * back on, restores the fixed time step and closes menus so the next test in the collection starts
 * from the same state.
 */
using System;
using Microsoft.Xna.Framework.GamerServices;
using Xunit;

namespace Sumo.Tests
{
    /// <summary>
    /// The single player and feature locked jobs: the single player menu's missions and medals from the
    /// primary profile, the trial's padlock and locked screen, and a mission's match keeping its kills
    /// and medal.
    /// </summary>
    [Collection("Game")]
    public class SinglePlayerTests : IDisposable
    {
        private readonly GameFixture _fixture;
        private SumoGame Game => _fixture.Game;

        public SinglePlayerTests(GameFixture fixture)
        {
            _fixture = fixture;
            // Without a fixed time step and with no sleep while the window is inactive, each
            // stepped frame runs at once instead of waiting for the clock.
            Game.IsFixedTimeStep = false;
            Game.InactiveSleepTime = TimeSpan.Zero;
        }

        public void Dispose()
        {
            // Trial mode is put back on here because the trial test switches it off partway
            // through.
            Guide.IsTrialMode = true;
            Game.IsFixedTimeStep = true;
            Game.MenuManager.CloseAllMenus();
            _fixture.Step(2);
        }

        /// <summary>
        /// Opens the single player menu on an Easy mission for player1, as the title's press start
        /// and the main menu leave it.
        /// </summary>
        private SinglePlayerMenu OpenMission(int missionId)
        {
            // Menus left open by an earlier test are closed, and two frames are stepped, before
            // the primary player and mission are chosen.
            Game.MenuManager.CloseAllMenus();
            _fixture.Step(2);
            Game.MenuManager.SetPrimaryControllerId();
            Game.PrimaryGamertag = Game.BuiltInPlayerNames[0];
            Game.PrimaryPlayerProfile = Game.PlayerProfileManager.Profiles[0];
            Game.EnvironmentSettings.Player1Difficulty = Difficulty.Easy;
            // The mission is chosen by the title of the Easy mission at missionId, so the index
            // must be within that list.
            Game.EnvironmentSettings.GameOptions.MissionName = Game.MissionManager.GetMissions(Difficulty.Easy)[missionId].Title;
            // GetMenu hands back the menu instance and AddMenu pushes it; the two steps after it
            // let the menu show the settings chosen above.
            SinglePlayerMenu menu = (SinglePlayerMenu)Game.MenuManager.GetMenu(MenuType.SinglePlayer);
            Game.MenuManager.AddMenu(menu);
            _fixture.Step(2);
            return menu;
        }

        [Fact]
        public void TheMenuShowsTheMissionAndLightsTheMedalsThatTheProfilesKillsReach()
        {
            // Mission index 1 is used so that the profile's EasyKills slot 1 drives the medals
            // checked below.
            Mission mission = Game.MissionManager.GetMissions(Difficulty.Easy)[1];
            // More than four missions are needed because the trial test opens index 4, and the
            // Hard list must have as many missions as the manager counts.
            Assert.True(Game.MissionManager.Count > 4);
            Assert.Equal(Game.MissionManager.Count, Game.MissionManager.GetMissions(Difficulty.Hard).Count);
            // Setting the kills exactly to the silver threshold should light the bronze and silver
            // medals and leave gold dimmed, assuming gold needs more kills than silver.
            Game.PlayerProfileManager.Profiles[0].EasyKills[1] = mission.SilverMedal;
            // Clearing the primary profile shows that OpenMission itself supplies the profile the
            // menu reads.
            Game.PrimaryPlayerProfile = null;

            SinglePlayerMenu menu = OpenMission(1);
            Assert.Equal(mission.Description, GameFixture.Field<LabelControl>(menu, "_descriptionLabel").Text);
            Assert.Equal(mission.GoldMedal.ToString(), GameFixture.Field<LabelControl>(menu, "_goldKillsLabel").Text);
            Assert.Equal(mission.SilverMedal.ToString(), GameFixture.Field<LabelControl>(menu, "_playerKillsLabel").Text);
            // A medal that is reached is drawn at full alpha (1.0); one not yet reached is drawn
            // at 0.15.
            Assert.Equal(1.0f, GameFixture.Field<ImageControl>(menu, "_bronzeMedalImage").Tint.A);
            Assert.Equal(1.0f, GameFixture.Field<ImageControl>(menu, "_silverMedalImage").Tint.A);
            Assert.Equal(0.15f, GameFixture.Field<ImageControl>(menu, "_goldMedalImage").Tint.A);
            // Profile kills are shared by every test, so this one is reset.
            Game.PlayerProfileManager.Profiles[0].EasyKills[1] = 0;
        }

        [Fact]
        public void InTheTrialTheFifthMissionIsLockedAndPlayOpensTheLockedScreen()
        {
            // Index 4 is the fifth mission, which carries a padlock while the trial is on.
            SinglePlayerMenu menu = OpenMission(4);
            Assert.True(GameFixture.Field<ImageControl>(menu, "_missionPadlock").Visible);
            // Click invokes the menu's PlayButtonClick handler by name, as pressing Play would.
            GameFixture.Click(menu, "PlayButtonClick");
            _fixture.Step(2);
            FeatureLockedMenu locked = Assert.IsType<FeatureLockedMenu>(Game.MenuManager.TopMenu);
            // The locked screen is expected to show four unlock controls, while the game stays in
            // the menu state and no match starts.
            Assert.Equal(4, locked.UnlockControls.Length);
            Assert.IsType<MenuGameState>(Game.CurrentState);

            // Only a test can switch the trial off; the padlock goes and the mission would play.
            Guide.IsTrialMode = false;
            menu = OpenMission(4);
            Assert.False(GameFixture.Field<ImageControl>(menu, "_missionPadlock").Visible);
        }

        [Fact]
        public void AMissionsMatchKeepsBetterKillsAndShowsTheMedalTheyReach()
        {
            Mission mission = Game.MissionManager.GetMissions(Difficulty.Easy)[0];
            PlayerProfile profile = Game.PlayerProfileManager.Profiles[0];
            // Starting from zero kills means any kills made in the match count as better and must
            // be stored.
            profile.EasyKills[0] = 0;

            SinglePlayerMenu menu = OpenMission(0);
            GameFixture.Click(menu, "PlayButtonClick");
            _fixture.Step(2);
            Assert.Same(Game.PlayGameState, Game.CurrentState);
            // The match holds the human player plus the mission's bots.
            Assert.Equal(1 + mission.GameOptions.BotCount, Game.TeamManager.Players.Count);

            // Undrawn frames, for speed, to the end of the mission's one minute match.
            Game.GetPlayer(0).AddKills(mission.GoldMedal, 1);
            // Frames run until the match leaves PlayGameState, which happens when the match time
            // ends.
            while (Game.CurrentState is PlayGameState)
            {
                Game.SuppressDraw();
                Game.RunOneFrame();
            }
            _fixture.Step(2);
            int kills = Game.GetPlayer(0).Kills;
            Assert.True(kills >= mission.GoldMedal);
            // The kills are kept both in the profile in memory and in its saved file under
            // Profiles/<name>.xml.
            Assert.Equal(kills, profile.EasyKills[0]);
            Assert.Equal(kills, Game.StorageManager.Load<PlayerProfile>("Profiles/" + profile.Name + ".xml").EasyKills[0]);

            ResultsMenu results = Assert.IsType<ResultsMenu>(Game.MenuManager.TopMenu);
            MedalGainedControl medal = null;
            // The results menu's private control list is scanned, and the last MedalGainedControl
            // found in it is kept.
            foreach (MenuControl control in GameFixture.Field<System.Collections.IEnumerable>(results, "_controls"))
                medal = control as MedalGainedControl ?? medal;
            Assert.NotNull(medal);
            // The medal control is tinted in the gold medal's colour, since the kills reached
            // gold.
            Assert.Equal(MissionManager.GetMedalColour(Medal.Gold), medal.Tint);

            // Fewer kills the next time keep the best, with no new medal.
            Assert.Equal(Medal.None, Game.MissionManager.KeepMissionKills(profile, 1));
            Assert.Equal(kills, profile.EasyKills[0]);

            menu = OpenMission(0);
            // With the stored best at gold, the gold medal is now lit at full alpha.
            Assert.Equal(1.0f, GameFixture.Field<ImageControl>(menu, "_goldMedalImage").Tint.A);
            profile.EasyKills[0] = 0;
        }
    }
}
