using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Controller for the Enemy5 character. It is reached through the static current, so the most
/// recently started instance receives EnemySpin's calls.
/// </summary>
public class EnemyController5 : MonoBehaviour 
{
	public GameObject earnCoins;
	public GameObject button;
	public GameObject NGUI;
	public static EnemyController5 current;
	Animator ani;
	ButtonController buttonCon;
	GameManager GM;
	public GameObject GameManager;
	public int effect;
	public GameObject[] Effect;
	int t;
	/// <summary>
	/// ENEMY CONTROL
	/// Dat ten thay game : enemy5
	/// GameManager dat ten la :thief_t2
	/// eq_enemy_3	
	/// player :fu
	/// </summary>
	public GameObject gameOver;
	public GameObject PlayScene;
	
	string[] state = { "Idle", "Hit", "Win", };
	
	void Start () 
	{
		// The last Start wins. EnemySpin.GameOver calls setGameOver here after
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
		// Assumes Effect has at least four elements, otherwise IndexOutOfRangeException.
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
		// Only the bool named by sta ends up true. A name missing from state leaves every bool
		// false.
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
		// effect uses the 1 to 4 grade scale of EnemySpin.scoreEffect, where 4 means Perfect.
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
		print ("DIE ROI KU5");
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
		// A five-second wait comes before hiding enemies, showing the interstitial and the
		// game-over screen.
		yield return new WaitForSeconds (5);
		
		for(int i=0;i<GM.enemyAni.Length;i++)
		{
			GM.enemyAni[i].SetActive(false);
		}
		StartAdmob.current.ShowInterstitial ();
		gameOver.SetActive (true);
		// The play scene is deactivated only after gameOver is active.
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
		// Sets NiceScore1 to 1 at a score of 1000 or more. An existing 1 is left alone.
		if (GM.getScore () >= scorePlay) {
			
			if (PlayerPrefs.GetInt ("NiceScore1") == 0) {
				PlayerPrefs.SetInt ("NiceScore1", 1);
			}
		}
	}
}
