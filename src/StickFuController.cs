using System.Collections;
using UnityEngine;

/// <summary>
/// The player, on the object named "StickFU". Plays its shots and deaths on its SkeletonAnimation,
/// shows the chosen guns and ends the run after three misses.
/// </summary>
public class StickFuController : MonoBehaviour
{
	public static StickFuController current;
	public GameObject gameManager;
	public GameObject gameOver;
	public GameObject PlayScene;
	SkeletonAnimation stickAni;
	GameManager GM;
	Vector3 startPosition;

	void Awake()
	{
		stickAni = GetComponent<SkeletonAnimation>();
		// GameOverManager moves the player off screen; a new run puts it back here.
		startPosition = transform.position;
	}

	void Start()
	{
		current = this;
		GM = gameManager.GetComponent<GameManager>();
	}

	string IdleName()
	{
		return PlayerPrefs.GetInt("onehand") == 1 ? "Idleonehand" : "Idle";
	}

	public void PosittionWhenPlay()
	{
		transform.position = startPosition;
		stickAni.state.SetAnimation(0, IdleName(), true);
	}

	/// <summary>
	/// Plays the shot named after the slots ("20", "25", ...) once, then the idle pose again.
	/// </summary>
	public void StickAni(string name)
	{
		stickAni.state.SetAnimation(0, name, false);
		stickAni.state.AddAnimation(0, IdleName(), true, 0);
	}

	/// <summary>
	/// Gun attachments of the two-pistol pose.
	/// </summary>
	public void enableGunLeft(string attachment)
	{
		stickAni.skeleton.SetAttachment("gun_L", attachment);
	}

	public void enableGunRight(string attachment)
	{
		stickAni.skeleton.SetAttachment("gun_R", attachment);
	}

	/// <summary>
	/// Gun attachments of the one-hand pose.
	/// </summary>
	public void enableGunLeft1(string attachment)
	{
		stickAni.skeleton.SetAttachment("gun1_L", attachment);
	}

	public void enableGunRight1(string attachment)
	{
		stickAni.skeleton.SetAttachment("gun1_R", attachment);
	}

	/// <summary>
	/// 1 for a shot from the left enemies, 2 for one from the right.
	/// </summary>
	public void Die(int side)
	{
		stickAni.state.SetAnimation(0, side == 1 ? "DieLeft" : "DieRight", false);
	}

	/// <summary>
	/// The death after three misses: the player falls toward the side of the last miss, the run
	/// stops as in EnemyController3.setGameOver, and the game-over screen follows.
	/// </summary>
	public void WaitDie()
	{
		Die(ButtonController.current.Hand < 4 ? 1 : 2);
		GM.ready = false;
		ButtonController.current.die = true;
		StartCoroutine(delayGameOver());
	}

	IEnumerator delayGameOver()
	{
		yield return new WaitForSeconds(5);

		for (int i = 0; i < GM.enemyAni.Length; i++)
		{
			GM.enemyAni[i].SetActive(false);
		}
		for (int i = 0; i < GM.button.Length; i++)
		{
			GM.button[i].SetActive(false);
		}
		StartAdmob.current.ShowInterstitial();
		gameOver.SetActive(true);
		PlayScene.SetActive(false);
		GM.GameOverShadow.SetActive(false);
	}
}
