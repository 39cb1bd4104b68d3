using UnityEngine;
using UnityEngine.SceneManagement;
/// <summary>
/// Replaces the label's text with its translation, using the text set in the editor as the key.
/// </summary>
public class TranslateLabel : MonoBehaviour {
	string keyText;
	bool inited=false;//一定要等Load完数据再翻译，不然会报错
	// Use this for initialization
	void Start () {
		keyText=GetComponent<UILabel>().text;
	}
	
	// Update is called once per frame
	void Update () {
		// In the Menu scene the label is re-translated every frame, because the localisation data
		// may not be loaded yet. In any other scene it is translated on the first frame and then
		// stops.
		if(inited==false)
		{
			if(SceneManager.GetActiveScene().name!="Menu")
			{
				inited=true;
			}
			GetComponent<UILabel>().text=LTLocalization.GetText(keyText);
		}
	}
}
