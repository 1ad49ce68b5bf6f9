// Stand-in for the NGUI widgets that the scripts touch. There is no renderer: a widget only keeps
// what it is given, and a tween has nothing to fade or move on screen.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text;
}

public class UISprite : MonoBehaviour
{
	public Color color = new Color(1, 1, 1, 1);
}

public class UITexture : MonoBehaviour
{
	public Texture mainTexture;
}

public class TweenAlpha : MonoBehaviour
{
	public void Play()
	{
	}
}

public class TweenPosition : MonoBehaviour
{
	public void Play()
	{
	}
}
