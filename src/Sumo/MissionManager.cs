using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;

namespace Sumo
{
    /// <summary>
    /// The single player missions of each difficulty, read from Content/Data/Missions.xml, and the
    /// mission being played. Every difficulty holds the same missions in the same order, so one
    /// index picks the same mission at each difficulty.
    /// </summary>
    public class MissionManager
    {
        private SumoGame _game;
        private MissionFile _missions = new MissionFile();
        private ResultsMenu _resultsMenu;
        private MedalGainedControl _medalGainedControl;

        public MissionManager(SumoGame game)
        {
            _game = game;
        }

        public void LoadContent()
        {
            using (Stream stream = File.OpenRead(Path.Combine(Platform.ContentRoot, "Data", "Missions.xml")))
            {
                _missions = (MissionFile)new XmlSerializer(typeof(MissionFile)).Deserialize(stream);
            }
            if (_missions.Medium.Count != _missions.Easy.Count || _missions.Hard.Count != _missions.Easy.Count)
            {
                throw new InvalidDataException("Missions.xml must hold as many Medium and Hard missions as Easy ones.");
            }
        }

        /// <summary>
        /// The mission chosen by SetMissionId, or null before one is chosen.
        /// </summary>
        public Mission CurrentMission { get; private set; }

        public Difficulty CurrentDifficulty { get; private set; }

        public int CurrentMissionId { get; private set; }

        /// <summary>
        /// The number of missions of each difficulty.
        /// </summary>
        public int Count
        {
            get { return _missions.Easy.Count; }
        }

        public List<Mission> GetMissions(Difficulty difficulty)
        {
            switch (difficulty)
            {
                case Difficulty.Medium:
                    return _missions.Medium;
                case Difficulty.Hard:
                    return _missions.Hard;
                default:
                    return _missions.Easy;
            }
        }

        public void SetMissionId(Difficulty difficulty, int missionId)
        {
            CurrentDifficulty = difficulty;
            CurrentMissionId = missionId;
            CurrentMission = GetMissions(difficulty)[missionId];
        }

        /// <summary>
        /// After the current mission's match: keeps the human's kills in the profile when they
        /// beat its best for this mission and difficulty, and saves it. Gives the medal that these
        /// kills newly reach, or Medal.None when they reach none better than before.
        /// </summary>
        public Medal KeepMissionKills(PlayerProfile profile, int kills)
        {
            if (CurrentMission == null || profile == null)
                return Medal.None;

            int[] bestKills = profile.GetKills(CurrentDifficulty);
            int best = bestKills[CurrentMissionId];
            if (kills <= best)
                return Medal.None;

            bestKills[CurrentMissionId] = kills;
            _game.PlayerProfileManager.Save(profile);

            Medal medal = CurrentMission.GetMedal(kills);
            return medal > CurrentMission.GetMedal(best) ? medal : Medal.None;
        }

        /// <summary>
        /// After the current mission's match, from QuitGame: keeps the human's (player 0's) kills
        /// and shows a medal newly reached on the results menu, with its sound.
        /// </summary>
        public void MissionPlayed(ResultsMenu results)
        {
            Player player = _game.GetPlayer(0);
            Medal medal = KeepMissionKills(player.Profile, player.Kills);

            // The menu manager keeps one results menu, so its medal control is added once.
            if (results != _resultsMenu)
            {
                _resultsMenu = results;
                _medalGainedControl = new MedalGainedControl(_game);
                _medalGainedControl.TextureInfo = _game.TextureManager.GetTextureInfo("Medal1");
                _medalGainedControl.Size = new Vector2(2.5f);
                _medalGainedControl.Position = new Vector2(0.0f, -3.2f);
                results.AddResultControl(_medalGainedControl, -1);
            }

            if (medal != Medal.None)
            {
                _medalGainedControl.Show(GetMedalColour(medal));
                _game.PlaySound("MedalGained");
            }
        }

        /// <summary>
        /// A medal's tint, as the single player menu draws it.
        /// </summary>
        public static Colour GetMedalColour(Medal medal)
        {
            switch (medal)
            {
                case Medal.Gold:
                    return Colour.Yellow;
                case Medal.Silver:
                    return Colour.LightGrey;
                default:
                    return Colour.Orange;
            }
        }

        /// <summary>
        /// The layout of Missions.xml: one list of missions for each difficulty.
        /// </summary>
        [XmlRoot("Missions")]
        public class MissionFile
        {
            public List<Mission> Easy = new List<Mission>();

            public List<Mission> Medium = new List<Mission>();

            public List<Mission> Hard = new List<Mission>();
        }
    }
}
