// Stand-in for the Ultimate Mobile plug-in's game services and sharing. There is no game service
// or phone: the leaderboards live in this program and know only this player, and a shared picture
// is written to a PNG file beside the program.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class SA_Singleton<T> where T : new()
{
	static T one;

	public static T instance
	{
		get
		{
			if (one == null)
			{
				one = new T();
			}
			return one;
		}
	}

	public static T Instance => instance;
}

public class UM_GameServiceManager : SA_Singleton<UM_GameServiceManager>
{
	readonly Dictionary<string, long> best = new Dictionary<string, long>();

	public void Connect()
	{
		Debug.Log("Game services: connected");
	}

	/// <summary>
	/// Keeps the player's best score on that board.
	/// </summary>
	public void SubmitScore(string leaderboardId, long score)
	{
		if (!best.TryGetValue(leaderboardId, out var old) || score > old)
		{
			best[leaderboardId] = score;
		}
	}

	/// <summary>
	/// 0 until a score reached the board; then 1, as no other player is known.
	/// </summary>
	public int GetCurrentPlayerRank(string leaderboardId) => best.ContainsKey(leaderboardId) ? 1 : 0;

	public void ShowLeaderBoardUI(string leaderboardId)
	{
		Debug.Log("Leaderboard " + leaderboardId + ": " + (best.TryGetValue(leaderboardId, out var score) ? "1. you, " + score : "no scores"));
	}
}

public static class UM_ShareUtility
{
	public static void ShareMedia(string caption, string message, Texture2D texture)
	{
		var file = Path.Combine(AppContext.BaseDirectory, "Shared.png");
		File.WriteAllBytes(file, texture.EncodeToPNG());
		Debug.Log("Share: " + caption + " | " + message + " | " + file);
	}
}
