// Stand-in for NGUI's UILabel: a widget that shows text, holding the text, font size, style and
// gradient colours that the code sets.
using UnityEngine;

public class UILabel : UIWidget
{
	[SerializeField] string mText = "";

	public int fontSize = 16;
	public FontStyle fontStyle = FontStyle.Normal;
	public Color gradientTop = Color.white;
	public Color gradientBottom = new Color(0.7f, 0.7f, 0.7f);

	/// <summary>
	/// The text shown; null is kept as an empty text.
	/// </summary>
	public string text { get { return mText; } set { mText = value ?? ""; } }
}
