/*
 * Activates enemy2 each time this object is enabled. spawnEnemy2 does the same after one second
 * when it runs as a coroutine.
 */
using UnityEngine;
using System.Collections;

public class SpawnEnemyInstruction : MonoBehaviour {

	public GameObject enemy2;

	// Use this for initialization
	void Start () {
	}

	IEnumerator spawnEnemy2() {
		yield return new WaitForSeconds (1f);
		enemy2.SetActive(true);
	}
	
	void OnEnable () {
		enemy2.SetActive (true);
	}
	
	void Update () {
	}
}
