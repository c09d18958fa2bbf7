/*
 * Runs whole matches in the one shared SumoGame, one update per frame, checking the
 * menus-to-results path, pause and quit, scoring and ranking rules, bot targeting and GameOptions
 * storage. StartMatch writes the options for one keyboard human and two bots on teams of their own
 * and clicks play; EndMatch quits any running match and closes the menus, so that the next test
 * starts from no menu. The constructor changes the game's timing and Dispose restores it, since
 * every test class shares the game.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Xunit;

namespace Sumo.Tests
{
    /// <summary>
    /// The multiplayer and match jobs: a match set up through the menus' own code, played frame by
    /// frame to its results, and the rules it rests on (scores, team kills, rankings, bots, pause).
    /// </summary>
    [Collection("Game")]
    public class MatchTests : IDisposable
    {
        private readonly GameFixture _fixture;
        /// <summary>
        /// Kept so Dispose can restore the shared game's timing for other test classes.
        /// </summary>
        private readonly bool _fixedTimeStep;
        private readonly TimeSpan _inactiveSleepTime;
        private SumoGame Game => _fixture.Game;

        /// <summary>
        /// Frames run one update each and without waiting, so a minute's match takes 3600 quick
        /// frames.
        /// </summary>
        public MatchTests(GameFixture fixture)
        {
            _fixture = fixture;
            _fixedTimeStep = Game.IsFixedTimeStep;
            _inactiveSleepTime = Game.InactiveSleepTime;
            Game.IsFixedTimeStep = false;
            // With no sleep, frames run even while the test window is not active.
            Game.InactiveSleepTime = TimeSpan.Zero;
        }

        public void Dispose()
        {
            Game.IsFixedTimeStep = _fixedTimeStep;
            Game.InactiveSleepTime = _inactiveSleepTime;
        }

        /// <summary>
        /// Sets up one keyboard human and two bots (each on a team of its own) with a match of the
        /// given minutes, and presses the game options menu's play.
        /// </summary>
        private void StartMatch(int minutes = 1, string bot1 = "Brawler", string bot2 = "Sniper")
        {
            Game.MenuManager.CloseAllMenus();
            _fixture.Step(2);
            GameOptions options = Game.EnvironmentSettings.GameOptions;
            options.Player1 = Game.BuiltInPlayerNames[0];
            // Empty names leave only the first slot as a human player.
            options.Player2 = options.Player3 = options.Player4 = string.Empty;
            options.HumanCount = 1;
            options.BotCount = 2;
            options.PlayerCount = 3;
            options.Bot1 = bot1;
            options.Bot2 = bot2;
            options.Team1Id = 0;
            options.Team2Id = 1;
            options.Team3Id = 2;
            options.Team4Id = 3;
            options.GameRules.MatchTime = minutes;
            options.GameRules.SpawnPowerups = 0;
            // A static setting, so it stays for every later match of the run.
            ChoosePlayersMenu.Player1ControlType = ControlType.GamePadKeyboard;

            Menu menu = Game.MenuManager.GetMenu(MenuType.GameOptions);
            Game.MenuManager.AddMenu(menu);
            _fixture.Step();
            // The private handler is called just as the play button would call it; the two steps
            // let the play state take over.
            GameFixture.Click(menu, "PlayButtonClick");
            _fixture.Step(2);
        }

        private void EndMatch()
        {
            // Quits only while a match runs, through the concrete play state.
            if (Game.CurrentState is PlayGameState)
                ((PlayGameState)Game.PlayGameState).QuitMatch();
            Game.MenuManager.CloseAllMenus();
            _fixture.Step(2);
        }

        [Fact]
        public void MatchPlaysFromTheMenusToTheResultsAndBackToTheMainMenu()
        {
            StartMatch();
            Assert.Same(Game.PlayGameState, Game.CurrentState);
            Assert.Equal(3, Game.TeamManager.Players.Count);
            Assert.All(Game.TeamManager.Players, player => Assert.NotNull(player.Ship));
            Assert.False(Game.TeamManager.GetPlayer(0).IsBot);
            Assert.True(Game.TeamManager.GetPlayer(2).IsBot);
            Assert.Equal(DemoRecorderState.Recording, Game.DemoRecorder.State);
            Assert.True(Game.Hud.Visible);

            Vector2 start = Game.GetPlayer(1).Ship.Position;
            // 60 frames make one second, so the one-minute clock reads 0:59 and the bots have
            // moved.
            _fixture.Step(60);
            Assert.Equal("0:59", Game.Hud.TimeText);
            Assert.NotEqual(start, Game.GetPlayer(1).Ship.Position);

            // Undrawn frames, for speed, to the match's last second.
            for (int i = 0; i < 3600 - 62 - 1; i++)
            {
                Game.SuppressDraw();
                Game.RunOneFrame();
            }
            Assert.Equal("0:01", Game.Hud.TimeText);
            Assert.IsType<PlayGameState>(Game.CurrentState);
            // Three more frames pass the end of the match; the recorder must then hold exactly
            // 3600 frames.
            _fixture.Step(3);
            Assert.IsType<MenuGameState>(Game.CurrentState);
            Assert.False(Game.Hud.Visible);
            Assert.False(Game.Scene.Arena.IsActive);
            Assert.Equal(DemoRecorderState.Stopped, Game.DemoRecorder.State);
            Assert.Equal(3600, Game.DemoRecorder.Frames.Count);
            ResultsMenu results = Assert.IsType<ResultsMenu>(Game.MenuManager.TopMenu);
            // Exactly one team ranked first gives a text ending " wins"; a shared first place
            // gives one ending "a draw".
            Assert.EndsWith(Game.TeamManager.ActiveTeams.Count(team => team.Ranking == 1) == 1 ? " wins" : "a draw", results.WinnerText);

            GameFixture.Click(results, "ContinueButtonClick");
            _fixture.Step(30);
            Assert.IsType<MainMenu>(Game.MenuManager.TopMenu);
            Game.MenuManager.CloseAllMenus();
            _fixture.Step(2);
        }

        [Fact]
        public void PauseHoldsTheMatchUntilResumedAndQuitLeavesForTheMainMenu()
        {
            StartMatch();
            PlayGameState play = (PlayGameState)Game.PlayGameState;
            _fixture.Step(30);
            play.Pause();
            _fixture.Step();
            PauseMenu pause = Assert.IsType<PauseMenu>(Game.MenuManager.TopMenu);
            Vector2 position = Game.GetPlayer(1).Ship.Position;
            string time = Game.Hud.TimeText;
            // While paused, 90 frames must change neither the clock nor the ship.
            _fixture.Step(90);
            Assert.Equal(time, Game.Hud.TimeText);
            Assert.Equal(position, Game.GetPlayer(1).Ship.Position);

            GameFixture.Click(pause, "ResumeButtonClick");
            _fixture.Step(90);
            Assert.False(play.IsPaused);
            Assert.NotEqual(time, Game.Hud.TimeText);

            play.Pause();
            _fixture.Step();
            // Quitting from the pause menu must clear the arena and every actor and return to the
            // main menu.
            GameFixture.Click(Game.MenuManager.TopMenu, "QuitButtonClick");
            _fixture.Step(30);
            Assert.IsType<MenuGameState>(Game.CurrentState);
            Assert.False(Game.Scene.Arena.IsActive);
            Assert.Empty(Game.Scene.Actors);
            Assert.IsType<MainMenu>(Game.MenuManager.TopMenu);
            Game.MenuManager.CloseAllMenus();
            _fixture.Step(2);
        }

        [Fact]
        public void ScoresKillsAndTeamKillsDecideTheRankings()
        {
            StartMatch(bot1: "Rookie", bot2: "Rookie");
            TeamManager teams = Game.TeamManager;
            Player human = teams.GetPlayer(0), bot1 = teams.GetPlayer(1), bot2 = teams.GetPlayer(2);
            // With nothing scored every team ties at rank 1.
            Assert.All(teams.ActiveTeams, team => Assert.Equal(1, team.Ranking));

            Assert.Equal(100, human.AddScore(100, bot1.PlayerId));
            human.AddKills(1, bot1.PlayerId);
            Assert.Equal(1, human.Kills);
            Assert.Equal(1, bot1.Deaths);
            Assert.Equal(1, human.Team.Ranking);
            // The human's kill puts that team first and both bots tie at 2.
            Assert.Equal(2, bot1.Team.Ranking);
            Assert.Equal(2, bot2.Team.Ranking);
            bot2.AddScore(250, human.PlayerId);
            // Bot2's 250 points beat the human's 100 yet it ranks second, so kills count before
            // score; score then puts bot2 ahead of bot1.
            Assert.Equal(2, bot2.Team.Ranking);
            Assert.Equal(3, bot1.Team.Ranking);

            // Team mates: a hit or a kill of one counts against the hitter.
            teams.Teams[0].AddPlayer(bot1);
            // A hit on a team mate subtracts: the 100 points come back as -100, and the kill takes
            // the human's count from 1 to 0.
            Assert.Equal(-100, human.AddScore(100, bot1.PlayerId));
            human.AddKills(1, bot1.PlayerId);
            Assert.Equal(0, human.Kills);
            Assert.Equal(2, bot1.Deaths);
            // Bot2 with 250 leads; the human and bot1 both have no kills and no score, and bot1's
            // 2 deaths put it last.
            Assert.Equal(new[] { bot2, human, bot1 }, teams.Standings);
            EndMatch();
        }

        [Fact]
        public void BotsPickTheirTargetByIntelligenceAndCloseInByAggression()
        {
            StartMatch(bot1: "Rookie", bot2: "Rookie");
            Player human = Game.GetPlayer(0), bot = Game.GetPlayer(1), other = Game.GetPlayer(2);
            human.Ship.Position = new Vector2(-10, 0);
            other.Ship.Position = new Vector2(5, 0);
            bot.Ship.Position = new Vector2(0, 0);
            // Two kills make the human the leader while the other ship, 5 away, is the nearest.
            human.AddKills(2, other.PlayerId);

            bot.BotProfile = new BotProfile { Name = "nearest", Intelligence = 0.0f, Aggression = 1.0f, Agility = 1.0f, Accuracy = 1.0f };
            bot.Update();
            // With intelligence 0 the bot takes the nearest ship, at +5, and thrusts and aims
            // toward +x.
            Assert.Same(other.Ship, bot.Bot.Target);
            Assert.True(bot.Thrust.X > 0);
            Assert.True(bot.Aim.X > 0);

            bot.BotProfile = new BotProfile { Name = "leader", Intelligence = 1.0f, Aggression = 1.0f, Agility = 1.0f, Accuracy = 1.0f };
            bot.Update();
            Assert.Same(human.Ship, bot.Bot.Target);
            // With intelligence 1 it takes the leader at -10 and thrusts toward -x.
            Assert.True(bot.Thrust.X < 0);

            // A middle bot goes for the weakest: a farther, damaged ship over a nearer, healthy one.
            human.Ship.Health = 30.0f;
            bot.BotProfile = new BotProfile { Name = "weakest", Intelligence = 0.5f };
            bot.Update();
            Assert.Same(human.Ship, bot.Bot.Target);

            // A timid bot backs away from a target nearer than it likes, and punches only up close.
            bot.BotProfile = new BotProfile { Name = "timid", Aggression = 0.0f, Agility = 1.0f };
            // Several updates let the timid bot settle; it backs away from the ship 5 away and
            // does not punch.
            for (int i = 0; i < 10; i++)
                bot.Update();
            Assert.Same(other.Ship, bot.Bot.Target);
            Assert.True(bot.Thrust.X < 0);
            Assert.False(bot.Punch);

            // A team mate is never a target.
            Game.TeamManager.Teams[bot.Team.Id].AddPlayer(other);
            bot.BotProfile = new BotProfile { Name = "nearest" };
            bot.Update();
            Assert.Same(human.Ship, bot.Bot.Target);
            EndMatch();
        }

        [Fact]
        public void GameOptionsKeepTheirRulesThroughStorage()
        {
            GameOptions options = new GameOptions { Player2 = "player2", BotCount = 3, Team3Id = -1 };
            options.GameRules.MatchTime = 7;
            options.GameRules.RingoutBehaviour = RingoutBehaviour.Explode;
            options.GameRules.TeamKills = true;
            Game.StorageManager.Save(options, "match-test-options.xml");
            GameOptions loaded = Game.StorageManager.Load<GameOptions>("match-test-options.xml");
            // The file is deleted before the asserts, so a failing assert leaves nothing behind in
            // the save folder.
            Game.StorageManager.Delete("match-test-options.xml");

            Assert.Equal("player2", loaded.Player2);
            Assert.Equal(3, loaded.BotCount);
            Assert.Equal(-1, loaded.Team3Id);
            Assert.Equal(7, loaded.GameRules.MatchTime);
            Assert.Equal(RingoutBehaviour.Explode, loaded.GameRules.RingoutBehaviour);
            Assert.True(loaded.GameRules.TeamKills);
            // PunchDamage was never set, so its default value must come through the save and load.
            Assert.Equal(PunchDamage.NormalDamage, loaded.GameRules.PunchDamage);
        }
    }
}
