/*
 * Shows a tooltip for a buff icon by filling a shared describe panel with its name and
 * description. The tooltip opens on mouse hover, or on PS4 while the icon is selected.
 */
using UnityEngine;
 
 public class BuffUI : MonoBehaviour 
{
	public string nameInfo;
	public string describeInfo;
	public GameObject introductionTab;

	UILabel nameText;
	UILabel describeText;

	/// <summary>
	/// Set by ShowDescribe and cleared at the end of each Update, so the panel is positioned only
	/// on frames following a show.
	/// </summary>
	bool mouseIsInside;
	bool showing;

	void Awake()    // Use this for initialization
    {
		if(introductionTab == null)
		{
			introductionTab = GameObject.Find ("BuffDescribe");
		}

		nameText = introductionTab.transform.Find ("Name").GetComponent<UILabel> ();
		describeText = introductionTab.transform.Find ("Describe").GetComponent<UILabel> ();
	}

	void Update()
	{
		if (PlayerPrefs.GetString ("Platform") == "PS4") 
		{
			if(UICamera.selectedObject == gameObject)
			{
				ShowDescribe();
			}
			else
			{
				if(showing)
				{
					UnshowDescribe();
				}
			}
		}
		if (mouseIsInside) 
		{
			// Places the panel directly below the icon, half of both heights away, scaled by the
			// UI Root scale.
			introductionTab.transform.position = transform.position - new Vector3(0, 0.5f*(GetComponent<UISprite>().height + introductionTab.GetComponent<UISprite>().height)*GameObject.Find("UI Root").transform.localScale.x,0);
		}
		mouseIsInside = false;
	}

	void OnHover(bool isOver)
	{
		if(isOver)
		{
			ShowDescribe ();
		}
	
		if(!isOver)
		{
			UnshowDescribe();
		}
	}

	void ShowDescribe()
	{
		mouseIsInside = true;
		showing = true;
		introductionTab.GetComponent<UISprite> ().enabled = true;
		nameText.text = nameInfo;
		// Turns literal backslash-n sequences from the data into line breaks.
		describeText.text = describeInfo.Replace ("\\n", "\n");

	}

	void UnshowDescribe()
	{
		mouseIsInside = false;
		showing = false;
		introductionTab.GetComponent<UISprite> ().enabled = false;
		nameText.text = string.Empty;
		describeText.text = string.Empty;
	}

	void OnDisable()
	{
		UnshowDescribe ();
	}

	void OnDestroy()
	{
		UnshowDescribe ();
	}

}
