using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Controller for the Enemy4 character. EnemySpin reaches it through the static current, so only
/// the most recently started instance gets those calls.
/// </summary>
public class EnemyController4 : MonoBehaviour 
{
	public static EnemyController4 current;
	public GameObject earnCoins;
	public GameObject button;
	public GameObject NGUI;
	Animator ani;
	ButtonController buttonCon;
	GameManager GM;
	public GameObject GameManager;
	public int effect;
	int t;
	public GameObject[] Effect;

	/// <summary>
	/// ENEMY CONTROL
	/// Dat ten thay game : enemy4
	/// GameManager dat ten la :thief_t2
	/// eq_enemy_4	
	/// player :fu
	/// </summary>
	public GameObject gameOver;
	public GameObject PlayScene;
	
	string[] state = { "Idle", "Hit", "Win", };
	
	void Start () 
	{
		// The last Start wins. EnemySpin.GameOver uses this reference after
		// StickFuController.current.Die(2).
		current = this;
		ani = GetComponent<Animator> ();
		buttonCon = NGUI.GetComponent<ButtonController> ();
		GM = GameManager.GetComponent<GameManager> ();
	}
	void Update () 
	{
		
	}
	
	/// <summary>
	/// DESTROY
	/// </summary>
	public void DestroyBut()
	{
		// Effect needs four or more entries, or this throws IndexOutOfRangeException.
		for(int i=0;i<4;i++)
		{
			Effect[i].SetActive(false);
		}
	}
	
	/// <summary>
	/// ENABLE
	/// </summary>
	/// <param name="sta"></param>
	public void enableState (string sta) 
	{
		// Exactly the requested Animator bool is set and the others are cleared. An unknown name
		// leaves all three false.
		for (int i=0; i<state.Length; i++) 
		{
			if (state [i].Equals (sta)) 
			{
				ani.SetBool (sta, true);
			} 
			else 
			{
				ani.SetBool (state [i], false);
			}
		}
	}
	
	/// <summary>
	/// HIT
	/// </summary>
	public void EnemyControl()
	{
		ani.SetBool ("Hit", true);
	}
	
	/// <summary>
	/// SET THE SCORE EFFECT
	/// </summary>
	public void setPerfect()
	{
		// The grade scale is 1 (OK) to 4 (Perfect), the same as EnemySpin.scoreEffect.
		effect = 4;
	}
	
	public void setGreat()
	{
		effect = 3;
	}
	
	public void setGood()
	{
		effect = 2;
	}
	
	public void setOK()
	{
		effect = 1;
	}
	
	/// <summary>
	/// SET THE GAME OVER
	/// </summary>
	public void setGameOver()
	{	
		NiceScore();
		GM.GameOverShadow.SetActive (true);
		print ("DIE ROI KU4");
		// ready is set false here, and delayGameOver below does not touch it.
		GM.ready = false;
		buttonCon.die = true;
		StartCoroutine (delayGameOver ());
	}

	/// <summary>
	/// DELAY 
	/// </summary>
	/// <returns></returns>
	IEnumerator delayGameOver()
	{
		// Five seconds pass before the ad and the game-over screen take over.
		yield return new WaitForSeconds (5);
		
		for(int i=0;i<GM.enemyAni.Length;i++)
		{
			GM.enemyAni[i].SetActive(false);
		}
		StartAdmob.current.ShowInterstitial ();
		gameOver.SetActive (true);
		PlayScene.SetActive (false);
		GM.GameOverShadow.SetActive (false);
		for(int i=0;i<GM.button.Length;i++)
		{
			GM.button[i].SetActive(false);
		}
	}
	
	/// <summary>
	/// PISTOL SOUND
	/// </summary>
	public void EnemyFire()
	{
		buttonCon.soundManger.EnemyPistol.Play ();
	}

	void NiceScore()
	{
		int scorePlay = 1000;
		// The achievement key flips to 1 at a score of 1000 or more, and is written only once.
		if (GM.getScore () >= scorePlay) {
			
			if (PlayerPrefs.GetInt ("NiceScore1") == 0) {
				PlayerPrefs.SetInt ("NiceScore1", 1);
			}
		}
	}
}
