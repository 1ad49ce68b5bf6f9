/*
 * Checks single rules under the jobs on a fresh scene: the grade a shot enemy gets by how many
 * frames it was out, which shot animation one tap or two taps play, that an enemy shown again
 * while dying still ends the run, and that the tutorial enemy never brings game over.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules that the jobs rest on, where a fault would slip past the job tests.
/// </summary>
public class RuleTests : GameTest
{
	/// <summary>
	/// Grades by frames: up to 23 gives 4, 25 to 41 gives 3, 43 to 59 gives 2, and 61 gives 1. Each
	/// boundary is tried on both sides for slot 2 and slot 5.
	/// </summary>
	[Theory]
	[InlineData(2, 23, 4)]
	[InlineData(2, 25, 3)]
	[InlineData(2, 41, 3)]
	[InlineData(2, 43, 2)]
	[InlineData(2, 59, 2)]
	[InlineData(2, 61, 1)]
	[InlineData(5, 23, 4)]
	[InlineData(5, 25, 3)]
	[InlineData(5, 41, 3)]
	[InlineData(5, 43, 2)]
	[InlineData(5, 59, 2)]
	[InlineData(5, 61, 1)]
	public void TheReactionGradeFollowsTheFramesSinceTheEnemyCame(int slot, int frames, int grade)
	{
		scene.Run("click NGUI PlayOnModeSelect");
		var enemy = scene["Enemy" + slot];
		enemy.SetActive(true);

		scene.Wait((frames - 1) * Engine.FrameTime);
		scene.Tap(slot);

		// Slots 1 to 3 carry EnemySpin1 and slots 4 to 6 carry EnemySpin.
		var scoreEffect = slot < 4 ? enemy.GetComponent<EnemySpin1>().scoreEffect : enemy.GetComponent<EnemySpin>().scoreEffect;
		Assert.Equal(grade, scoreEffect);
	}

	[Fact]
	public void OneTapPlaysItsOwnShotAndTwoTapsTogetherPairTheirs()
	{
		scene.Run("click NGUI PlayOnModeSelect");
		scene.Tap(3);
		scene.Wait(0.05f);
		Assert.Equal("30", Playing("StickFU"));

		scene.Wait(1);
		Assert.Equal("Idle", Playing("StickFU"));
		scene.Tap(2);
		scene.Tap(5);
		scene.Wait(0.05f);
		Assert.Equal("25", Playing("StickFU"));
	}

	[Theory]
	[InlineData(2)]
	[InlineData(5)]
	public void AnEnemyShownAgainWhileDyingComesBackAndEndsTheRunOnce(int slot)
	{
		StartRound();
		scene["Enemy" + NextEnemy()].SetActive(false);
		game.stopEnemy = true;
		var enemy = scene["Enemy" + slot];
		enemy.SetActive(true);
		scene.Tap(slot);

		enemy.SetActive(false);
		enemy.SetActive(true);
		scene.Wait(8);

		Assert.True(Shown("GameOver"));
		// At most one "DIE ROI KU" line may be printed, even though the enemy was shown twice.
		Assert.True(Regex.Matches(output.ToString(), "DIE ROI KU").Count <= 1);
	}

	[Fact]
	public void TheTutorialEnemyNeverFires()
	{
		scene.Run("click NGUI PlayOnModeSelect");

		scene.Wait(8);

		Assert.True(Shown("Enemy2"));
		Assert.False(Shown("GameOverShadow"));
		Assert.False(Shown("GameOver"));
		Assert.Equal(0, game.instruction);
	}
}
