// Stand-in for the Android Native plug-in's Google Play part: sign-in (GooglePlayConnection) and leaderboards
// (GooglePlayManager). There is no Google Play here: connect() signs a local player in, and the boards live in memory.
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	static T current;

	public static T instance
	{
		get
		{
			if (current == null) current = new GameObject(typeof(T).Name).AddComponent<T>();
			return current;
		}
	}

	public static bool HasInstance { get { return current != null; } }
}

public enum GPConnectionState { STATE_UNCONFIGURED, STATE_DISCONNECTED, STATE_CONNECTING, STATE_CONNECTED }

public enum GPBoardTimeSpan { TODAY, WEEK, ALL_TIME }

public enum GPCollectionType { GLOBAL, FRIENDS }

public class GooglePlayConnection : SA_Singleton<GooglePlayConnection>
{
	public static GPConnectionState state = GPConnectionState.STATE_DISCONNECTED;

	readonly Dictionary<string, List<Action>> listeners = new Dictionary<string, List<Action>>();

	public void addEventListener(string eventName, Action handler)
	{
		if (!listeners.ContainsKey(eventName)) listeners[eventName] = new List<Action>();
		listeners[eventName].Add(handler);
	}

	public void removeEventListener(string eventName, Action handler)
	{
		if (listeners.ContainsKey(eventName)) listeners[eventName].Remove(handler);
	}

	/// <summary>
	/// In this stub, connect signs in at once and fires player_connected before returning. The
	/// plug-in instead connects to Google Play and reports later.
	/// </summary>
	public void connect()
	{
		state = GPConnectionState.STATE_CONNECTED;
		if (listeners.ContainsKey("player_connected"))
			foreach (Action handler in listeners["player_connected"].ToArray()) handler();
	}
}

public class GooglePlayResult
{
	public readonly bool isSuccess;

	public GooglePlayResult(bool success) { isSuccess = success; }

	public bool isFailure { get { return !isSuccess; } }
}

public class GP_GamesResult : GooglePlayResult
{
	public GP_GamesResult(bool success) : base(success) { }
}

public class GooglePlayerTemplate
{
	public readonly string name;

	public GooglePlayerTemplate(string name) { this.name = name; }
}

public class GPScore
{
	public long score;
}

public class GPLeaderBoard
{
	internal readonly GPScore playerScore = new GPScore();

	public List<GPScore> GetScoresList(GPBoardTimeSpan span, GPCollectionType collection) { return new List<GPScore> { playerScore }; }
	public GPScore GetCurrentPlayerScore(GPBoardTimeSpan span, GPCollectionType collection) { return playerScore; }
}

public class GooglePlayManager : SA_Singleton<GooglePlayManager>
{
	static readonly Dictionary<string, GPLeaderBoard> boards = new Dictionary<string, GPLeaderBoard>();

	public static event Action<GP_GamesResult> ActionScoreSubmited;
	public static event Action<GooglePlayResult> ActionScoreRequestReceived;

	public GooglePlayerTemplate player
	{
		// The player's name here is the local account name, not a Google Play player.
		get { return GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED ? new GooglePlayerTemplate(Environment.UserName) : null; }
	}

	// keeps the player's best score on the board
	public void SubmitScoreById(string leaderboardId, long score)
	{
		bool connected = GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED;
		if (connected)
		{
			if (!boards.ContainsKey(leaderboardId)) boards[leaderboardId] = new GPLeaderBoard();
			GPScore best = boards[leaderboardId].playerScore;
			best.score = Math.Max(best.score, score);
		}
		if (ActionScoreSubmited != null) ActionScoreSubmited(new GP_GamesResult(connected));
	}

	public void LoadPlayerCenteredScores(string leaderboardId, GPBoardTimeSpan span, GPCollectionType collection, int maxResults)
	{
		if (ActionScoreRequestReceived != null) ActionScoreRequestReceived(new GooglePlayResult(boards.ContainsKey(leaderboardId)));
	}

	public GPLeaderBoard GetLeaderBoard(string leaderboardId) { return boards.ContainsKey(leaderboardId) ? boards[leaderboardId] : null; }

	public void ShowLeaderBoardById(string leaderboardId) { Debug.Log("ShowLeaderBoardById " + leaderboardId); }
}
