/*
 * Rebuilds the credits label every frame from six localized headings, each followed by one entry
 * of InfoString.
 */
using UnityEngine;

public class InfoController : MonoBehaviour 
{
    public string[] InfoString;

	// Use this for initialization
	void Start () 
	{
        
	}
	
	// Update is called once per frame
	void Update () 
	{
        // InfoString needs at least six entries. Only entry 3 has its literal backslash-n
        // sequences turned into real line breaks.
        transform.Find("Label").GetComponent<UILabel>().text = LTLocalization.GetText("策划") + "\n" + InfoString[0] + "\n\n" + LTLocalization.GetText("程序") + "\n" + InfoString[1] + "\n\n" + LTLocalization.GetText("美术") + "\n" + InfoString[2] + "\n\n" +
            LTLocalization.GetText("音乐") + "\n" + InfoString[3].Replace("\\n", "\n") + "\n\n" + LTLocalization.GetText("发行") + "\n" + InfoString[4] + "\n\n" + LTLocalization.GetText("特别感谢") + "\n" + InfoString[5];
	}
}
