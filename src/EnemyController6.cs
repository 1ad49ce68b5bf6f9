using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Controller for the Enemy6 character. EnemySpin finds it through the static current, so the most
/// recently started instance is the one called.
/// </summary>
public class EnemyController6 : MonoBehaviour 
{
	public GameObject earnCoins;
	public GameObject button;
	public GameObject NGUI;
	public static EnemyController6 current;
	Animator ani;
	ButtonController buttonCon;
	GameManager GM;
	public GameObject GameManager;
	public int effect;
	public GameObject[] Effect;

	/// <summary>
	/// ENEMY CONTROL
	/// Dat ten thay game : enemy6
	/// GameManager dat ten la :thief_t2
	/// eq_enemy_3	
	/// player :fu
	/// </summary>
	public GameObject gameOver;
	public GameObject PlayScene;
	
	string[] state = { "Idle", "Hit", "Win", };
	
	void Start () 
	{
		// The last Start wins. EnemySpin.GameOver uses this after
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
		// Turns on the bool named sta and turns off the rest. An unrecognised name switches all
		// three off.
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
		// The grade goes from 1 (OK) to 4 (Perfect), matching EnemySpin.scoreEffect.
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
		NiceScore ();
		GM.GameOverShadow.SetActive (true);
		print ("DIE ROI KU6");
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
		// Five seconds of the death scene play before enemies are hidden and the ad appears.
		yield return new WaitForSeconds (5);
		
		for(int i=0;i<GM.enemyAni.Length;i++)
		{
			GM.enemyAni[i].SetActive(false);
		}
		// The interstitial is requested before gameOver is activated.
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
		// Once the score reaches 1000, NiceScore1 becomes 1. Later deaths leave it as is.
		if (GM.getScore () >= scorePlay) {
			
			if (PlayerPrefs.GetInt ("NiceScore1") == 0) {
				PlayerPrefs.SetInt ("NiceScore1", 1);
			}
		}
	}
}
