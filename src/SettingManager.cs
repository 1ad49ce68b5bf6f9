/*
 * Drives a settings menu that has a main title label and a shadow copy, which are always set
 * together. OnClickStats switches to the first sub-panel and fills two matching label sets from
 * PlayerPrefs counters. BackToSetting hides three sub-panels and brings this menu back. The other
 * handlers open an external link, or submit the stored best score and show the leaderboard.
 */
using UnityEngine;

public class SettingManager : MonoBehaviour {
	public GameObject NGUI;
	public GameObject gameManager;
	public GameObject menuLabel;
	public GameObject menuLabelShadow;
	private UILabel labelMenu;
	private UILabel labelMenuSha;
	/// <summary>
	/// This needs at least three entries, because BackToSetting hides indexes 0 to 2. Index 0 is
	/// the stats panel.
	/// </summary>
	public GameObject[] Setting;
	/// <summary>
	/// StatContent and StatContentSha each need four labels, filled in the order of the four
	/// PlayerPrefs keys in OnClickStats.
	/// </summary>
	public GameObject[] StatContent;
	public GameObject[] StatContentSha;
	public string appleId = "YOUR_APPLE_APP_ID";
	private string leaderBoardIDIOS = "YOUR_LEADERBOARD_ID";

	// Use this for initialization
	void Start () {
		labelMenu = menuLabel.GetComponent<UILabel> ();
		labelMenuSha = menuLabelShadow.GetComponent<UILabel> ();
	}
	
	// Update is called once per frame
	void Update () {
	}
	public void OnClickStats() {
		//menu text
		labelMenu.text = "Stats";
		labelMenuSha.text = "Stats";
		Setting [0].SetActive (true);
		// The rest of this method still runs after this object is deactivated. BackToSetting
		// reactivates it.
		this.gameObject.SetActive (false);

		//update stats
		StatContent[0].GetComponent<UILabel>().text = "" + PlayerPrefs.GetInt("NumberEnemyDefeated");
		StatContent[1].GetComponent<UILabel>().text = "" + PlayerPrefs.GetInt("NumberPlay");
		StatContent[2].GetComponent<UILabel>().text = "" + PlayerPrefs.GetInt("NumberMissDie");
		StatContent[3].GetComponent<UILabel>().text = "" + PlayerPrefs.GetInt("CoinsEarned");
		StatContentSha[0].GetComponent<UILabel>().text = "" + PlayerPrefs.GetInt("NumberEnemyDefeated");
		StatContentSha[1].GetComponent<UILabel>().text = "" + PlayerPrefs.GetInt("NumberPlay");
		StatContentSha[2].GetComponent<UILabel>().text = "" + PlayerPrefs.GetInt("NumberMissDie");
		StatContentSha[3].GetComponent<UILabel>().text = "" + PlayerPrefs.GetInt("CoinsEarned");
	}
	public void OnClickCredits() {
		// The link is handed to the platform, which opens it in its default handler.
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.sniperstickman");
	}

	public void BackToSetting() {
		Setting [0].SetActive (false);
		Setting [1].SetActive (false);
		Setting [2].SetActive (false);
		this.gameObject.SetActive (true);
		labelMenu.text = "Setting";
		labelMenuSha.text = "Setting";
	}
	
	public void OnClickRank() {

				// The score is submitted before the board for the same ID is shown.
				SA_Singleton<UM_GameServiceManager>.instance.SubmitScore (leaderBoardIDIOS, PlayerPrefs.GetInt ("BestScore"));
			SA_Singleton<UM_GameServiceManager>.Instance.ShowLeaderBoardUI (leaderBoardIDIOS);

	}

	


}
