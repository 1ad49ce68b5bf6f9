using UnityEngine;

/// <summary>
/// A thief on the left side (Thief1 to Thief3), shown by GameManager.RandomPos in place of an
/// enemy. The number in the GameObject name is its slot. Shooting it drops coins.
/// </summary>
public class thiefSpine1 : MonoBehaviour
{
	public GameObject gameManager;
	SkeletonAnimation thiefAni;
	GameManager GM;
	SoundManager soundManager;
	int slot;

	void Awake()
	{
		GM = gameManager.GetComponent<GameManager>();
		thiefAni = GetComponent<SkeletonAnimation>();
		soundManager = GameObject.Find("SoundManager").GetComponent<SoundManager>();
		slot = int.Parse(gameObject.name.Substring("Thief".Length)) - 1;

		// Registered once here, so that showing the thief again adds no second handler.
		thiefAni.state.End += delegate(Spine.AnimationState state, int trackIndex)
		{
			if (state.GetCurrent(trackIndex).Animation.Name == "chet")
			{
				gameObject.SetActive(false);
				GM.button[slot].SetActive(false);
			}
		};
	}

	void OnEnable()
	{
		thiefAni.skeleton.SetToSetupPose();
		thiefAni.state.SetAnimation(0, "dichuyen", true);
		// The slot's button lets ButtonController.Shooted reach the thief.
		GM.button[slot].SetActive(true);
	}

	public void ThiefDie()
	{
		thiefAni.state.SetAnimation(0, "chet", false);
		soundManager.DropCoinThief.Play();
		GM.coinThiefEffect.SetActive(true);
	}
}
