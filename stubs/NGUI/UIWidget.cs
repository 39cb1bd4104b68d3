// Stand-in for NGUI's UIWidget and UIDrawCall: the base of labels and sprites, holding colour,
// alpha, size, depth and pivot as the code sets them. Nothing is drawn, so drawCall stays null.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public enum Pivot
	{
		TopLeft,
		Top,
		TopRight,
		Left,
		Center,
		Right,
		BottomLeft,
		Bottom,
		BottomRight,
	}

	public enum AspectRatioSource
	{
		Free,
		BasedOnWidth,
		BasedOnHeight,
	}

	[SerializeField] protected Color mColor = Color.white;
	[SerializeField] protected Pivot mPivot = Pivot.Center;
	[SerializeField] protected int mWidth = 100;
	[SerializeField] protected int mHeight = 100;
	[SerializeField] protected int mDepth = 0;

	[SerializeField] protected AspectRatioSource mKeepAspectRatio = AspectRatioSource.Free;
	[SerializeField] protected float mAspectRatio = 1f;

	/// <summary>
	/// The draw call that renders this widget; null while nothing is rendered.
	/// </summary>
	public UIDrawCall drawCall;

	public Color color { get { return mColor; } set { mColor = value; } }

	public float alpha { get { return mColor.a; } set { mColor.a = value; } }

	public int width
	{
		get { return mWidth; }
		set
		{
			mWidth = value;
			if (mKeepAspectRatio == AspectRatioSource.BasedOnWidth) mHeight = Mathf.RoundToInt(mWidth / mAspectRatio);
		}
	}

	public int height
	{
		get { return mHeight; }
		set
		{
			mHeight = value;
			if (mKeepAspectRatio == AspectRatioSource.BasedOnHeight) mWidth = Mathf.RoundToInt(mHeight * mAspectRatio);
		}
	}

	/// <summary>
	/// Which side leads when the size changes; the ratio of the size at the time it is set is kept.
	/// </summary>
	public AspectRatioSource keepAspectRatio
	{
		get { return mKeepAspectRatio; }
		set
		{
			mKeepAspectRatio = value;
			if (value != AspectRatioSource.Free && mHeight != 0) mAspectRatio = (float)mWidth / mHeight;
		}
	}

	public int depth { get { return mDepth; } set { mDepth = value; } }

	public Pivot pivot { get { return mPivot; } set { mPivot = value; } }

	/// <summary>
	/// Where the pivot lies in the widget: (0,0) bottom-left to (1,1) top-right.
	/// </summary>
	public Vector2 pivotOffset
	{
		get
		{
			int p = (int)mPivot;
			return new Vector2((p % 3) * 0.5f, 1f - (p / 3) * 0.5f);
		}
	}

	/// <summary>
	/// Sizes the widget to its content; a plain widget has none.
	/// </summary>
	public virtual void MakePixelPerfect () { }
}

public class UIDrawCall : MonoBehaviour
{
	public int renderQueue = 3000;
}
