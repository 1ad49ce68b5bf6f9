/*
 * Drives the game through a scene built as the start builds it, one test per job. Each test clicks
 * buttons by name with scene.Run, taps slots with scene.Tap and steps time with scene.Wait, then
 * checks what is shown, label texts, the player's preferences and the console output. The GameTest
 * helpers start a round past the tutorial shot, wait for the next enemy, or end a run with three
 * misses. Tests that need a fixed case first set fields such as stopEnemy, isThief or the score by
 * hand.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// One test a job, played as the start plays it.
/// </summary>
public class JobTests : GameTest
{
	/// <summary>
	/// The miss markers' colour once misses are counted, as ThreeMissesInARoundEndIt asserts; white
	/// is their colour at the start of a round.
	/// </summary>
	static readonly Color red = new Color(1, 0.02352941f, 0.1019608f, 1);
	static readonly Color white = new Color(1, 1, 1, 1);

	[Fact]
	public void PlayFromModeSelectStartsTheTutorialRound()
	{
		// The markers are painted red first, so finding them white afterwards proves that starting
		// a round resets them.
		foreach (var marker in game.Miss)
		{
			marker.GetComponent<UISprite>().color = red;
		}

		scene.Run("click NGUI PlayOnModeSelect");
		scene.Run("wait 0.1");

		Assert.True(Shown("PlayScene"));
		Assert.False(Shown("ModeSelect"));
		Assert.Equal("SCORE: 0", Text("ScoreLabel"));
		Assert.All(game.Miss, m => Assert.Equal(white, m.GetComponent<UISprite>().color));
		Assert.Equal(1, PlayerPrefs.GetInt("NumberPlay"));
		Assert.Equal(1, PlayerPrefs.GetInt("CountToRate"));
		// Only the tutorial enemy in slot 2 is out when a round starts, and its button is the only
		// one the tutorial needs.
		Assert.Equal(new[] { "Enemy2" }, game.enemyAni.Where(e => e.activeSelf).Select(e => e.name));
		Assert.True(Shown("Button2"));
		Assert.True(Shown("InstLabel"));
	}

	[Fact]
	public void TheTutorialShotStartsTheFight()
	{
		StartRound();

		Assert.Equal(1, PlayerPrefs.GetInt("Instruction"));
		Assert.True(Shown("FightLabel"));
		Assert.False(Shown("InstLabel"));
		bool came = false;
		// Frame by frame for 126 frames, FightLabel must show for frames 1 to 119 and be hidden
		// from frame 120 on. Meanwhile came records whether an enemy arrived playing "dichuyen" or
		// a thief took a slot.
		for (int frame = 1; frame <= 126; frame++)
		{
			scene.Wait(Engine.FrameTime);
			came |= game.enemyAni.Any(e => e.activeSelf && Playing(e.name) == "dichuyen") || game.isThief.Contains(true);
			Assert.Equal(frame < 120, Shown("FightLabel"));
		}
		Assert.True(came);
	}

	[Fact]
	public void AnEnemyShotInTimeScoresItsGradeAndDies()
	{
		StartRound();
		int slot = NextEnemy();

		// New enemies are stopped right after the tap, so nothing else can change the score before
		// the checks.
		scene.Tap(slot);
		game.stopEnemy = true;

		// Shot at the first frame it shows, the enemy gets the top grade, 4, and that is the whole
		// score.
		Assert.Equal(4, game.getScore());
		Assert.NotNull(GameObject.Find("Perfect(Clone)"));
		Assert.Equal(1, PlayerPrefs.GetInt("NumberEnemyDefeated"));
		Assert.True(Shown("Enemy" + slot));
		// Right after the shot the enemy still shows; 1.05 seconds later it and its button are
		// gone.
		scene.Wait(1.05f);
		Assert.False(Shown("Enemy" + slot));
		Assert.False(Shown("Button" + slot));
	}

	[Fact]
	public void AHundredGivesTenCoinsOnce()
	{
		StartRound();
		// A score of 97 plus a top-grade 4 gives 101, past 100; after CalculateCoins, all three
		// coin counters must read 10.
		game.setScore(97);

		scene.Tap(NextEnemy());
		game.CalculateCoins();

		Assert.Equal(101, game.getScore());
		Assert.Equal(10, PlayerPrefs.GetInt("Coins"));
		Assert.Equal(10, PlayerPrefs.GetInt("CoinsEarned"));
		Assert.Equal(10, PlayerPrefs.GetInt("CoinsEarnedInThisTurn"));
		Assert.True(Shown("EffectCoin"));
	}

	[Fact]
	public void AShotThiefDropsCoinsAndGoes()
	{
		scene.Run("click NGUI PlayOnModeSelect");
		// A thief is put in slot 4 (index 3) by hand, as both the flag and its animation object
		// must be set for the tap to find it.
		game.isThief[3] = true;
		buttons.ThiefAnimation[3].SetActive(true);
		Assert.True(Shown("Button4"));

		scene.Tap(4);

		Assert.True(Shown("CoinThiefEffect"));
		Assert.False(game.isThief[3]);
		scene.Wait(1.05f);
		Assert.False(Shown("Thief4"));
		Assert.False(Shown("Button4"));
	}

	[Fact]
	public void ThreeMissesInARoundEndIt()
	{
		scene.Run("click NGUI PlayOnModeSelect");
		// During the tutorial, a tap on slot 1, where nothing stands, leaves the first marker
		// white. The tap on slot 2 then takes the tutorial shot, so the misses that follow count.
		scene.Tap(1);
		Assert.Equal(white, game.Miss[0].GetComponent<UISprite>().color);
		scene.Tap(2);

		MissThreeTimes();

		Assert.All(game.Miss, m => Assert.Equal(red, m.GetComponent<UISprite>().color));
		Assert.Equal(1, PlayerPrefs.GetInt("NumberMissDie"));
		// Game over must come between 4.9 and 5.1 seconds after the third miss.
		scene.Wait(4.9f);
		Assert.False(Shown("GameOver"));
		scene.Wait(0.2f);
		Assert.True(Shown("GameOver"));
		Assert.False(Shown("PlayScene"));
		Assert.DoesNotContain(game.button, b => b.activeSelf);
	}

	[Fact]
	public void AnEnemyLeftAloneEndsTheRun()
	{
		StartRound();
		int slot = NextEnemy();
		game.stopEnemy = true;
		// A score of 1000 is set before the run ends, so the game-over labels show it; with
		// cleared preferences it is also the best.
		game.setScore(1000);

		// Steps up to 120 frames until the shot from the unshot enemy brings GameOverShadow; only
		// that enemy stays out.
		for (int frame = 0; frame < 120 && !Shown("GameOverShadow"); frame++)
		{
			scene.Wait(Engine.FrameTime);
		}

		Assert.Equal(new[] { "Enemy" + slot }, game.enemyAni.Where(e => e.activeSelf).Select(e => e.name));
		scene.Wait(5.05f);
		Assert.True(Shown("GameOver"));
		Assert.False(Shown("PlayScene"));
		Assert.Equal("SCORE: 1000", Text("ScoreGameOver"));
		Assert.Equal("BEST SCORE: 1000", Text("BestScore"));
		Assert.Equal("YOU GOT 0 COINS", Text("Coins"));
		Assert.Equal("WORLD RANK: 1", Text("WorldRank"));
		Assert.Contains("interstitial", output.ToString());
		Assert.Equal(1, PlayerPrefs.GetInt("NiceScore1"));
	}

	[Fact]
	public void PlayAgainClearsTheBoardAndStartsTheTutorial()
	{
		StartRound();
		EndRound();
		// At the end of a run the player figure sits at x = -10, and PlayAgain must bring it back
		// to 0.
		Assert.Equal(-10, scene["StickFU"].transform.position.x);

		scene.Run("click NGUI PlayAgain");

		Assert.True(Shown("PlayScene"));
		Assert.False(Shown("GameOver"));
		Assert.Equal(0, game.getScore());
		Assert.Equal(0, scene["StickFU"].transform.position.x);
		Assert.Equal(new[] { "Enemy2" }, game.enemyAni.Where(e => e.activeSelf).Select(e => e.name));
		Assert.Equal(new[] { "Button2" }, game.button.Where(b => b.activeSelf).Select(b => b.name));
		Assert.True(Shown("InstLabel"));
	}

	[Fact]
	public void NothingMovesWhilePausedAndResumeBringsAnEnemy()
	{
		StartRound();
		var enemy = scene["Enemy" + NextEnemy()];
		scene.Run("click NGUI Pause");
		var x = enemy.transform.position.x;
		var shown = game.enemyAni.Count(e => e.activeSelf);

		scene.Wait(3);

		Assert.Equal(x, enemy.transform.position.x);
		Assert.Equal(shown, game.enemyAni.Count(e => e.activeSelf));
		Assert.False(Shown("GameOverShadow"));
		// posEnemy is zeroed so the range check can only pass if Resume chose a new slot.
		game.posEnemy = 0;
		scene.Run("click NGUI Resume");
		Assert.InRange(game.posEnemy, 1, 6);
		Assert.True(Shown("Enemy" + game.posEnemy) || Shown("Thief" + game.posEnemy));
		scene.Wait(0.1f);
		Assert.NotEqual(x, enemy.transform.position.x);
	}

	[Fact]
	public void MuteIsKeptForTheNextStart()
	{
		scene.Run("click NGUI Mute");
		Assert.Equal(0, AudioListener.volume);
		Assert.Equal(1, PlayerPrefs.GetInt("Sound"));

		// A second Scene over the same preferences stands for the next start; its buttons must
		// show the kept mute state.
		var next = new Scene();

		Assert.Equal(0, AudioListener.volume);
		Assert.True(next["MuteButton"].activeSelf);
		Assert.False(next["SoundOnButton"].activeSelf);
		next.Run("click NGUI SoundOn");
		Assert.Equal(1, AudioListener.volume);
		Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
	}

	/// <summary>
	/// The names of the shown mode-select buttons joined with commas, such as "PlayButton" or
	/// "NeedCoins".
	/// </summary>
	string ModeButton() => string.Join(",", buttons.buttonInModeSelect.Where(b => b.activeSelf).Select(b => b.name));

	[Fact]
	public void AWeaponIsChosenAndBought()
	{
		scene.Run("click Uzi ChooseGun");
		Assert.Equal("Uzi", Text("WeaponLabel"));
		Assert.Equal("Uzi", PlayerPrefs.GetString("Bought"));
		Assert.True(Shown("Choose"));
		Assert.Equal("NeedCoins", ModeButton());

		// 1500 coins are enough for the Uzi: buying leaves 500, so it costs 1000, and it is marked
		// as owned with 1.
		PlayerPrefs.SetInt("Coins", 1500);
		scene.Run("click Uzi ChooseGun");
		Assert.Equal("BuyButton", ModeButton());

		scene.Run("click NGUI BuyGun");
		Assert.Equal(1, PlayerPrefs.GetInt("Uzi"));
		Assert.Equal(500, PlayerPrefs.GetInt("Coins"));
		Assert.Equal("PlayButton", ModeButton());
		// The test expects Desert Eagle to show PlayButton without buying.
		scene.Run("click Desert Eagle ChooseGun");
		Assert.Equal("PlayButton", ModeButton());
	}

	[Fact]
	public void AOneHandWeaponShootsWithItsOwnAnimationsAndGuns()
	{
		var skeleton = scene["StickFU"].GetComponent<SkeletonAnimation>().skeleton;
		// Choosing a one-hand weapon switches the idle animation at once. The tutorial shot then
		// plays "A20" with the Ak7 pieces, and a tap on slot 6 plays "A60" with Ak5_L.
		scene.Run("click AK-47 ChooseGun");
		Assert.Equal("Idleonehand", Playing("StickFU"));

		StartRound();
		Assert.Equal("A20", Playing("StickFU"));
		Assert.Equal("Ak7_L", skeleton.attachments["gun1_L"]);
		Assert.Equal("Ak7_R", skeleton.attachments["gun1_R"]);
		scene.Tap(6);
		Assert.Equal("A60", Playing("StickFU"));
		Assert.Equal("Ak5_L", skeleton.attachments["gun1_L"]);
	}

	[Fact]
	public void SettingsShowStatsCreditsAndRank()
	{
		// The preferences are preset so the stats labels can be matched to them one by one, in the
		// order the labels are listed.
		PlayerPrefs.SetInt("NumberEnemyDefeated", 7);
		PlayerPrefs.SetInt("NumberPlay", 2);
		PlayerPrefs.SetInt("NumberMissDie", 1);
		PlayerPrefs.SetInt("CoinsEarned", 30);
		PlayerPrefs.SetInt("BestScore", 42);

		scene.Run("click Setting OnClickStats");
		Assert.Equal(new[] { "7", "2", "1", "30" }, new[] { "StatDefeated", "StatPlayed", "StatMissDie", "StatCoinsEarned" }.Select(Text));
		Assert.True(Shown("Stats"));
		Assert.False(Shown("Setting"));
		Assert.Equal("Stats", Text("MenuLabel"));

		scene.Run("click Setting BackToSetting");
		Assert.False(Shown("Stats"));
		Assert.True(Shown("Setting"));
		Assert.Equal("Setting", Text("MenuLabel"));

		scene.Run("click Setting OnClickCredits");
		scene.Run("click Setting OnClickRank");
		Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.example.sniperstickman", output.ToString());
		Assert.Contains("Leaderboard YOUR_LEADERBOARD_ID: 1. you, 42", output.ToString());
	}

	[Fact]
	public void TheRatePopupComesFromTheTenthRoundUntilRated()
	{
		// A round start adds one to CountToRate (a first round gives 1), so 9 becomes 10 and the
		// popup comes at that round's end.
		PlayerPrefs.SetInt("CountToRate", 9);
		StartRound();
		EndRound();
		Assert.True(Shown("Rate5Stars"));
		Assert.StartsWith("Do you like this game?", Text("Rate5StarsLabel"));

		scene.Run("click GameOver OnClickNoRate");
		Assert.False(Shown("Rate5Stars"));
		Assert.Equal(0, PlayerPrefs.GetInt("CountToRate"));

		// After the popup is refused, the counter is 0, so it is set back to 10 by hand to bring
		// the popup again.
		PlayerPrefs.SetInt("CountToRate", 10);
		StartRound("PlayAgain");
		EndRound();
		Assert.True(Shown("Rate5Stars"));
		scene.Run("click GameOver OnClickYesRate");
		Assert.False(Shown("Rate5Stars"));
		Assert.Equal(1, PlayerPrefs.GetInt("isRate"));
		Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.brivetix.snipershooterstickman2", output.ToString());

		// With isRate set, a third round ends with no popup.
		StartRound("PlayAgain");
		EndRound();
		Assert.True(Shown("GameOver"));
		Assert.False(Shown("Rate5Stars"));
	}

	[Fact]
	public void ANewBestIsShared()
	{
		var picture = Path.Combine(AppContext.BaseDirectory, "Shared.png");
		// The old picture is deleted so the signature check reads a file written by this test.
		File.Delete(picture);
		StartRound();
		// With cleared preferences, 25 is a new best, which brings the share popup.
		game.setScore(25);
		EndRound();
		Assert.True(Shown("PopUpShareScore"));

		scene.Run("click GameOver ClickYesNiceScore");
		Assert.False(Shown("PopUpShareScore"));
		Assert.True(Shown("PopupShareNiceScore"));
		Assert.Equal("Best Score: 25", Text("PopupShareNiceScoreLabel"));

		scene.Run("click GameOver OnClickShareButton");
		// A short wait lets the share step run before the file is read; its first four bytes are
		// the start of the PNG signature.
		scene.Run("wait 0.02");
		Assert.Equal(new byte[] { 137, 80, 78, 71 }, File.ReadAllBytes(picture).Take(4));

		scene.Run("click GameOver Sharehighscore");
		scene.Run("wait 0.02");
		Assert.Contains("Facebook POST me/photos", output.ToString());
		Assert.False(Shown("PopUpAfterShare"));
		// The after-share popup must wait past 0.02 seconds and show by 0.52.
		scene.Run("wait 0.5");
		Assert.True(Shown("PopUpAfterShare"));
		Assert.StartsWith("You took screen", Text("PopUpAfterShareLabel"));

		scene.Run("click GameOver InviteToFriend");
		Assert.Contains("Chưa đủ", output.ToString());
	}

	[Fact]
	public void ALeaderboardRowShowsItsPlayer()
	{
		// With no game service, the leaderboard row holds fixed values and a 108 by 108 picture.
		Assert.Equal("1", Text("EntryRank"));
		Assert.Equal("Stick Player", Text("EntryName"));
		Assert.Equal("120", Text("EntryScore"));
		var picture = scene["EntryPicture"].GetComponent<UITexture>().mainTexture;
		Assert.Equal(108, picture.width);
		Assert.Equal(108, picture.height);
	}

	[Fact]
	public void EnemyXuatHienShowsARandomEnemy()
	{
		// EnemyXuatHien is sent by name. Exactly one enemy or thief must then show, and its name
		// ends in the chosen slot's number.
		scene.Run("click GameManager EnemyXuatHien");

		var shown = game.enemyAni.Concat(buttons.ThiefAnimation).Where(o => o.activeSelf).Select(o => o.name).ToList();
		Assert.Single(shown);
		Assert.EndsWith(game.posEnemy.ToString(), shown[0]);
	}
}
