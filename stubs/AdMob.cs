// Stand-in for the AdMob plug-in's start-up object. It serves no ad: it prints that one would show.
using UnityEngine;

public class StartAdmob : MonoBehaviour
{
	public static StartAdmob current;

	void Awake()
	{
		current = this;
	}

	public void ShowInterstitial()
	{
		print("AdMob: an interstitial would show");
	}
}
