/*
 * Runs a six-target tap shooter round: UI buttons call Shooted1–Shooted6 on a hit or
 * MissLeft/MissRight on a miss. Each handler flags the tap in click, queues a player animation
 * through setAni, and updates score, coins, miss icons and PlayerPrefs counters through the shared
 * GameManager. A hit may also spawn another enemy. Start caches the GameManager, the six enemy
 * components and the camera, then applies the saved sound setting. Update mirrors the score into
 * two labels and records where each new touch began, so miss markers appear there.
 * PlayOnModeSelect or PlayAgain starts a round, and CountMiss ends it on the third miss.
 */
using System;
using System.Collections;
using Spine;
using UnityEngine;

public class ButtonController : MonoBehaviour
{
	/// <summary>
	/// Indexed by target position 1–6 and read by setAni's loop over 1..7, so it needs at least
	/// eight entries; slot 0 is not touched here.
	/// </summary>
	public bool[] click;

	public GameObject StickPlayer;

	public GameObject[] effectPrefab2;

	public GameObject[] effectPrefab1;

	public GameObject[] effectPrefab3;

	public GameObject[] effectPrefab4;

	public GameObject[] effectPrefab5;

	public GameObject[] effectPrefab6;

	/// <summary>
	/// Assigned in Start, so it holds whichever instance started last.
	/// </summary>
	public static ButtonController current;

	public GameObject NGUI;

	public GameObject modeSelect;

	public GameObject gameManager;

	public GameObject GameOver;

	public GameObject ItemController;

	/// <summary>
	/// Set true once target 1 scores, after which Shooted1 ignores taps; in this class only Start
	/// sets it back to false. Hit2–Hit6 work the same way for their targets.
	/// </summary>
	public bool Hit1;

	public bool Hit2;

	public bool Hit3;

	public bool Hit4;

	public bool Hit5;

	public bool Hit6;

	public bool die;

	public int Hand;

	public GameObject[] enemy;

	public GameObject[] enemyDie;

	public GameObject[] buttonInModeSelect;

	private GameManager GM;

	private EnemySpin1 EC1;

	private EnemySpin1 EC2;

	private EnemySpin1 EC3;

	private EnemySpin EC4;

	private EnemySpin EC5;

	private EnemySpin EC6;

	/// <summary>
	/// Set to -1 after a hit on targets 1–3 and to 1 after a hit on targets 4–6.
	/// </summary>
	public int side;

	public GameObject Head;

	public GameObject MYcamera;

	public GameObject PauseButton;

	private Camera MainCamera;

	public GameObject[] RightHand;

	public GameObject[] LeftHand;

	public GameObject[] PCRH;

	public GameObject[] PCLH;

	public GameObject spriteCursor;

	public GameObject PlayerCustom;

	public GameObject PlayScene;

	public GameObject container;

	public SoundManager soundManger;

	/// <summary>
	/// Misses in the current round; CountMiss only reacts to values 0 through 3.
	/// </summary>
	public int countMiss;

	public bool hitmiss;

	private int shownButton;

	public bool tutorial;

	public bool fixReso;

	public bool fixReso32;

	public GameObject[] EnemyAnimation;

	public GameObject[] ThiefAnimation;

	private StickFuController stickControl;

	public GameObject[] miss;

	private string nameGun;

	/// <summary>
	/// Index into soundManger.gun of the clip whose name matches the bought gun; if no name
	/// matches, it keeps its previous value, which starts at 0.
	/// </summary>
	private int soundIndex;

	private AudioSource soundGun;

	public GameObject adUnitymanager;

	public int countAdmobDie = 0;

	public string gunName;

	/// <summary>
	/// Screen position where touch slot i began, written by countTouch; it needs as many entries as
	/// there can be simultaneous touches.
	/// </summary>
	public Vector3[] posTou;

	/// <summary>
	/// Chooses which posTou entry miss markers use; countTouch and setAni both overwrite it.
	/// </summary>
	public int indexPos;

	public GameObject MainCam;

	/// <summary>
	/// First pending target position for the player animation, or 0 when none is pending.
	/// </summary>
	private int pos1;

	private int pos2;

	/// <summary>
	/// Two-digit code of a paired tap, the first position followed by the second, e.g. "25".
	/// </summary>
	private string Posi;

	private bool both;

	private int appear;

	public GameObject PausePopUp;

	public GameObject[] SoundButton;

	private void Awake()
	{
		// Connects the game service during Awake, so it happens before any Start runs.
		SA_Singleton<UM_GameServiceManager>.instance.Connect();
	}

	// Use this for initialization
	private void Start()
	{
		
		current = this;
		stickControl = StickPlayer.GetComponent<StickFuController>();


		// Only iPads get fixReso; iPhone3 and iPhone4 models get fixReso32 instead, and neither
		// flag is cleared here.
		if (SystemInfo.deviceModel.Contains("iPad"))
		{
			fixReso = true;
		}

		else
		{
			fixReso = false;
			if (SystemInfo.deviceModel.Contains("iPhone3") || SystemInfo.deviceModel.Contains("iPhone4"))
			{
				fixReso32 = true;
			}
		}



		// Applies the saved mute state and shows the matching sound button.
		Sound();

		Hit1 = false;
		Hit2 = false;
		Hit3 = false;
		Hit4 = false;
		Hit5 = false;
		Hit6 = false;

		GM = gameManager.GetComponent<GameManager>();
		// EnemyAnimation needs six entries: the first three carry EnemySpin1 and the last three
		// EnemySpin. The Shooted handlers read scoreEffect from these cached references.
		EC1 = EnemyAnimation[0].GetComponent<EnemySpin1>();
		EC2 = EnemyAnimation[1].GetComponent<EnemySpin1>();
		EC3 = EnemyAnimation[2].GetComponent<EnemySpin1>();
		EC4 = EnemyAnimation[3].GetComponent<EnemySpin>();
		EC5 = EnemyAnimation[4].GetComponent<EnemySpin>();
		EC6 = EnemyAnimation[5].GetComponent<EnemySpin>();
		MainCamera = MainCam.GetComponent<Camera>();

		countMiss = 0;
		// Looked up by object name, which replaces any reference assigned in the inspector.
		soundManger = GameObject.Find("SoundManager").GetComponent<SoundManager>();

		die = false;
	}



	// Update is called once per frame
	private void Update()
	{
		// Records touch starts every frame so that a later miss handler can place its marker where
		// the finger landed.
		countTouch();

		GM.ScoreLabel.GetComponent<UILabel>().text = "SCORE: " + GM.getScore();
		GM.ScoreLabel1.GetComponent<UILabel>().text = "SCORE: " + GM.getScore();

		// During the tutorial (instruction 0) misses never accumulate.
		if (GM.instruction == 0)
		{
			countMiss = 0;
		}
	}

	public void BuyGun()
	{
		shownButton = 1;
		// Marks the gun named by the stored "Bought" string as owned, then subtracts 1000 from the
		// stored Coins total.
		PlayerPrefs.SetInt(PlayerPrefs.GetString("Bought"), 1);
		Button();
		PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") - 1000);
	}

	private void Button()
	{
		// Leaves exactly one button active, the one at index shownButton.
		for (int i = 0; i < buttonInModeSelect.Length; i++)
		{
			if (i == shownButton)
			{
				buttonInModeSelect[shownButton].SetActive(true);
			}
			else
			{
				buttonInModeSelect[i].SetActive(false);
			}
		}
	}

	public static Vector3 GetScreenToGuiSpace(Vector3 pos, Transform localSpace, Camera cameraNGUI)
	{
		// We need to produce our own space percentages since the Viewport
		// calculations wont help us with our own custom sized cameras
		pos.x = Mathf.Clamp01(pos.x/Screen.width);
		// Converts pixels to a 0..1 fraction and clamps it, so x = 960 on a 1920-wide screen gives
		// 0.5 and off-screen points are pinned to an edge. z keeps its incoming value.
		pos.y = Mathf.Clamp01(pos.y/Screen.height);
		// (ViewPort isnt used since we want our own rect bounds)
		Vector3 vector = cameraNGUI.ViewportToWorldPoint(pos);
		// Returns the point in localSpace's local coordinates, not world coordinates.
		return localSpace.InverseTransformPoint(vector);
	}

	public static Vector3 GetScreenToGuiSpace2(Vector3 pos, Transform localSpace, Camera mainCamera)
	{
		// We need to produce our own space percentages since the Viewport
		// calculations wont help us with our own custom sized cameras
		pos.x = Mathf.Clamp01(pos.x/Screen.width);
		// Same conversion as GetScreenToGuiSpace, except z is forced to -0.1 before projecting
		// through mainCamera.
		pos.y = Mathf.Clamp01(pos.y/Screen.height);
		// Z Represents the distance from the camera 
		// (ViewPort isnt used since we want our own rect bounds)
		pos.z = -.1f;
		Vector3 vector = mainCamera.ViewportToWorldPoint(pos);
		return localSpace.InverseTransformPoint(vector);
	}

	/// <summary>
	/// Starts a round from the mode-select screen with the tutorial state reset (instruction 0).
	/// PlayAgain repeats these steps but also calls GM.resetGame first.
	/// </summary>
	public void PlayOnModeSelect()
	{
		GM.instruction = 0;
		stickControl.PosittionWhenPlay();
		GM.stopEnemy = false;
		GM.ready = true;
		soundManger.Laugh1.Stop();
		soundManger.Laugh2.Stop();
		PlayerPrefs.SetInt("CoinsEarnedInThisTurn", 0);
		// Clip 0 always plays here, and only afterwards is soundIndex picked for later shots.
		soundManger.gun[0].Play();

		nameGun = PlayerPrefs.GetString("Bought");

		// If several clips match, the last one wins.
		for (int i = 0; i < soundManger.gun.Length; i++)
		{
			if (soundManger.gun[i].name == nameGun)
			{
				soundIndex = i;
			}
		}

		soundManger.BGM.Stop();

		GM.myTime = 0;
		GM.t = 0;
		GM.coins = 0;
		PlayScene.SetActive(true);
		modeSelect.SetActive(false);
		buttonInModeSelect[1].SetActive(false);
		GM.setScore(0);
		PlayerCustom.SetActive(false);
		container.SetActive(false);
		GameOver.SetActive(false);
		countMiss = 0;
		// With countMiss at 0, CountMiss turns all three miss icons back to white.
		CountMiss();
		GM.Score.SetActive(false);


		PlayerPrefs.SetInt("NumberPlay", PlayerPrefs.GetInt("NumberPlay") + 1);
		PlayerPrefs.SetInt("CountToRate", PlayerPrefs.GetInt("CountToRate") + 1);

		GM.Score.SetActive(true);
		// Spawns the first enemy of the round; tutorial stays true until Shooted2 ends the
		// tutorial.
		GM.XuatHienEnemy();
		tutorial = true;
		print("number play: " + PlayerPrefs.GetInt("NumberPlay"));
	}

	public void PlayAgain()
	{
		GM.instruction = 0;
		stickControl.PosittionWhenPlay();
		// Only difference from PlayOnModeSelect: the GameManager is reset before anything else.
		GM.resetGame();
		GM.stopEnemy = false;
		soundManger.Laugh1.Stop();
		soundManger.Laugh2.Stop();
		PlayerPrefs.SetInt("CoinsEarnedInThisTurn", 0);
		GM.ready = true;
		soundManger.gun[0].Play();
		nameGun = PlayerPrefs.GetString("Bought");
		for (int i = 0; i < soundManger.gun.Length; i++)
		{
			if (soundManger.gun[i].name == nameGun)
			{
				soundIndex = i;
			}
		}
		soundManger.BGM.Stop();

		GM.myTime = 0;
		GM.t = 0;
		GM.coins = 0;
		PlayScene.SetActive(true);
		modeSelect.SetActive(false);
		buttonInModeSelect[1].SetActive(false);
		GM.setScore(0);
		PlayerCustom.SetActive(false);
		container.SetActive(false);
		GameOver.SetActive(false);
		countMiss = 0;
		CountMiss();
		GM.Score.SetActive(false);

		PlayerPrefs.SetInt("NumberPlay", PlayerPrefs.GetInt("NumberPlay") + 1);
		PlayerPrefs.SetInt("CountToRate", PlayerPrefs.GetInt("CountToRate") + 1);
		GM.Score.SetActive(true);
		GM.XuatHienEnemy();
		tutorial = true;
	}

	private IEnumerator delayStart()
	{
		// WaitForSeconds uses scaled time, so while Pause holds timeScale at 0 this delay does not
		// run out.
		yield return new WaitForSeconds(2);
		GM.ready = true;
		GM.FightLabel.SetActive(false);
	}

	public void StartGameAfterTutorial()
	{
		GM.Score.SetActive(true);
		GM.Play();
		GM.FightLabel.SetActive(true);
		GM.InstLabel.SetActive(false);


		// The fight label shows for two seconds, then delayStart hides it and sets GM.ready.
		StartCoroutine(delayStart());


		countMiss = 0;
		CountMiss();
		PauseButton.SetActive(true);
	}

	public void CountMiss()
	{
		// Each miss turns one more icon red, in order 0, 1, 2. Cases 1–3 recolor only their own
		// icon, so they rely on being reached one step at a time from 0. Values above 3 do
		// nothing.
		switch (countMiss)
		{
			case 0:
				GM.Miss[2].GetComponent<UISprite>().color = new Color(1, 1, 1, 1);
				GM.Miss[1].GetComponent<UISprite>().color = new Color(1, 1, 1, 1);
				GM.Miss[0].GetComponent<UISprite>().color = new Color(1, 1, 1, 1);
				break;


			case 1:
				GM.Miss[0].GetComponent<UISprite>().color = new Color(1, 0.02352941f, 0.1019608f, 1);
				break;


			case 2:
				GM.Miss[1].GetComponent<UISprite>().color = new Color(1, 0.02352941f, 0.1019608f, 1);
				break;


			case 3:
				GM.Miss[2].GetComponent<UISprite>().color = new Color(1, 0.02352941f, 0.1019608f, 1);
				// The third miss kills the player, shows the game-over shade and increments the
				// stored NumberMissDie counter.
				StickFuController.current.WaitDie();
				GM.GameOverShadow.SetActive(true);

				PlayerPrefs.SetInt("NumberMissDie", PlayerPrefs.GetInt("NumberMissDie") + 1);
				break;
		}
	}

	private IEnumerator DelayDestroyMiss()
	{
		yield return new WaitForSeconds(0.2f);
		// Hides spriteCursor after 0.2 seconds; the instantiated miss marker is left alone.
		spriteCursor.SetActive(false);
	}

	private void ChooseHand()
	{
		if (Hand > 0 && Hand < 4)
		{
		}
		if (Hand > 3 && Hand < 7)
		{
		}
	}

	private void countTouch()
	{
		// Only touches that begin this frame are stored. After the loop, indexPos points at the
		// highest-numbered touch that began.
		for (int i = 0; i < Input.touchCount; i++)
		{
			Touch touch = Input.GetTouch(i);
			if (touch.phase == TouchPhase.Began)
			{
				posTou[i] = Input.GetTouch(i).position;
				indexPos = i;
				print(Input.touchCount);
			}
		}
	}


	/// <summary>
	/// Misses on the left positions 4–6 use markers miss[3]..miss[5], and misses on the right
	/// positions 1–3 use miss[0]..miss[2].
	/// </summary>
	public void MissLeft1()
	{
		click[4] = true;
		setAni(4);
		if (GM.instruction == 0)
		{
			countMiss = 0;
		}
		else
		{
			countMiss += 1;
			CountMiss();
		}
		soundManger.Miss.Play();
		Hand = 4;
		ChooseHand();

		// setAni has already run by this point and may have reset indexPos to 0 or 1, so the
		// marker uses that slot of posTou.
		Vector3 pos = GetScreenToGuiSpace2(posTou[indexPos], MainCam.transform, MainCamera);
		var crossHair = Instantiate(miss[3], pos, miss[3].transform.rotation) as GameObject;
		// The marker is parented to the main camera, so it moves with the camera.
		crossHair.transform.SetParent(MainCam.transform);
		crossHair.transform.position = pos;
	}

	public void MissLeft2()
	{
		click[5] = true;
		setAni(5);
		soundManger.Miss.Play();
		Hand = 5;
		ChooseHand();
		if (GM.instruction == 0)
		{
			countMiss = 0;
		}
		else
		{
			countMiss += 1;
			CountMiss();
		}

		Vector3 pos = GetScreenToGuiSpace2(posTou[indexPos], MainCam.transform, MainCamera);
		var crossHair = Instantiate(miss[4], pos, miss[4].transform.rotation) as GameObject;
		crossHair.transform.SetParent(MainCam.transform);
		crossHair.transform.position = pos;
		StartCoroutine(DelayDestroyMiss());
	}

	public void MissLeft3()
	{
		click[6] = true;
		setAni(6);
		soundManger.Miss.Play();
		Hand = 6;
		ChooseHand();
		if (GM.instruction == 0)
		{
			countMiss = 0;
		}
		else
		{
			countMiss += 1;
			CountMiss();
		}
		Vector3 pos = GetScreenToGuiSpace2(posTou[indexPos], MainCam.transform, MainCamera);
		var crossHair = Instantiate(miss[5], pos, miss[5].transform.rotation) as GameObject;
		crossHair.transform.SetParent(MainCam.transform);
		StartCoroutine(DelayDestroyMiss());
	}

	public void MissRight1()
	{
		click[1] = true;
		setAni(1);
		soundManger.Miss.Play();
		Hand = 1;
		ChooseHand();
		if (GM.instruction == 0)
		{
			countMiss = 0;
		}
		else
		{
			countMiss += 1;
			CountMiss();
		}
		Vector3 pos = GetScreenToGuiSpace2(posTou[indexPos], MainCam.transform, MainCamera);
		var crossHair = Instantiate(miss[0], pos, miss[0].transform.rotation) as GameObject;
		crossHair.transform.SetParent(MainCam.transform);
		StartCoroutine(DelayDestroyMiss());
	}

	public void MissRight2()
	{
		click[2] = true;
		setAni(2);
		soundManger.Miss.Play();
		Hand = 2;
		ChooseHand();
		if (GM.instruction == 0)
		{
			countMiss = 0;
		}
		else
		{
			countMiss += 1;
			CountMiss();
		}

		Vector3 pos = GetScreenToGuiSpace2(posTou[indexPos], MainCam.transform, MainCamera);
		var crossHair = Instantiate(miss[1], pos, miss[1].transform.rotation) as GameObject;
		crossHair.transform.SetParent(MainCam.transform);
		StartCoroutine(DelayDestroyMiss());
	}

	public void MissRight3()
	{
		click[3] = true;
		setAni(3);
		soundManger.Miss.Play();
		Hand = 3;
		ChooseHand();
		if (GM.instruction == 0)
		{
			countMiss = 0;
		}
		else
		{
			countMiss += 1;
			CountMiss();
		}
		Vector3 pos = GetScreenToGuiSpace2(posTou[indexPos], MainCam.transform, MainCamera);
		var crossHair = Instantiate(miss[2], pos, miss[2].transform.rotation) as GameObject;
		crossHair.transform.SetParent(MainCam.transform);
		StartCoroutine(DelayDestroyMiss());
	}


	public void Shooted2()
	{
		// In the tutorial, the first tap on target 2 ends it. Instruction 1 is saved, the time
		// scale is restored, the game starts, and the enemy dies without adding score or coins.
		if (GM.instruction == 0)
		{
			click[2] = true;
			setAni(2);
			Hit2 = true;
			GM.instruction = 1;
			tutorial = false;
			PlayerPrefs.SetInt("Instruction", GM.instruction);
			Time.timeScale = 1;
			StartGameAfterTutorial();
			EnemyAnimation[1].GetComponent<EnemySpin1>().EnemyDie();
			// Hit2 stays true after the tutorial hit, so the normal branch below only scores once
			// Hit2 is cleared.
			soundManger.gun[soundIndex].Play();
		}
		else
		{
			if (!Hit2)
			{
				click[2] = true;
				setAni(2);
				PlayerPrefs.SetInt(
					"NumberEnemyDefeated", PlayerPrefs.GetInt("NumberEnemyDefeated") + 1);
				soundManger.gun[soundIndex].Play();
				side = -1;
				Hand = 2;
				ChooseHand();
				if (!GM.isThief[1])
				{
					EnemyAnimation[1].GetComponent<EnemySpin1>().EnemyDie();
					// The effect is chosen by scoreEffect, e.g. scoreEffect 1 selects
					// effectPrefab2[0], so scoreEffect must be at least 1 and within the array's
					// length.
					Instantiate(
						effectPrefab2[EC2.scoreEffect - 1], effectPrefab2[EC2.scoreEffect - 1].transform.position,
						transform.rotation);
				}
				else
				{
					// A thief dies without an effect, but the score below is still raised by
					// EC2.scoreEffect.
					ThiefAnimation[1].GetComponent<thiefSpine1>().ThiefDie();
					GM.isThief[1] = false;
				}
				GM.setScore(GM.getScore() + EC2.scoreEffect);
				GM.pos2 = false;
				// Coins are calculated after the score has been raised.
				GM.CalculateCoins();
				// Extra spawns after a hit only start once GM.myTime passes 4.
				if (GM.myTime > 4)
				{
					RandomAppearAfterShoot();
				}

				Hit2 = true;
			}
		}
	}

	public void Shooted1()
	{

		if (!Hit1)
		{
			click[1] = true;
			setAni(1);
			soundManger.gun[soundIndex].Play();
			PlayerPrefs.SetInt("NumberEnemyDefeated", PlayerPrefs.GetInt("NumberEnemyDefeated") + 1);

			side = -1;
			Hand = 1;
			if (!GM.isThief[0])
			{
				EnemyAnimation[0].GetComponent<EnemySpin1>().EnemyDie();
				Instantiate(
					effectPrefab1[EC1.scoreEffect - 1], effectPrefab1[EC1.scoreEffect - 1].transform.position,
					transform.rotation);
			}
			else
			{
				ThiefAnimation[0].GetComponent<thiefSpine1>().ThiefDie();
				GM.isThief[0] = false;
			}
			GM.setScore(GM.getScore() + EC1.scoreEffect);
			GM.pos1 = false;
			ChooseHand();
			GM.CalculateCoins();

			if (GM.myTime > 4)
			{
				RandomAppearAfterShoot();
			}
			Hit1 = true;
		}
	}

	public void Shooted3()
	{
		if (!Hit3)
		{
			click[3] = true;
			setAni(3);
			soundManger.gun[soundIndex].Play();
			PlayerPrefs.SetInt("NumberEnemyDefeated", PlayerPrefs.GetInt("NumberEnemyDefeated") + 1);
			// Here the extra spawn roll happens before the kill and scoring, while Shooted1 and
			// Shooted2 roll after them.
			if (GM.myTime > 4)
			{
				RandomAppearAfterShoot();
			}

			side = -1;
			Hand = 3;
			if (!GM.isThief[2])
			{
				EnemyAnimation[2].GetComponent<EnemySpin1>().EnemyDie();
				Instantiate(
					effectPrefab3[EC3.scoreEffect - 1], effectPrefab3[EC3.scoreEffect - 1].transform.position,
					transform.rotation);
			}
			else
			{
				ThiefAnimation[2].GetComponent<thiefSpine1>().ThiefDie();
				GM.isThief[2] = false;
			}
			GM.setScore(GM.getScore() + EC3.scoreEffect);
			GM.pos3 = false;
			ChooseHand();
			GM.CalculateCoins();
			Hit3 = true;
		}
	}

	public void Shooted4()
	{
		if (!Hit4)
		{
			click[4] = true;
			setAni(4);
			soundManger.gun[soundIndex].Play();
			PlayerPrefs.SetInt("NumberEnemyDefeated", PlayerPrefs.GetInt("NumberEnemyDefeated") + 1);
			if (GM.myTime > 4)
			{
				RandomAppearAfterShoot();
			}
			side = 1;
			Hand = 4;
			if (!GM.isThief[3])
			{
				// Targets 4–6 use EnemySpin and thiefSpine rather than the EnemySpin1 and
				// thiefSpine1 used by targets 1–3.
				EnemyAnimation[3].GetComponent<EnemySpin>().EnemyDie();
				Instantiate(
					effectPrefab4[EC4.scoreEffect - 1], effectPrefab4[EC4.scoreEffect - 1].transform.position,
					transform.rotation);
			}
			else
			{
				ThiefAnimation[3].GetComponent<thiefSpine>().ThiefDie();
				GM.isThief[3] = false;
			}
			GM.setScore(GM.getScore() + EC4.scoreEffect);
			GM.pos4 = false;
			ChooseHand();
			GM.CalculateCoins();
			Hit4 = true;
		}
	}

	public void Shooted5()
	{
		if (!Hit5)
		{
			click[5] = true;
			setAni(5);
			soundManger.gun[soundIndex].Play();
			PlayerPrefs.SetInt("NumberEnemyDefeated", PlayerPrefs.GetInt("NumberEnemyDefeated") + 1);
			if (GM.myTime > 4)
			{
				RandomAppearAfterShoot();
			}
			side = 1;
			Hand = 5;
			GM.pos5 = false;
			ChooseHand();

			if (!GM.isThief[4])
			{
				EnemyAnimation[4].GetComponent<EnemySpin>().EnemyDie();
				Instantiate(
					effectPrefab5[EC5.scoreEffect - 1], effectPrefab5[EC5.scoreEffect - 1].transform.position,
					transform.rotation);
			}
			else
			{
				ThiefAnimation[4].GetComponent<thiefSpine>().ThiefDie();
				GM.isThief[4] = false;
			}
			GM.setScore(GM.getScore() + EC5.scoreEffect);
			GM.CalculateCoins();
			Hit5 = true;
		}
	}

	public void Shooted6()
	{
		if (!Hit6)
		{
			click[6] = true;
			setAni(6);
			soundManger.gun[soundIndex].Play();
			PlayerPrefs.SetInt("NumberEnemyDefeated", PlayerPrefs.GetInt("NumberEnemyDefeated") + 1);
			if (GM.myTime > 4)
			{
				RandomAppearAfterShoot();
			}
			side = 1;
			Hand = 6;
			GM.pos6 = false;
			if (!GM.isThief[5])
			{
				EnemyAnimation[5].GetComponent<EnemySpin>().EnemyDie();
				Instantiate(
					effectPrefab6[EC6.scoreEffect - 1], effectPrefab6[EC6.scoreEffect - 1].transform.position,
					transform.rotation);
			}
			else
			{
				ThiefAnimation[5].GetComponent<thiefSpine>().ThiefDie();
				GM.isThief[5] = false;
			}
			ChooseHand();
			GM.setScore(GM.getScore() + EC6.scoreEffect);
			GM.CalculateCoins();
			Hit6 = true;
		}
	}

	private IEnumerator setBoth()
	{
		yield return new WaitForSeconds(.01f);
		pos1 = 0;
	}

	private void CalculateAnimation()
	{
		StartCoroutine(setBoth());
	}

	private void test()
	{
		var fingerCount = 0;
		foreach (var touch in Input.touches)
		{
			if (touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled)
				fingerCount++;
		}

		if (fingerCount > 0)
			Debug.Log("User has " + fingerCount + " finger(s) touching the screen");
	}

	private void setAni(int posClick)
	{
		// A saved onehand value of 0, which is also the value when the key is missing, selects the
		// paired two-gun animations; any other value goes to switchHand.
		if (PlayerPrefs.GetInt("onehand") == 0)
		{
			// The first tap since the last animation becomes pos1, and its click flag is cleared
			// so the pairing loop skips it.
			if (pos1 == 0)
			{
				pos1 = posClick;
				indexPos = 0;
				click[posClick] = false;
			}
			else
			{
				// If pos1 is already set, another flagged position is paired with it: for pos1 = 2
				// and click[5] true, Posi becomes "25". If several positions are flagged, the last
				// one wins.
				for (var i = 1; i < 8; i++)
				{
					if (i != pos1)
					{
						if (click[i])
						{
							click[i] = false;
							indexPos = 1;
							Posi = String.Empty + pos1 + i;
							both = true;
						}
					}
				}
			}

			// Every call starts a PlayerAnimation. A second tap within its 0.02-second wait is
			// paired with the first, and the first coroutine to finish consumes the pair.
			StartCoroutine(PlayerAnimation());
		}
		else
		{
			switchHand(posClick);
		}
	}

	private void switchHand(int posClick)
	{
		// The attachments depend on the saved one-hand gun name, with one pair for positions 1–3
		// and another for 4–6. The animation name is "A", the position and "0", e.g. position 5
		// plays "A50". Unrecognized names change nothing.
		if (PlayerPrefs.GetString("onehandname") == "M4A1")
		{
			if (posClick == 1)
			{
				stickControl.enableGunLeft1("437_L");
				stickControl.enableGunRight1("437_R");
				StickPlayer.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "A10", false);
			}
			else if (posClick == 2)
			{
				stickControl.enableGunLeft1("437_L");
				stickControl.enableGunRight1("437_R");
				StickPlayer.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "A20", false);
			}
			else if (posClick == 3)
			{
				stickControl.enableGunLeft1("437_L");
				stickControl.enableGunRight1("437_R");
				StickPlayer.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "A30", false);
			}

			if (posClick == 4)
			{
				stickControl.enableGunLeft1("435_L");
				stickControl.enableGunRight1("435_R");
				StickPlayer.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "A40", false);
			}
			else if (posClick == 5)
			{
				stickControl.enableGunLeft1("435_L");
				stickControl.enableGunRight1("435_R");
				StickPlayer.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "A50", false);
			}
			else if (posClick == 6)
			{
				stickControl.enableGunLeft1("435_L");
				stickControl.enableGunRight1("435_R");
				StickPlayer.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "A60", false);
			}
		}
		else if (PlayerPrefs.GetString("onehandname") == "AK-47")
		{
			if (posClick == 1)
			{
				stickControl.enableGunLeft1("Ak7_L");
				stickControl.enableGunRight1("Ak7_R");
				StickPlayer.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "A10", false);
			}
			else if (posClick == 2)
			{
				stickControl.enableGunLeft1("Ak7_L");
				stickControl.enableGunRight1("Ak7_R");
				StickPlayer.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "A20", false);
			}
			else if (posClick == 3)
			{
				stickControl.enableGunLeft1("Ak7_L");
				stickControl.enableGunRight1("Ak7_R");
				StickPlayer.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "A30", false);
			}

			if (posClick == 4)
			{
				stickControl.enableGunLeft1("Ak5_L");
				stickControl.enableGunRight1("Ak5_R");
				StickPlayer.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "A40", false);
			}
			else if (posClick == 5)
			{
				stickControl.enableGunLeft1("Ak5_L");
				stickControl.enableGunRight1("Ak5_R");
				StickPlayer.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "A50", false);
			}
			else if (posClick == 6)
			{
				stickControl.enableGunLeft1("Ak5_L");
				stickControl.enableGunRight1("Ak5_R");
				StickPlayer.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "A60", false);
			}
		}
		else if (PlayerPrefs.GetString("onehandname") == "M60")
		{
			if (posClick == 1)
			{
				stickControl.enableGunLeft1("517_L");
				stickControl.enableGunRight1("517_R");
				StickPlayer.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "A10", false);
			}
			else if (posClick == 2)
			{
				stickControl.enableGunLeft1("517_L");
				stickControl.enableGunRight1("517_R");
				StickPlayer.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "A20", false);
			}
			else if (posClick == 3)
			{
				stickControl.enableGunLeft1("517_L");
				stickControl.enableGunRight1("517_R");
				StickPlayer.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "A30", false);
			}

			if (posClick == 4)
			{
				stickControl.enableGunLeft1("515_L");
				stickControl.enableGunRight1("515_R");
				StickPlayer.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "A40", false);
			}
			else if (posClick == 5)
			{
				stickControl.enableGunLeft1("515_L");
				stickControl.enableGunRight1("515_R");
				StickPlayer.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "A50", false);
			}
			else if (posClick == 6)
			{
				stickControl.enableGunLeft1("515_L");
				stickControl.enableGunRight1("515_R");
				StickPlayer.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "A60", false);
			}
		}
	}

	private IEnumerator PlayerAnimation()
	{
		yield return new WaitForSeconds(.02f);
		if (both)
		{
			// "00" means no position is pending, so it is skipped.
			if (Posi != "00")
			{
				stickControl.StickAni(Posi);
			}

			print(Posi);
			both = false;
			pos1 = 0;
			pos2 = 0;
		}
		else
		{
			// A single tap is coded as its position followed by 0, e.g. pos1 = 3 gives "30".
			var animationName = String.Empty + pos1 + "0";
			if (animationName != "00")
			{
				stickControl.StickAni(animationName);
			}

			print(animationName);
			both = false;
			// Both branches clear pos1 and pos2, so the next tap starts a new pairing.
			pos1 = 0;
			pos2 = 0;
		}
	}

	private void RandomAppearAfterShoot()
	{
		// Range(0, 2) yields 0 or 1. Half the time an enemy spawns at once. Otherwise there is a
		// 1/4 chance, then a further 1/4 chance of the remaining 3/4, so the total spawn chance is
		// 1/2 + 1/2 × 7/16 = 23/32.
		appear = UnityEngine.Random.Range(0, 2);
		if (appear == 1)
		{
			GM.XuatHienEnemy();
		}
		else
			while (appear == 0)
			{
				var x = UnityEngine.Random.Range(0, 4);
				if (x == 2)
				{
					GM.XuatHienEnemy();
				}
				else
				{
					var x2 = UnityEngine.Random.Range(0, 4);
					if (x2 == 3)
					{
						GM.XuatHienEnemy();
					}
				}
				// Setting appear to 1 makes the while loop run exactly once.
				appear = 1;
			}
	}

	private void AppearAS()
	{
	}

	public void Pause()
	{
		// A time scale of 0 freezes scaled time, so WaitForSeconds-based coroutines stall until
		// Resume sets it back to 1.
		Time.timeScale = 0;
		PausePopUp.SetActive(true);
		GM.ready = false;
		GM.stopEnemy = true;
	}

	public void Resume()
	{
		Time.timeScale = 1;
		PausePopUp.SetActive(false);
		GM.stopEnemy = false;
		// Resuming always spawns one enemy before input is ready again.
		GM.XuatHienEnemy();
		GM.ready = true;
	}

	private IEnumerator Resuming()
	{
		yield return new WaitForSeconds(3);
		Time.timeScale = 1;
		PausePopUp.SetActive(false);
	}

	public void Mute()
	{
		SoundButton[0].SetActive(false);
		SoundButton[1].SetActive(true);

		AudioListener.volume = 0;
		// A stored Sound value of 1 means muted and 0 means sound on; AudioListener.volume mutes
		// all audio globally.
		PlayerPrefs.SetInt("Sound", 1);
	}

	public void SoundOn()
	{
		SoundButton[1].SetActive(false);
		SoundButton[0].SetActive(true);

		AudioListener.volume = 1;
		PlayerPrefs.SetInt("Sound", 0);
	}

	private void Sound()
	{
		// A missing Sound key reads as 0, so sound defaults to on.
		if (PlayerPrefs.GetInt("Sound") == 0)
		{
			SoundOn();
		}
		else
		{
			Mute();
		}
	}
}
