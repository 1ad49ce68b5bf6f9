/*
 * Holds the game's audio sources on one object, which Selectgun looks up by the name SoundManager
 * to play WeaponSelect.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

	public AudioSource BGM;
	public AudioSource[] gun;
	public AudioSource EnemyPistol;
	public AudioSource Miss;
	public AudioSource Coin;
	public AudioSource DropCoinThief;
	public AudioSource ClothesSelect;
	public AudioSource WeaponSelect;
	public AudioSource Laugh1;
	public AudioSource Laugh2;
}
