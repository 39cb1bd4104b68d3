/*
 * Shows pop-up notice tabs through a singleton. Every AddInfoTab overload ends in the
 * five-argument version, with a 5 s delay, the "WeaponBluntAtk_01" sound and the prefab's own
 * atlas as defaults. That version creates a tab under infoList, sets its icon, text, fade delay
 * and sound, and then asks the UIGrid to reposition. A per-frame counter gives tabs added in the
 * same frame slightly different starting heights.
 */
using UnityEngine;

public class PopInfoManager : MonoBehaviour {
	static PopInfoManager _instance;

	public GameObject infoTabPrefab;

	public GameObject infoList;

	public static PopInfoManager Instance {
		get { return _instance; }
	}

	void Awake()
    {
        _instance = this;  
    }

	/// <summary>
	/// Counts tabs added since the start of this frame, and Update sets it back to 0.
	/// </summary>
	public int oncePopInfoCount;
	void Update () {
		oncePopInfoCount=0;
	}

	public void AddInfoTab (string infoPic,string infoText) {
		AddInfoTab(infoPic,infoText,5);
	}
	public void AddInfoTab (string infoPic,string infoText,float lastTime) {
		AddInfoTab(null,infoPic,infoText,"WeaponBluntAtk_01",lastTime);
	}
	public void AddInfoTab (string infoPic,string infoText,string soundName) {
		AddInfoTab(null,infoPic,infoText,soundName,5);
	}
	public void AddInfoTab (string atlasName,string infoPic,string infoText,string soundName) {
		AddInfoTab(atlasName,infoPic,infoText,soundName,5);
	}
	public void AddInfoTab (string atlasName,string infoPic,string infoText,string soundName,float lastTime) {
		GameObject newInfo = NGUITools.AddChild(infoList,infoTabPrefab);
		// The tab's TweenAlpha waits lastTime seconds before it starts.
		newInfo.GetComponent<TweenAlpha>().delay=lastTime;
		// A null or empty atlasName keeps the prefab's atlas.
		if (atlasName!=null &&atlasName!=string.Empty) {
			newInfo.transform.Find("InfoPic").GetComponent<UISprite>().atlas=
				Resources.Load(atlasName, typeof(UIAtlas)) as UIAtlas;
		}
		newInfo.transform.Find("InfoPic").GetComponent<UISprite>().spriteName=infoPic;
		newInfo.transform.Find("InfoPic").GetComponent<UISprite>().MakePixelPerfect();
		// The icon is 48 high, and its width follows the sprite's aspect ratio.
		newInfo.transform.Find("InfoPic").GetComponent<UISprite>().keepAspectRatio = UIWidget.AspectRatioSource.BasedOnHeight;
		newInfo.transform.Find("InfoPic").GetComponent<UISprite>().height=48;
		newInfo.transform.Find("InfoLabel").GetComponent<UILabel>().text= infoText;
		
		// Tabs added in one frame start at y = 10, 10.1, 10.2 and so on. For example, the third
		// tab uses a count of 2, which gives 10.2.
		newInfo.transform.localPosition = new Vector3(-200,10+0.1f*oncePopInfoCount,0);
		
		NGUITools.PlaySound(Resources.Load("Sound/"+soundName) as AudioClip);

		infoList.GetComponent<UIGrid>().repositionNow = true;

		oncePopInfoCount++;
	}
}
