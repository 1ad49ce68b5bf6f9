/*
 * Shows one leaderboard row: Start copies the three preset strings into their labels, then asks
 * Facebook for the 108×108 picture of facebookID and sets the returned texture on ProfilePic.
 */
using UnityEngine;

public class LeaderboardEntry : MonoBehaviour 
{
	public string Rankstring;
	public string UserNamestring;
	public string Scorestring;
	
	public UILabel Rank;
	public UILabel UserName;
	public UILabel Score;
	public UITexture ProfilePic;
	public string facebookID = string.Empty;
	
	void Start()
	{
		Rank.text = Rankstring;
		UserName.text = UserNamestring;
		Score.text = Scorestring;

		FB.API (Util.GetPictureURL (facebookID, 108, 108), Facebook.HttpMethod.GET, GetProfilePic);
	}

	void GetProfilePic (FBResult result)
	{
		ProfilePic.mainTexture = result.Texture;
	}

	void Update () 
	{

	}
}
