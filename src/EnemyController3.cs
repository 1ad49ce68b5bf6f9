using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Controller for the Enemy3 character. EnemySpin reaches it through the static current, so only
/// the most recently started instance gets those calls.
/// </summary>
public class EnemyController3 : MonoBehaviour 
{
	public GameObject earnCoins;
	public GameObject button;
	public GameObject[] Effect;
	public GameObject NGUI;
	public static EnemyController3 current;
	Animator ani;
	ButtonController buttonCon;
	GameManager GM;
	public GameObject GameManager;
	public int effect;
	public GameObject gameOver;
	public GameObject PlayScene;
	
	/// <summary>
	/// ENEMY CONTROL
	/// Dat ten thay game : enemy3
	/// GameManager dat ten la :thief_t2
	/// eq_enemy_3	
	/// player :fu
	/// </summary>
	string[] state = { "Idle", "Hit", "Win", };
	
	void Start () 
	{
		// The last Start wins. EnemySpin.GameOver calls setGameOver through this reference.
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
		// Effect must hold at least four entries, or this throws IndexOutOfRangeException.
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
		// Sets the matching Animator bool and clears the other two. A name not in state clears all
		// three and sets none.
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
		// effect runs from 1 (OK) to 4 (Perfect), the same scale as EnemySpin.scoreEffect.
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
		// The five-second pause keeps the death scene on screen before the ad and the game-over
		// screen.
		yield return new WaitForSeconds (5);
		
		for(int i=0;i<GM.enemyAni.Length;i++)
		{
			GM.enemyAni[i].SetActive(false);
		}
		StartAdmob.current.ShowInterstitial ();
		gameOver.SetActive (true);
		PlayScene.SetActive (false);
		// ready stays false for the whole pause and is restored only here.
		GM.ready = true;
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
		// NiceScore1 is raised to 1 once the score reaches 1000, and stays 1 on later deaths.
		if (GM.getScore () >= scorePlay) {
			
			if (PlayerPrefs.GetInt ("NiceScore1") == 0) {
				PlayerPrefs.SetInt ("NiceScore1", 1);
			}
		}
	}
}
