using UnityEngine;
public class GameplayController : MonoBehaviour {



	public static GameplayController instance;

	public GameplayController () {

	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void shooting()
	{
	}

	/// <summary>
	/// Needs GameManager.instance to exist, which its Awake provides.
	/// </summary>
	public void EnemyXuatHien()
	{
		GameManager.instance.RandomPos();
	}
	public void Play()
	{

	}


}
