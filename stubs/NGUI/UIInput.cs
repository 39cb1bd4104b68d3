// Stand-in for NGUI's UIInput: a text field holding the text typed into it.
using UnityEngine;

public class UIInput : MonoBehaviour
{
	[SerializeField] string mValue = "";

	public string value { get { return mValue; } set { mValue = value ?? ""; } }
}
