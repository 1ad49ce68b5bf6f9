using System.Collections;
using UnityEngine;

/// <summary>
/// Controller for the Enemy2 character. EnemySpin1 reaches it through the static current, so only
/// the most recently started instance gets its calls.
/// </summary>
public class EnemyController2 : MonoBehaviour 
{
	public GameObject NGUI;
	public static EnemyController2 current;
	ButtonController buttonCon;
	GameManager GM;
	public GameObject GameManager;
	public GameObject gameOver;
	public GameObject PlayScene;

	void Start () 
	{
		current = this;
		buttonCon = NGUI.GetComponent<ButtonController> ();
		GM = GameManager.GetComponent<GameManager> ();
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

	IEnumerator delayGameOver()
	{
		yield return new WaitForSeconds (5);
		
		for(int i=0;i<GM.enemyAni.Length;i++)
		{
			GM.enemyAni[i].SetActive(false);
		}
		StartAdmob.current.ShowInterstitial ();
		gameOver.SetActive (true);
		PlayScene.SetActive (false);
		GM.ready = true;
		GM.GameOverShadow.SetActive (false);
		for(int i=0;i<GM.button.Length;i++)
		{
			GM.button[i].SetActive(false);
		}
	}

	void NiceScore()
	{
		int scorePlay = 1000;
		if (GM.getScore () >= scorePlay) {
			
			if (PlayerPrefs.GetInt ("NiceScore1") == 0) {
				PlayerPrefs.SetInt ("NiceScore1", 1);
			}
		}
	}
}
