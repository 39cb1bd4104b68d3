// Stand-in for NGUI's UIPanel and UIRoot: the panel's alpha, and the root's virtual screen size.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	[SerializeField] float mAlpha = 1f;

	public float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }
}

public class UIRoot : MonoBehaviour
{
	public int manualWidth = 1280;
	public int manualHeight = 720;

	/// <summary>
	/// Height of the interface in virtual pixels.
	/// </summary>
	public int activeHeight { get { return manualHeight; } }
}
