// Stand-in for the online score service that GameGUI posts its forms to (a game's server is not
// rebuilt). It answers in XML from what it was sent and keeps its players and scores in memory.
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace UnityEngine
{
	public static class ScoreService
	{
		/// <summary>The address whose requests come here.</summary>
		public static string address = "https://api.scoreoid.com/v1/";
		static HashSet<string> players = new HashSet<string>();
		static List<KeyValuePair<string, int>> scores = new List<KeyValuePair<string, int>>();

		public static void Clear()
		{
			players.Clear();
			scores.Clear();
		}

		internal static string Answer(string method, Dictionary<string, string> fields)
		{
			string[] needed = method == "getBestScores" ? new string[0] : method == "createScore" ? new[] { "username", "score" } : new[] { "username" };
			string missing = needed.FirstOrDefault(f => !fields.ContainsKey(f));
			if (missing != null)
				return Error("Missing field: " + missing);
			switch (method)
			{
				case "createPlayer":
					if (!players.Add(fields["username"]))
						return Error("A player with that username already exists");
					return Player(fields["username"]).ToString();
				case "createScore":
					if (!players.Contains(fields["username"]))
						return Error("Player not found");
					scores.Add(new KeyValuePair<string, int>(fields["username"], int.Parse(fields["score"])));
					return Player(fields["username"], int.Parse(fields["score"])).ToString();
				case "getPlayer":
					if (!players.Contains(fields["username"]))
						return Error("Player not found");
					return Player(fields["username"]).ToString();
				case "getBestScores":
					var best = scores.OrderByDescending(s => s.Value).Take(fields.ContainsKey("limit") ? int.Parse(fields["limit"]) : scores.Count);
					return new XElement("scores", best.Select(s => Player(s.Key, s.Value))).ToString();
			}
			return Error("Unknown method: " + method);
		}

		static XElement Player(string username, params int[] score)
		{
			return new XElement("player", new XAttribute("username", username), score.Select(s => new XElement("score", new XAttribute("score", s))));
		}

		static string Error(string message) { return new XElement("error", message).ToString(); }
	}
}
