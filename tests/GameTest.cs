using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The game's state is static, as in Unity: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays on a new scene, as the start builds it, with cleared preferences.
/// </summary>
public abstract class GameTest
{
	protected readonly StringWriter output = new StringWriter();
	protected readonly Scene scene;
	protected readonly ButtonController buttons;
	protected readonly GameManager game;

	protected GameTest()
	{
		Console.SetOut(output);
		PlayerPrefs.DeleteAll();
		scene = new Scene();
		buttons = scene["NGUI"].GetComponent<ButtonController>();
		game = scene["GameManager"].GetComponent<GameManager>();
	}

	protected bool Shown(string name) => scene[name].activeInHierarchy;

	protected string Text(string name) => scene[name].GetComponent<UILabel>().text;

	protected string Playing(string name) => scene[name].GetComponent<SkeletonAnimation>().state.GetCurrent(0)?.Animation.Name;

	/// <summary>
	/// A round from mode select, through the tutorial shot.
	/// </summary>
	protected void StartRound(string play = "PlayOnModeSelect")
	{
		scene.Run("click NGUI " + play);
		scene.Run("tap 2");
	}

	/// <summary>
	/// Steps frames until an enemy has just come in; its slot.
	/// </summary>
	protected int NextEnemy()
	{
		for (int frame = 0; frame < 300; frame++)
		{
			var slot = Enumerable.Range(1, 6).FirstOrDefault(s => Shown("Enemy" + s) && Playing("Enemy" + s) == "dichuyen");
			if (slot > 0)
			{
				return slot;
			}
			scene.Wait(Engine.FrameTime);
		}
		throw new Xunit.Sdk.XunitException("no enemy came");
	}

	/// <summary>
	/// No more enemies come, and three misses end the run.
	/// </summary>
	protected void MissThreeTimes()
	{
		game.stopEnemy = true;
		foreach (var slot in Enumerable.Range(1, 6).Where(s => !game.button[s - 1].activeSelf).Take(3).ToList())
		{
			scene.Tap(slot);
		}
	}

	/// <summary>
	/// Three misses, then the game-over screen, once all that was under way has ended.
	/// </summary>
	protected void EndRound()
	{
		MissThreeTimes();
		scene.Wait(7);
	}
}
