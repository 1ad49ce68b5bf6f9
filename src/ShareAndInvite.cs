/*
 * Handles Facebook sharing from the game-over screen: posting a screenshot, posting a feed item
 * that links to the store, and sending friend invites. Sharehighscore starts a coroutine that
 * captures the screen once rendering is finished and uploads it as a photo. The upload callback
 * then waits half a second before showing the pop-up and setting its label text, and
 * backToGameOverMenu hides that pop-up again. popUpAfterShare must hold the pop-up at index 0 and
 * an object carrying a UILabel at index 1.
 */
using UnityEngine;
using System.Collections;
using Facebook.MiniJSON;
using System.Collections.Generic;
using System.Linq;		

public class ShareAndInvite : MonoBehaviour {

	public GameObject fbManager;
	public GameObject leaderboard;
	public GameObject ngui;
	public GameObject[] popUpAfterShare;
	public string NameLink;

	void Start () {
		NameLink = "Gun Fu Shooting Stickman CS3 - The fastest game in the world";
	}

	IEnumerator delayTakeSC(){
		yield return new WaitForSeconds(0.5f);
		popUpAfterShare[0].SetActive(true);			
		popUpAfterShare[1].GetComponent<UILabel>().text = "You took screen and share your score with your Facebook friends.";
	}

	public void backToGameOverMenu(){
		popUpAfterShare[0].SetActive(false);
	}

	public void Sharehighscore()
	{
		StartCoroutine(TakeScreenshot());
	}

	public void ShareWithFriend(){
		FB.Feed(
			 string.Empty,
			"https://play.google.com/store/apps/details?id=com.stickman.warrior.dismount.turbo_crach",
			NameLink,
			"Apple Store",
			string.Empty,
			"https://play.google.com/store/apps/details?id=com.stickman.warrior.dismount.turbo_crach",
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty
			);
	}


	IEnumerator TakeScreenshot()
	{
		// Waiting for the end of the frame lets ReadPixels copy the finished frame, because
		// reading the screen outside rendering fails.
		yield return new WaitForEndOfFrame();
		
		var texture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
		texture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
		texture.Apply();
		var screenshot = texture.EncodeToPNG();
		// The PNG bytes are already held in screenshot, so the texture can be freed before the
		// upload.
		Destroy(texture);
		
		var w = new WWWForm();
		w.AddBinaryData("image", screenshot, "InteractiveConsole.png");
		w.AddField("name", "So fast ! Test your reaction now ! \nHere: https://itunes.apple.com/us/app/gun-fu-shooting-stickman-cs3/id1060950081?ls=1&mt=8 ! ");
		FB.API( "me/photos", Facebook.HttpMethod.POST, callBackPostPhoto, w );
	}

	public void callBackPostPhoto(FBResult result){
		StartCoroutine(delayTakeSC());
	}

	public void InviteToFriend(){
		string message = "Game rất tuyệt! cùng chơi nào.";

		// Passes 100 as the maximum number of recipients and "Invite My Friends" as the dialog
		// title, and InvitesFBCallBack receives the dialog's result.
		FB.AppRequest(
			message,
			null,
			null,
			null,
			100,
			null,
			"Invite My Friends",
			InvitesFBCallBack);
	}

	public void InvitesFBCallBack(FBResult result)
	{
		if (result != null)
		{
			var responseObject = Json.Deserialize(result.Text) as Dictionary<string, object>;
			// A cancelled or failed request has no "to", which counts as no friend invited.
			var to = responseObject != null && responseObject.ContainsKey("to") ? (IEnumerable<object>)responseObject["to"] : new object[0];
			if (to.Count() >= 5)
			{

			}
			else
			{
				Debug.Log("Chưa đủ");
			}
		}
	}


	// Update is called once per frame
	void Update () {
	
	}
}
