// Stand-in for NGUI's UIButton: whether it takes clicks (its collider follows), its normal sprite
// and its colours, shown on the widget of the same object.
using UnityEngine;

public class UIButton : MonoBehaviour
{
	[SerializeField] bool mIsEnabled = true;
	[SerializeField] string mNormalSprite;
	[SerializeField] Color mDefaultColor = Color.white;

	public Color pressed = new Color(0.72f, 0.72f, 0.72f, 1f);

	/// <summary>
	/// Whether the button can be clicked; a disabled button's collider is switched off.
	/// </summary>
	public bool isEnabled
	{
		get { return enabled && mIsEnabled; }
		set
		{
			mIsEnabled = value;
			Collider col = GetComponent<Collider>();
			if (col != null) col.enabled = value;
		}
	}

	/// <summary>
	/// The sprite shown while the button is idle.
	/// </summary>
	public string normalSprite
	{
		get { return mNormalSprite; }
		set
		{
			mNormalSprite = value;
			UISprite sprite = GetComponent<UISprite>();
			if (sprite != null) sprite.spriteName = value;
		}
	}

	/// <summary>
	/// The colour of the widget while the button is idle.
	/// </summary>
	public Color defaultColor
	{
		get { return mDefaultColor; }
		set
		{
			mDefaultColor = value;
			UIWidget widget = GetComponent<UIWidget>();
			if (widget != null) widget.color = value;
		}
	}
}
