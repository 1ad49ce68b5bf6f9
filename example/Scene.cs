// Plays Unity's part for the game: builds the scene that the scripts' fields expect, out of plain
// objects as the art is missing, runs its frames and turns commands into taps and button clicks.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Every scene object is made by Make, so the indexer, Show and Click see all of them, shown or
/// hidden, through Engine.Objects.
/// </summary>
public class Scene
{
	/// <summary>
	/// The order matters twice: gun objects get x = i - 4, spreading the nine from -4 to 4, and
	/// soundManager.gun takes one source per name in this same order, so index i of each refers to
	/// the same weapon.
	/// </summary>
	static readonly string[] weapons = { "Desert Eagle", "Uzi", "Colt", "Laser", "Dual Shotgun", "AK-47", "M4A1", "M60", "Paintball" };

	readonly GameManager gameManager;
	readonly GameObject playScene;
	readonly GameObject pausePopUp;

	/// <summary>
	/// Builds and loads the scene, then runs its first frame.
	/// </summary>
	public Scene()
	{
		// Reset leaves the engine unloaded, so while the scene is being built no Awake or OnEnable
		// is sent (Refresh returns at once until Load).
		Engine.Reset();
		Make("Main Camera", true, null, 0, 0, -10).AddComponent<Camera>();
		Make("StartAdmob").AddComponent<StartAdmob>();
		var ngui = Make("NGUI");
		var buttons = ngui.AddComponent<ButtonController>();
		var manager = Make("GameManager");
		gameManager = manager.AddComponent<GameManager>();
		manager.AddComponent<GameplayController>();
		// StickFuController's Awake, run later at Load, records this position as the one a new run
		// returns to.
		var stick = Make("StickFU", true, null, 0, -0.29f);

		var modeSelect = Make("ModeSelect");
		var choose = Make("Choose", false, modeSelect);
		var weaponLabel = Label("WeaponLabel", "Desert Eagle", modeSelect);
		var weaponLabelShadow = Label("WeaponLabelShadow", "Desert Eagle", modeSelect);
		for (int i = 0; i < weapons.Length; i++)
		{
			var gun = Make(weapons[i], true, modeSelect, i - 4).AddComponent<Selectgun>();
			gun.choose = choose;
			gun.Ngui = ngui;
			gun.GameManager = manager;
			gun.menuLabel = weaponLabel;
			gun.menuLabelSha = weaponLabelShadow;
			gun.stickFu = stick;
		}

		var sounds = Make("SoundManager");
		var soundManager = sounds.AddComponent<SoundManager>();
		// Each sound is its own child of SoundManager holding one AudioSource.
		AudioSource Sound(string name) => Make(name, true, sounds).AddComponent<AudioSource>();
		soundManager.BGM = Sound("BGM");
		soundManager.gun = weapons.Select(Sound).ToArray();
		soundManager.EnemyPistol = Sound("EnemyPistol");
		soundManager.Miss = Sound("MissSound");
		soundManager.Coin = Sound("Coin");
		soundManager.DropCoinThief = Sound("DropCoinThief");
		soundManager.ClothesSelect = Sound("ClothesSelect");
		soundManager.WeaponSelect = Sound("WeaponSelect");
		soundManager.Laugh1 = Sound("Laugh1");
		soundManager.Laugh2 = Sound("Laugh2");

		// PlayScene starts hidden, so Score, the labels and the Miss sprites made under it are not
		// active in hierarchy until it is shown.
		playScene = Make("PlayScene", false);
		var gameOver = Make("GameOver", false);
		stick.AddComponent<SkeletonAnimation>();
		var player = stick.AddComponent<StickFuController>();
		player.gameManager = manager;
		player.gameOver = gameOver;
		player.PlayScene = playScene;

		gameManager.Score = Make("Score", true, playScene);
		gameManager.ScoreLabel = Label("ScoreLabel", "SCORE: 0", playScene);
		gameManager.ScoreLabel1 = Label("ScoreLabel1", "SCORE: 0", playScene);
		gameManager.Miss = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			gameManager.Miss[i] = Make("Miss" + (i + 1), true, playScene);
			gameManager.Miss[i].AddComponent<UISprite>();
		}
		gameManager.ButtonPause = Make("PauseButton", false, playScene);
		gameManager.InstLabel = Label("InstLabel", "TAP THE ENEMY BEFORE HE SHOOTS", playScene, false);
		gameManager.FightLabel = Label("FightLabel", "FIGHT!", playScene, false);
		gameManager.GameOverShadow = Make("GameOverShadow", false);
		gameManager.InsShadow = Make("InsShadow", false);
		gameManager.coinThiefEffect = Make("CoinThiefEffect", false);
		gameManager.effectCoin = Make("EffectCoin", false);
		gameManager.effectCoin.AddComponent<TweenAlpha>();
		gameManager.effectCoin.AddComponent<TweenPosition>();
		gameManager.buttonCon = ngui;
		// The six slots are indexed by slot - 1 in every per-slot array here and in Tap.
		gameManager.isThief = new bool[6];
		gameManager.thief = new int[6];
		gameManager.button = new GameObject[6];
		gameManager.enemyAni = new GameObject[6];
		var thieves = new GameObject[6];
		for (int i = 0; i < 6; i++)
		{
			// The slot buttons are top-level objects, not children of PlayScene, so hiding
			// PlayScene does not hide them.
			gameManager.button[i] = Make("Button" + (i + 1), false);
		}

		// Prefabs are assets, not scene objects: they wait under a hidden holder until copied.
		var prefabs = Make("Prefabs", false);
		// Each slot gets four effect objects placed at x = -1 for slots 0 to 2 and 1 for 3 to 5, y
		// = 1 - i % 3; for example i = 4 gives (1, 0). Under the hidden Prefabs holder they get no
		// Awake at Load.
		var effects = new GameObject[6][];
		for (int i = 0; i < 6; i++)
		{
			effects[i] = new[] { "OK", "Good", "Great", "Perfect" }.Select(n => Make(n, true, prefabs, i < 3 ? -1 : 1, 1 - i % 3)).ToArray();
		}
		buttons.miss = Enumerable.Range(1, 6).Select(i => Make("Crosshair" + i, true, prefabs)).ToArray();

		for (int i = 0; i < 6; i++)
		{
			bool left = i < 3;
			// Left enemies sit at x = -2.1, right ones at 2.1, with rows at y 1.5, 0 and -1.5; for
			// example i = 5 gives (2.1, -1.5). Each thief takes its enemy's position.
			var enemy = gameManager.enemyAni[i] = Make("Enemy" + (i + 1), false, null, left ? -2.1f : 2.1f, 1.5f - 1.5f * (i % 3));
			thieves[i] = Make("Thief" + (i + 1), false, null, enemy.transform.position.x, enemy.transform.position.y);
			enemy.AddComponent<SkeletonAnimation>();
			var spin = enemy.AddComponent(left ? typeof(EnemySpin1) : typeof(EnemySpin));
			Set(spin, "NGUI", ngui, "gameManager", manager);
			// The controller type is found by name, EnemyController1 to EnemyController6, in the
			// assembly that holds ButtonController.
			var controller = enemy.AddComponent(typeof(ButtonController).Assembly.GetType("EnemyController" + (i + 1)));
			Set(controller, "NGUI", ngui, "GameManager", manager, "gameOver", gameOver, "PlayScene", playScene);
			// EnemyController1 and EnemyController2 declare no button or Effect field, so Set
			// would get a null field and throw if called on them.
			if (i >= 2)
			{
				Set(controller, "button", gameManager.button[i], "Effect", effects[i]);
			}
			enemy.AddComponent<Animator>();
			thieves[i].AddComponent<SkeletonAnimation>();
			// The cast holds for both sides because thiefSpine derives from thiefSpine1, whose
			// Awake parses its slot from the name, so names must stay "Thief" followed by the
			// number.
			var thief = (thiefSpine1)thieves[i].AddComponent(left ? typeof(thiefSpine1) : typeof(thiefSpine));
			thief.gameManager = manager;
		}
		// This runs after all thieves exist; each spin gets the three thieves and buttons of its
		// own side, Skip(0) for slots 0 to 2 and Skip(3) for slots 3 to 5.
		for (int i = 0; i < 6; i++)
		{
			var side = i < 3 ? 0 : 3;
			Set(gameManager.enemyAni[i].GetComponent(i < 3 ? typeof(EnemySpin1) : typeof(EnemySpin)),
				"thief", thieves.Skip(side).Take(3).ToArray(), "button", gameManager.button.Skip(side).Take(3).ToArray());
		}
		gameManager.InstLabel.AddComponent<SpawnEnemyInstruction>().enemy2 = gameManager.enemyAni[1];

		buttons.click = new bool[8];
		buttons.StickPlayer = stick;
		buttons.gameManager = manager;
		buttons.modeSelect = modeSelect;
		buttons.GameOver = gameOver;
		buttons.PlayScene = playScene;
		buttons.EnemyAnimation = gameManager.enemyAni;
		buttons.ThiefAnimation = thieves;
		buttons.effectPrefab1 = effects[0];
		buttons.effectPrefab2 = effects[1];
		buttons.effectPrefab3 = effects[2];
		buttons.effectPrefab4 = effects[3];
		buttons.effectPrefab5 = effects[4];
		buttons.effectPrefab6 = effects[5];
		// Only PlayButton starts shown among the mode-select buttons.
		buttons.buttonInModeSelect = new[] { "NeedCoins", "PlayButton", "ModeButton2", "ModeButton3", "ModeButton4", "BuyButton" }.Select(n => Make(n, n == "PlayButton")).ToArray();
		buttons.posTou = new Vector3[2];
		buttons.SoundButton = new[] { Make("SoundOnButton"), Make("MuteButton", false) };
		buttons.PauseButton = gameManager.ButtonPause;
		buttons.PausePopUp = pausePopUp = Make("PausePopUp", false);
		buttons.spriteCursor = Make("SpriteCursor", false);
		buttons.PlayerCustom = Make("PlayerCustom", false);
		buttons.container = Make("Container");
		// The indexer returns the first object named "Main Camera", the one made at the start.
		buttons.MainCam = this["Main Camera"];

		var over = gameOver.AddComponent<GameOverManager>();
		over.gameManager = manager;
		over.scoreGameOver = Label("ScoreGameOver", "", gameOver);
		over.scoreGameOverShadow = Label("ScoreGameOverShadow", "", gameOver);
		over.bestScore = Label("BestScore", "", gameOver);
		over.bestScoreShadow = Label("BestScoreShadow", "", gameOver);
		over.coins = Label("Coins", "", gameOver);
		over.coinsShadow = Label("CoinsShadow", "", gameOver);
		over.worldRank = Label("WorldRank", "", gameOver);
		over.worldRankShadow = Label("WorldRankShadow", "", gameOver);
		over.PlayerCustom = buttons.PlayerCustom;
		over.PopUpshareScore = new[] { Make("PopUpShareScore", false, gameOver) };
		over.PopUpshareScore1 = new[] { Make("PopUpShareScore1", false, gameOver) };
		// Popup returns the hidden popup at index 0 and its label at index 1.
		over.Rate5Stars = Popup("Rate5Stars", gameOver);
		over.PopupShareNiceScore = Popup("PopupShareNiceScore", gameOver);
		var share = gameOver.AddComponent<ShareAndInvite>();
		share.popUpAfterShare = Popup("PopUpAfterShare", gameOver);
		share.ngui = ngui;

		var setting = Make("Setting");
		var settingManager = setting.AddComponent<SettingManager>();
		settingManager.NGUI = ngui;
		settingManager.gameManager = manager;
		settingManager.menuLabel = Label("MenuLabel", "Setting");
		settingManager.menuLabelShadow = Label("MenuLabelShadow", "Setting");
		settingManager.Setting = new[] { Make("Stats", false), Make("SettingPanel1", false), Make("SettingPanel2", false) };
		var stats = new[] { "Defeated", "Played", "MissDie", "CoinsEarned" };
		// The stat labels and their shadows come in the same order as stats, all under Setting[0],
		// the Stats panel.
		settingManager.StatContent = stats.Select(n => Label("Stat" + n, "", settingManager.Setting[0])).ToArray();
		settingManager.StatContentSha = stats.Select(n => Label("Stat" + n + "Shadow", "", settingManager.Setting[0])).ToArray();

		var row = Make("LeaderboardEntry").AddComponent<LeaderboardEntry>();
		// Label returns the GameObject, so its UILabel is fetched back for the entry's fields.
		row.Rank = Label("EntryRank", "", row.gameObject).GetComponent<UILabel>();
		row.UserName = Label("EntryName", "", row.gameObject).GetComponent<UILabel>();
		row.Score = Label("EntryScore", "", row.gameObject).GetComponent<UILabel>();
		row.ProfilePic = Make("EntryPicture", true, row.gameObject).AddComponent<UITexture>();
		row.Rankstring = "1";
		row.UserNamestring = "Stick Player";
		row.Scorestring = "120";
		row.facebookID = "4";

		// Load sends Awake and OnEnable to components of objects active in hierarchy, in
		// Engine.Objects order; Step then gives each enabled component Start before any Update.
		Engine.Load();
		Engine.Step();
	}

	/// <summary>
	/// The first object of that name, shown or hidden.
	/// </summary>
	public GameObject this[string name] => Engine.Objects.FirstOrDefault(o => o.name == name);

	/// <summary>
	/// One typed command: click OBJECT METHOD, tap N, wait SECONDS or show.
	/// </summary>
	public void Run(string command)
	{
		// Dropping empty entries makes blank lines and repeated spaces harmless.
		var words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
		{
			return;
		}
		if (words[0] == "click" && words.Length >= 3)
		{
			// Object names may contain spaces, so all words between "click" and the last are
			// joined back; "click Desert Eagle OnClick" sends OnClick to "Desert Eagle".
			Click(string.Join(" ", words.Skip(1).Take(words.Length - 2)), words[words.Length - 1]);
		}
		else if (words[0] == "tap" && words.Length == 2 && int.TryParse(words[1], out int slot) && slot >= 1 && slot <= 6)
		{
			// Slots outside 1 to 6, or non-numbers, fall through to the unknown-command message.
			Tap(slot);
		}
		else if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
		{
			// The invariant culture makes "0.5" parse the same whatever the machine's locale.
			Wait(seconds);
		}
		else if (words[0] == "show" && words.Length == 1)
		{
			Console.WriteLine(string.Join(Environment.NewLine, Show()));
		}
		else
		{
			Console.WriteLine("unknown command: " + command);
		}
	}

	/// <summary>
	/// What an NGUI button does: calls the method on the object's components.
	/// </summary>
	public void Click(string objectName, string method)
	{
		// Hidden objects are found too, so a click can reach an object that is not shown.
		var target = this[objectName];
		if (target == null)
		{
			Console.WriteLine("unknown object: " + objectName);
			return;
		}
		target.SendMessage(method);
	}

	/// <summary>
	/// A finger on slot 1 to 6 for one frame; on release the slot's button gets the click when it
	/// is shown, else the miss zone behind it.
	/// </summary>
	public void Tap(int slot)
	{
		// Slots 1 to 3 map to a quarter of the screen width and 4 to 6 to three quarters; (slot -
		// 1) % 3 picks heights 0.75, 0.5 and 0.25 of the screen height, so slot 5 lands at (0.75
		// w, 0.5 h).
		var point = new Vector2(Screen.width * (slot <= 3 ? 0.25f : 0.75f), Screen.height * (0.75f - 0.25f * ((slot - 1) % 3)));
		Input.touches = new[] { new Touch { phase = TouchPhase.Began, position = point } };
		Engine.Step();
		// The touch lives for exactly one frame, so the next Step sees no finger.
		Input.touches = new Touch[0];
		// No click follows the tap while the play scene is hidden or the pause popup is shown.
		if (!playScene.activeInHierarchy || pausePopUp.activeInHierarchy)
		{
			return;
		}
		var ngui = this["NGUI"];
		if (gameManager.button[slot - 1].activeInHierarchy)
		{
			ngui.SendMessage("Shooted" + slot);
		}
		else
		{
			// Slots 1 to 3 send MissRight1 to MissRight3 and slots 4 to 6 send MissLeft1 to
			// MissLeft3; slot 6 sends "MissLeft3".
			ngui.SendMessage(slot <= 3 ? "MissRight" + slot : "MissLeft" + (slot - 3));
		}
	}

	public void Wait(float seconds)
	{
		// Waiting counts frames, not game time: 0.5 s gives 30 Steps, zero or negative gives none,
		// and since each Step advances the clock by FrameTime times Time.timeScale, "wait 1" at a
		// time scale of 0.5 moves game time by 0.5 s.
		for (int i = (int)Math.Round(seconds / Engine.FrameTime); i > 0; i--)
		{
			Engine.Step();
		}
	}

	/// <summary>
	/// A line per shown object: its name, its label's text and its sprite's colour.
	/// </summary>
	public IEnumerable<string> Show()
	{
		foreach (var o in Engine.Objects.Where(o => o.activeInHierarchy))
		{
			var label = o.GetComponent<UILabel>();
			var sprite = o.GetComponent<UISprite>();
			// A shown label "SCORE: 0" on ScoreLabel prints as ScoreLabel "SCORE: 0"; objects with
			// neither component print their name alone.
			yield return o.name + (label == null ? "" : " \"" + label.text + "\"") + (sprite == null ? "" : " " + sprite.color);
		}
	}

	GameObject Make(string name, bool active = true, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		var go = new GameObject(name);
		go.transform.position = new Vector3(x, y, z);
		go.transform.SetParent(parent?.transform);
		go.SetActive(active);
		return go;
	}

	GameObject Label(string name, string text, GameObject parent = null, bool active = true)
	{
		var go = Make(name, active, parent);
		go.AddComponent<UILabel>().text = text;
		return go;
	}

	/// <summary>
	/// A hidden popup and the label on it.
	/// </summary>
	GameObject[] Popup(string name, GameObject parent)
	{
		var popup = Make(name, false, parent);
		return new[] { popup, Label(name + "Label", "", popup) };
	}

	/// <summary>
	/// Sets public fields by name, as the scene file does for the controllers that differ only in type.
	/// </summary>
	static void Set(object target, params object[] fields)
	{
		// Arguments alternate name and value; GetField finds only public instance fields, so a
		// wrong name gives null and SetValue then throws, and an odd count overruns the array on
		// its last name.
		for (int i = 0; i < fields.Length; i += 2)
		{
			target.GetType().GetField((string)fields[i]).SetValue(target, fields[i + 1]);
		}
	}
}
