// Stand-in for the App42 game server's score board SDK. There is no server: the service holds the scores posted to
// it (none at first) and answers GetLastGameScore after the call has returned, as the real SDK answers from another
// thread: at the start of the next frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.shephertz.app42.paas.sdk.csharp
{
	public interface App42CallBack
	{
		void OnSuccess(object response);
		void OnException(Exception e);
	}

	public class ServiceAPI
	{
		public ServiceAPI(string apiKey, string secretKey) { }

		public game.ScoreBoardService BuildScoreBoardService() { return new game.ScoreBoardService(); }
	}
}

namespace com.shephertz.app42.paas.sdk.csharp.game
{
	public class Game
	{
		public class Score
		{
			readonly double value;

			public Score(double value) { this.value = value; }

			public double GetValue() { return value; }
		}

		readonly IList<Score> scores;

		public Game(IList<Score> scores) { this.scores = scores; }

		public IList<Score> GetScoreList() { return scores; }
	}

	public class ScoreBoardService
	{
		static readonly Dictionary<string, List<KeyValuePair<string, double>>> posted = new Dictionary<string, List<KeyValuePair<string, double>>>();

		public Game SaveUserScore(string gameName, string userName, double score)
		{
			if (!posted.ContainsKey(gameName)) posted[gameName] = new List<KeyValuePair<string, double>>();
			posted[gameName].Add(new KeyValuePair<string, double>(userName, score));
			return new Game(new List<Game.Score> { new Game.Score(score) });
		}

		public void DeleteScoresByUser(string gameName, string userName)
		{
			if (posted.ContainsKey(gameName)) posted[gameName].RemoveAll(s => s.Key == userName);
		}

		public void GetLastGameScore(string gameName, App42CallBack callBack)
		{
			List<KeyValuePair<string, double>> scores = posted.ContainsKey(gameName) ? posted[gameName] : null;
			if (scores != null && scores.Count > 0)
			{
				Game last = new Game(new List<Game.Score> { new Game.Score(scores[scores.Count - 1].Value) });
				Host.Later(() => callBack.OnSuccess(last));
			}
			else Host.Later(() => callBack.OnException(new Exception("No scores of game " + gameName)));
		}
	}
}
