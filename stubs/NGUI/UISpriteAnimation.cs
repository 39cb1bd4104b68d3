// Stand-in for NGUI's UISpriteAnimation and UI2DSpriteAnimation: frame animations, holding their
// speed and frames as the code sets them.
using UnityEngine;

public class UISpriteAnimation : MonoBehaviour
{
	[SerializeField] protected int mFPS = 30;

	public int framesPerSecond { get { return mFPS; } set { mFPS = value; } }
}

public class UI2DSpriteAnimation : MonoBehaviour
{
	public Sprite[] frames;
}
