// Stand-in for the game's online score server, www.game-scores.example (see
// src/Sumo/WebManager.cs): the profiles and scores it has been sent, and its answers.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace ScoreServer
{
    /// <summary>
    /// Profiles and scores kept in memory, and in a file if one is given. Every answer is plain
    /// text: "OK:" and fields split by '|' when the request succeeds, which WebManager reports as
    /// LastResult true with the text after "OK:" as LastResponse; otherwise a plain message,
    /// which it reports as LastResult false with the message as LastResponse.
    /// </summary>
    public class ScoreStore
    {
        private readonly object _lock = new object();
        private readonly List<string[]> _profiles = new List<string[]>();
        private readonly List<string[]> _scores = new List<string[]>();
        private readonly string _file;

        // Fields of a profile record and of a score record, as kept in the file.
        private const int ProfileGuid = 1, ProfileName = 2, ProfilePassword = 3;
        private const int ScoreGame = 1, ScoreMission = 2, ScoreName = 3, ScoreValue = 4, ScoreKills = 5, ScoreDeaths = 6;

        /// <summary>
        /// Starts empty, or with what the file holds: one tab-separated record a line.
        /// </summary>
        public ScoreStore(string file)
        {
            _file = file;
            if (file != null && File.Exists(file))
            {
                foreach (string line in File.ReadAllLines(file))
                {
                    string[] record = line.Split('\t');
                    if (record[0] == "profile" && record.Length == 4)
                    {
                        _profiles.Add(record);
                    }
                    else if (record[0] == "score" && record.Length == 9)
                    {
                        _scores.Add(record);
                    }
                }
            }
        }

        /// <summary>
        /// The answer to a page of the server with its query, or null for an unknown page.
        /// </summary>
        public string Answer(string page, NameValueCollection query)
        {
            lock (_lock)
            {
                switch (page)
                {
                    case "/addprofile.php":
                        return AddProfile(query);
                    case "/retrieve_profile.php":
                        return RetrieveProfile(query);
                    case "/addscore.php":
                        return AddScore(query);
                    case "/hiscores.php":
                        return HiScores(query);
                    default:
                        return null;
                }
            }
        }

        /// <summary>
        /// guid, name, pwd: keeps a new profile. Answers "OK:guid"; a name or guid already taken
        /// is refused.
        /// </summary>
        private string AddProfile(NameValueCollection query)
        {
            string error = null;
            string guid = Text(query, "guid", true, ref error);
            string name = Text(query, "name", true, ref error);
            string password = Text(query, "pwd", true, ref error);
            if (error != null)
            {
                return error;
            }

            if (FindProfile(name) != null)
            {
                return "name already taken";
            }

            if (_profiles.Any(profile => profile[ProfileGuid] == guid))
            {
                return "guid already taken";
            }

            _profiles.Add(new string[] { "profile", guid, name, password });
            Save();
            return "OK:" + guid;
        }

        /// <summary>
        /// name, pwd: answers "OK:guid|name" of the stored profile; an unknown name or a wrong
        /// password is refused.
        /// </summary>
        private string RetrieveProfile(NameValueCollection query)
        {
            string error = null;
            string name = Text(query, "name", true, ref error);
            string password = Text(query, "pwd", true, ref error);
            if (error != null)
            {
                return error;
            }

            string[] profile = FindProfile(name);
            if (profile == null)
            {
                return "unknown profile";
            }

            if (profile[ProfilePassword] != password)
            {
                return "wrong password";
            }

            return "OK:" + profile[ProfileGuid] + "|" + profile[ProfileName];
        }

        /// <summary>
        /// game, score, kills, name, deaths, key, mission_pak, platform: keeps the score. Answers
        /// "OK:rank", its place in the game and mission pack's table, 1 being the best.
        /// </summary>
        private string AddScore(NameValueCollection query)
        {
            string error = null;
            string game = Text(query, "game", true, ref error);
            string name = Text(query, "name", true, ref error);
            string key = Text(query, "key", false, ref error);
            string mission = Text(query, "mission_pak", false, ref error);
            string platform = Text(query, "platform", false, ref error);
            int score = Number(query, "score", null, ref error);
            int kills = Number(query, "kills", null, ref error);
            int deaths = Number(query, "deaths", null, ref error);
            if (error != null)
            {
                return error;
            }

            string[] record = new string[] { "score", game, mission, name, Format(score), Format(kills), Format(deaths), key, platform };
            _scores.Add(record);
            Save();
            return "OK:" + (Table(game, mission).IndexOf(record) + 1);
        }

        /// <summary>
        /// game, score_table, mission_pak, page_entries, page: answers "OK:page|pages|total" and
        /// then, a line each, "rank|name|score|kills|deaths" of the game and mission pack's
        /// scores, best first. Pages count from 0; score_table is not used: there is one table.
        /// </summary>
        private string HiScores(NameValueCollection query)
        {
            string error = null;
            string game = Text(query, "game", true, ref error);
            string mission = Text(query, "mission_pak", false, ref error);
            int entries = Number(query, "page_entries", 5, ref error);
            int page = Number(query, "page", 0, ref error);
            if (error == null && (entries < 1 || entries > 100 || page < 0))
            {
                error = "invalid page";
            }

            if (error != null)
            {
                return error;
            }

            List<string[]> table = Table(game, mission);
            int pages = (table.Count + entries - 1) / entries;
            StringBuilder answer = new StringBuilder("OK:" + page + "|" + pages + "|" + table.Count + "\n");
            for (int rank = page * entries; rank < table.Count && rank < (page + 1) * entries; rank++)
            {
                string[] score = table[rank];
                answer.Append((rank + 1) + "|" + score[ScoreName] + "|" + score[ScoreValue] + "|" + score[ScoreKills] + "|" + score[ScoreDeaths] + "\n");
            }

            return answer.ToString();
        }

        /// <summary>
        /// The profile with the name, whatever its case, or null.
        /// </summary>
        private string[] FindProfile(string name)
        {
            return _profiles.FirstOrDefault(profile => string.Equals(profile[ProfileName], name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// The scores of a game and mission pack, best first; equal scores in the order sent.
        /// </summary>
        private List<string[]> Table(string game, string mission)
        {
            return _scores
                .Where(score => score[ScoreGame] == game && score[ScoreMission] == mission)
                .OrderByDescending(score => int.Parse(score[ScoreValue], CultureInfo.InvariantCulture))
                .ToList();
        }

        /// <summary>
        /// A text parameter; "" if it is optional and missing. Sets error, unless it is already
        /// set, and answers null if it is required and missing or holds a '|' or a control
        /// character.
        /// </summary>
        private static string Text(NameValueCollection query, string name, bool required, ref string error)
        {
            string value = query[name] ?? string.Empty;
            if (required && value.Length == 0)
            {
                error = error ?? "missing " + name;
                return null;
            }

            if (value.Any(c => c == '|' || char.IsControl(c)))
            {
                error = error ?? "invalid " + name;
                return null;
            }

            return value;
        }

        /// <summary>
        /// A whole-number parameter, or its default when missing; sets error if it is missing
        /// without a default or is not a number, unless error is already set.
        /// </summary>
        private static int Number(NameValueCollection query, string name, int? missing, ref string error)
        {
            string value = query[name];
            int number;
            if (value == null && missing.HasValue)
            {
                return missing.Value;
            }

            if (int.TryParse(value, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out number) == false)
            {
                error = error ?? (value == null ? "missing " : "invalid ") + name;
            }

            return number;
        }

        /// <summary>
        /// A number as the file and the answers write it.
        /// </summary>
        private static string Format(int number)
        {
            return number.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Writes every record to the file, if one was given.
        /// </summary>
        private void Save()
        {
            if (_file == null)
            {
                return;
            }

            string temporary = _file + ".tmp";
            File.WriteAllLines(temporary, _profiles.Concat(_scores).Select(record => string.Join("\t", record)));
            File.Move(temporary, _file, true);
        }
    }
}
