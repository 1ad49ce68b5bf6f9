using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs one enemy's Spine sequence of walk, aim, fire and taunt. The GameObject name (Enemy1 to
/// Enemy6) picks its button, thief and controller.
/// </summary>
public class EnemySpin : MonoBehaviour
{
	SkeletonAnimation EnemyAni;
	bool ban;
	public GameObject NGUI;
	public GameObject gameManager;
	ButtonController buttonCon;
	Vector3 startTransform;
	float timeEffect;
	public int scoreEffect; //xu ly hieu ung Enemy3 and Enemy 2

	private float moveSpeed = 3.6f;

	bool die;

	public GameObject[] thief;
	public GameObject[] button;
	GameManager GM;
	// The handlers that OnEnable adds, taken off again in OnDisable.
	Spine.AnimationState.StartEndDelegate onEnd, onStart;

	void Awake()
	{
		GM = gameManager.GetComponent<GameManager> ();
		EnemyAni = GetComponent<SkeletonAnimation> ();
		buttonCon = NGUI.GetComponent<ButtonController> ();

		// The spawn point is taken once in Awake, and every OnEnable returns here. fixReso and
		// fixReso32 override x with 1.84 or 1.92.
		startTransform = new Vector3 (this.gameObject.transform.position.x, this.gameObject.transform.position.y, -2f);

		if (buttonCon.fixReso) {
			startTransform = new Vector3 (1.84f, this.gameObject.transform.position.y, -2f);
		}
		else if (buttonCon.fixReso32) {
			startTransform = new Vector3 (1.92f, this.gameObject.transform.position.y, -2f);
		}
	}
	void Start () 
	{
	}

	void OnDisable()
	{
		EnemyAni.state.End -= onEnd;
		EnemyAni.state.Start -= onStart;
	}

	void enableButton()
	{
		// Only Enemy4, Enemy5 and Enemy6 map to indices 0, 1 and 2. Any other name changes
		// nothing.
		switch (this.gameObject.name)
		{
		case "Enemy4":
			button[0].SetActive(true);
			thief[0].SetActive(false);
			break;
		case "Enemy5":
			button[1].SetActive(true);
		        thief[1].SetActive(false);
			break;
		case "Enemy6":
			button[2].SetActive(true);
		        thief[2].SetActive(false);
			break;
		}
	}
		void OnEnable()
		{
			EnemyAni.skeleton.SetToSetupPose();
		    enableButton();//MÔ TẢ MẢNG CÓ 3 GIÁ TRỊ CÓ ARRAY THÌ  THEO NGUYÊN TẮC ĐA HÌNH , NẾU MỘT CÁI CÓ CÁI TÊN KHÁC THÌ TÌM ĐẾN 
		    this.gameObject.transform.position = startTransform;
			timeEffect = 0;
			die = false;
			
			// The integer Random.Range excludes the max, so i is 0 or 1 and picks the taunt.
			int i = Random.Range (0, 2);
			
			ban = true;
			// "dichuyen" plays while ban is true, so Update moves the enemy left. The queued
			// delays are seconds passed to AddAnimation.
			EnemyAni.state.SetAnimation (0, "dichuyen", false);
			
			//BIẾN SỰ KIỆN: LÀM GÌ KHI EVENT XẢY RA, XÂY DỰNG FUNCITON LÀ DÙNG LAMMBDA 
			EnemyAni.state.End += onEnd = delegate(Spine.AnimationState state, int trackIndex) {
				// The end of "dichuyen" stops the walk. The end of either death clip hides the
				// enemy and its button.
				if(state.GetCurrent(trackIndex).Animation.Name == "dichuyen")
				{
					ban = false;
				}
				
				if(state.GetCurrent(trackIndex).Animation.Name == "chet")
				{
					this.gameObject.SetActive(false);
				    disableButton();
				}
				if(state.GetCurrent(trackIndex).Animation.Name == "chet1")
				{
					this.gameObject.SetActive(false);
				    disableButton();
					
				}
				
				
			};
			
			//Animation THỨ 2 được thực thii .0.2là delay của Animataion
			EnemyAni.state.AddAnimation (0, "ngam_ban", false, 0.2f);
			//Animation THỨ 3 ĐƯỢC THỰC THI, là Fire ,
			EnemyAni.state.AddAnimation (0, "ban", false, 1.2f);
			
			//RANDOm để thực thi ngẫu nhiên 2 loại 1 loại cười 1 loại khóc 
			if (i == 0) {
				EnemyAni.state.AddAnimation (0, "che_gieu_3", true, 1.267f);
			} else {
				EnemyAni.state.AddAnimation (0, "che_gieu_4", true, 1.267f);
			}
			
			//BUILD YOUR STATEMENT Ở ĐÂY , SỬ DỤNG CHỨC NĂNG SWICH STATEMENT DÙNG TEN ANIMATION ĐỂ 
			//SWIMG CASE VÀ LÀM CÔNG VIẸC TƯÔNG ỨNG
			
			EnemyAni.state.Start += onStart = delegate(Spine.AnimationState state, int trackIndex) {
				
				switch(state.GetCurrent(trackIndex).Animation.Name)
				{
				case "ban" :
					// die is set by EnemyDie. Once the player has shot, the start of "ban" no
					// longer ends the game.
					if(!die)
					{
						GameOver();
					}
					break;
					
				case "che_gieu_3" :
					buttonCon.soundManger.Laugh1.Play();
					break;
				case "che_gieu_4" :
					buttonCon.soundManger.Laugh2.Play();
					break;
				}
			};
		}
	
	void DisEnemyAni(string enemyName)
	{
		for(int i=0;i<buttonCon.EnemyAnimation.Length;i++)
		{
			if(buttonCon.EnemyAnimation[i].name != enemyName)
			{
				buttonCon.EnemyAnimation[i].SetActive(false);
				GM.button[i].SetActive(false);
			}
		}
	}

	/// <summary>
	/// OPEN GAME WIN INORDER TO THE THIEPB DIE
	/// CODE THEM VAO DAY NHU NAY
	/// </summary>
	void GameOver()
	{
		// This hides every other EnemyAnimation entry together with GM.button at the same index.
		// It relies on both arrays sharing one order.
		DisEnemyAni (this.gameObject.name);
		switch (this.gameObject.name) {
		case "Enemy1":
			EnemyController1.current.setGameOver ();
			buttonCon.soundManger.EnemyPistol.Play ();
			break;
		case "Enemy2":
			EnemyController2.current.setGameOver ();
			buttonCon.soundManger.EnemyPistol.Play ();
			break;
		case "Enemy3":
			EnemyController3.current.setGameOver();
			buttonCon.soundManger.EnemyPistol.Play ();
			break;
		case "Enemy4":
			// Enemy4 to Enemy6 also kill the player through StickFuController before their
			// controller's game over.
			StickFuController.current.Die(2);
			EnemyController4.current.setGameOver();
			buttonCon.soundManger.EnemyPistol.Play ();
			break;
		case "Enemy5":
			StickFuController.current.Die(2);
			EnemyController5.current.setGameOver();
			buttonCon.soundManger.EnemyPistol.Play ();
			break;
		case "Enemy6":
			StickFuController.current.Die(2);
			EnemyController6.current.setGameOver();
			buttonCon.soundManger.EnemyPistol.Play ();
			break;
		}
	}

	/// <summary>
	/// CHỨC NĂNG: TẮT SETACTIVE CỦA NÚT . 
	/// Strt1: llấy  ra tên của  Gameobject 
	/// Start2: Khai bao ssuwr dung chức năng swicht
	/// Bươc3:SỬ DỤNG SWICHT ĐỂ TỰ ĐỘNG TẮT BUTTON THEO ENEMY
	/// Thêm từng case  ...
	/// </summary>
	void disableButton()
	{
		switch (this.gameObject.name)
		{
		case "Enemy4":
			button[0].SetActive(false);
			break;
		case "Enemy5":
			button[1].SetActive(false);
			break;
		case "Enemy6":
			button[2].SetActive(false);
			break;
		}

	}

	
	public void EnemyDie()
	{
		die = true;
		int i = Random.Range (0, 2);
		// Grades come from the seconds since OnEnable: up to 0.4 gives 4, up to 0.7 gives 3, up to
		// 1.0 gives 2, above that 1. For example, 0.55 s gives 3.
		if (timeEffect <= 0.4f  || timeEffect==0) 
        {
			scoreEffect = 4;
		} 
		else if (timeEffect > 0.4f && timeEffect <= 0.7f) 
        {
			scoreEffect = 3;
		} 
		else if (timeEffect > 0.7f && timeEffect <= 1f) 
        {
			scoreEffect = 2;
		}
        else if (timeEffect > 1f)
        {
			scoreEffect = 1;
		}
		
		// Movement stops at once instead of waiting for "dichuyen" to end.
		ban = false;
		
		if (i == 0) 
        {
			EnemyAni.state.SetAnimation (0, "chet", false);
		} 
        else 
        {
			EnemyAni.state.SetAnimation (0, "chet1", false);
		}
	}
	
	/// <summary>
	/// DELAY 
	/// </summary>
	/// <returns></returns>
	IEnumerator destroyAfterDie () 
	{
		yield return new WaitForSeconds(0.7f);
		gameObject.SetActive(false);
	}

	/// <summary>
	/// OPTIONAL
	/// </summary>
	/// <param name="state"></param>
	/// <param name="trackIndex"></param>
	/// <param name="e"></param>
	void Event (Spine.AnimationState state, int trackIndex, Spine.Event e) 
	{
		Debug.Log(trackIndex + " " + state.GetCurrent(trackIndex) + ": event " + e + ", " + e.Int);
	}
	
	void Update()
	{
		// timeEffect is reset in OnEnable, so it measures the player's reaction time for EnemyDie.
		timeEffect += Time.deltaTime;
		if(ban)
		{
			// The enemy moves left at 3.6 units per second.
			this.transform.Translate(-moveSpeed*Time.smoothDeltaTime,0,0);
		}
		else
		{
			this.transform.Translate(0,0,0);
		}
	}


	IEnumerator DontMove()
	{
		yield return new WaitForSeconds (1);
		ban = false;
	}

}
