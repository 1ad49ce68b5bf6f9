/*
 * Handles a tap on one weapon entry in a selection menu, using the GameObject's own name as the
 * weapon key. ChooseGun passes that name to setNameGun, which stores the choice in PlayerPrefs and
 * in the oneHand fields, turns on that weapon's sprites on the StickFuController and picks the
 * idle animation. ChooseGun then updates both menu labels, plays a sound, moves the marker onto
 * this entry and shows one button through Button. Start must run before ChooseGun because it
 * caches the controllers and the sound manager.
 */
using UnityEngine;

public class Selectgun : MonoBehaviour {

	public GameObject choose;
	public GameObject Ngui;
	public GameObject GameManager;
	private PlayerController PC;
	private ButtonController bc;
	private int shownButton=0;

	private SoundManager soundManager;

	public GameObject menuLabel;
	public GameObject menuLabelSha;

	public GameObject stickFu;
	private StickFuController stickControl;
	public static Selectgun current;
	public string oneHandName;
	public bool oneHand;

	// Use this for initialization
	void Start () {
		// Each instance overwrites this static, so it points to whichever Selectgun ran Start
		// last.
		current = this;
		stickControl = stickFu.GetComponent<StickFuController>();
		bc = (ButtonController)Ngui.GetComponent (typeof(ButtonController));
		// Desert Eagle is marked as owned on every start, so ChooseGun always gives it shownButton
		// 1.
		PlayerPrefs.SetInt ("Desert Eagle", 1);
		//set sound
		soundManager = (SoundManager)GameObject.Find("SoundManager").GetComponent(typeof(SoundManager));
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// A name that matches no case leaves oneHand, oneHandName and the stored onehand flag
	/// unchanged, and the animation below follows whatever flag PlayerPrefs already holds.
	/// </summary>
	void setNameGun (string namegun)
	{
		switch (namegun) {
		case "Desert Eagle":
			oneHand = false;
			PlayerPrefs.SetInt ("onehand", 0);
			stickControl.enableGunLeft ("De_L");
			stickControl.enableGunRight ("De_R");
			PlayerPrefs.SetString ("onehandname", "Desert Eagle");
			oneHandName = "pis";
			break;
		case "Uzi":
			oneHand = false;
			PlayerPrefs.SetInt ("onehand", 0);
			stickControl.enableGunLeft ("uzi_L");
			stickControl.enableGunRight ("uzi_R");
			PlayerPrefs.SetString ("onehandname", "Uzi");
			oneHandName = "uzi";
			break;
		case "Colt":
			oneHand = false;
			PlayerPrefs.SetInt ("onehand", 0);
			stickControl.enableGunLeft ("colt_L");
			stickControl.enableGunRight ("colt_R");
			PlayerPrefs.SetString ("onehandname", "Colt");
			oneHandName = "colt";
			break;
		case "Laser":
			oneHand = false;
			PlayerPrefs.SetInt ("onehand", 0);
			stickControl.enableGunLeft ("Laze_L");
			stickControl.enableGunRight ("Laze_R");
			PlayerPrefs.SetString ("onehandname", "Laser");
			oneHandName = "laser";
			break;
		// This case never sets oneHandName, so it keeps the value from the previous choice.
		case "Dual Shotgun":
			PlayerPrefs.SetInt ("onehand", 0);
			oneHand = false;
			stickControl.enableGunLeft ("shotgun7_L");
			stickControl.enableGunRight ("shotgun5_R");
			PlayerPrefs.SetString ("onehandname", "Dual Shotgun");
			break;
		// Cases that store onehand as 1 call the enableGunLeft1/enableGunRight1 pair instead of
		// enableGunLeft/enableGunRight.
		case "AK-47":
			oneHand = true;
			PlayerPrefs.SetInt ("onehand", 1);
			PlayerPrefs.SetString ("onehandname", "AK-47");
			oneHandName = "AK-47";
			stickControl.enableGunLeft1 ("Ak5_L");
			stickControl.enableGunRight1 ("Ak5_R");
			break;
		case "M4A1":
			PlayerPrefs.SetInt ("onehand", 1);
			oneHand = true;
			oneHandName = "M4A1";
			PlayerPrefs.SetString ("onehandname", "M4A1");
			stickControl.enableGunLeft1 ("435_L");
			stickControl.enableGunRight1 ("435_R");
			break;
		case "M60":
			PlayerPrefs.SetInt ("onehand", 1);
			oneHand = true;
			oneHandName = "M60";
			PlayerPrefs.SetString ("onehandname", "M60");
			stickControl.enableGunLeft1 ("515_L");
			stickControl.enableGunRight1 ("515_R");
			break;
		// Paintball sets the flag and names but calls no StickFuController method.
		case "Paintball":
			PlayerPrefs.SetInt ("onehand", 1);
			oneHand = true;
			oneHandName = "Paintball";
			PlayerPrefs.SetString ("onehandname", "Paintball");
			
			break;
		}
		print ("onehand"+oneHandName+" va"+oneHand);
		// The branch reads the stored flag back, not the oneHand field. After a matched case both
		// hold the same value.
		if (PlayerPrefs.GetInt("onehand")==1)
		{
			stickFu.GetComponent<SkeletonAnimation>().state.SetAnimation(0,"Idleonehand",true);
		}
		else
		{
			stickFu.GetComponent<SkeletonAnimation>().state.SetAnimation(0,"Idle",true);
		}
			
	}

	public void ChooseGun() {
		setNameGun (this.gameObject.name);
		menuLabel.GetComponent<UILabel>().text = "" + this.gameObject.name;
		menuLabelSha.GetComponent<UILabel>().text = "" + this.gameObject.name;
		soundManager.WeaponSelect.Play();
		choose.SetActive (true);
		choose.transform.position = this.gameObject.transform.position;
		// The name is stored under Bought whether or not the weapon is owned.
		PlayerPrefs.SetString ("Bought", this.gameObject.name);

		// shownButton indexes bc.buttonInModeSelect: 1 when owned, 0 when unowned and under 1000
		// coins, 5 when unowned with at least 1000 coins; the array must have at least 6 entries.
		if (PlayerPrefs.GetInt (this.gameObject.name) == 1) {
			shownButton = 1;
		}
		// A stored value other than 0 or 1 matches neither check, so shownButton keeps its value
		// from the last call.
		if (PlayerPrefs.GetInt (this.gameObject.name) == 0) {
			if(PlayerPrefs.GetInt("Coins") < 1000) {
				shownButton = 0;
			}
			else {
				shownButton = 5;
			}
		}	
		Button ();
	}
	/// <summary>
	/// Shows only the button at index shownButton and hides the rest.
	/// </summary>
	void Button() {
		// If shownButton is not below Length, every button is hidden. For example, shownButton 5
		// with four buttons shows none.
		for(int i=0; i<bc.buttonInModeSelect.Length; i++) {
			if(i == shownButton) {
				bc.buttonInModeSelect[shownButton].SetActive(true);
			}
			else bc.buttonInModeSelect[i].SetActive(false);
		}
	}
}
