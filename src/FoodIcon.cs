/*
 * Drives one food icon from foodData every frame: its sprite, the rarity back colour, the recipe
 * proficiency bar and the lock badge. When no named food is set, the icon is hidden and disabled.
 * Recipe icons mark their recipe as seen on hover. On a left press they pass the food to
 * PotUIController, unless its lv is above campBuildingLv[8], which is the same test that shows the
 * lock.
 */
using UnityEngine;

public class FoodIcon : MonoBehaviour
{
	public ReFoodData foodData;
	public FoodIconType foodIconType;

	// Update is called once per frame
	void Update () 
	{
		if(foodData!=null && foodData.name!=null && foodData.name!=string.Empty)
		{
			transform.GetComponent<UISprite>().spriteName = foodData.name;
			transform.GetComponent<UISprite>().alpha = 1;
			GetComponent<BoxCollider>().enabled = true;

			// Rarity colour is looked up one past lv, so lv 0 uses rareData[1].
			transform.Find("Back").GetComponent<UISprite>().color =
				ReGameController.Instance.rareData[foodData.lv+1].rareColor;

			// A recipe icon whose food equals the pot's target icon's food, but which is not that
			// icon itself, is dimmed to 0.2 and made unclickable.
			if(foodIconType == FoodIconType.recipe && PotUIController.Instance.targetFoodIcon.foodData == foodData
			   && gameObject != PotUIController.Instance.targetFoodIcon.gameObject)
			{
				GetComponent<UISprite>().alpha = 0.2f;
				GetComponent<BoxCollider>().enabled = false;
			}

			if(transform.Find("ExpBar")!=null)
			{
				if(foodIconType == FoodIconType.recipe)
				{
					int foodexp = 0;

					// Takes the first recipe whose name matches, and leaves 0 if none is found.
					// Example: exp 37.6 rounds to 38, giving a slider value of 0.38 and a 38%
					// label.
					for(int i=0;i<RePlayer.Instance.PlayerData.foodRecipes.Count;i++)
					{
						if(RePlayer.Instance.PlayerData.foodRecipes[i].name == foodData.name)
						{
							foodexp = Mathf.RoundToInt(RePlayer.Instance.PlayerData.foodRecipes[i].exp);
							break;
						}
					}
					
					transform.Find("ExpBar").GetComponent<UISlider>().value = foodexp/100f;
					transform.Find("BarBack").GetComponent<SimpleDetailText>().text = LTLocalization.GetText("熟练度")+foodexp+"%";
				}
				else
				{
					transform.Find("ExpBar").gameObject.SetActive(false);
					transform.Find("BarBack").gameObject.SetActive(false);
				}
			}

			if(transform.Find("Lock")!=null)
			{
				if(foodData.lv > ReGameController.Instance.worldData.campBuildingLv[8])
				{
					// SetActive is only called when the lock's current state differs.
					if(!transform.Find("Lock").gameObject.activeInHierarchy)
					{
						transform.Find("Lock").gameObject.SetActive(true);
					}
				}
				else
				{
					if(transform.Find("Lock").gameObject.activeInHierarchy)
					{
						transform.Find("Lock").gameObject.SetActive(false);
					}
				}
			}
		}
		else
		{
			// Empty icons are invisible and their collider is off, so hover and press events stop.
			transform.GetComponent<UISprite>().alpha = 0;
			GetComponent<BoxCollider>().enabled = false;
		}
	}
	
	void OnHover(bool isOver)
	{
		if(foodIconType == FoodIconType.recipe)
		{
			if(foodData!=null && foodData.name!=null && foodData.name!=string.Empty)
			{
				// This runs on both hover enter and hover exit, because isOver is not checked.
				RePlayer.Instance.PlayerData.GetFoodRecipe(foodData.name).seen = true;
				
				if(transform.Find("New")!=null)
				{
					transform.Find("New").gameObject.SetActive(false);
				}
			}
		}
	}
	
	void OnPress(bool bpress)
	{
		// Acts only on press-down while the left mouse button is held.
		if(bpress && Input.GetMouseButton(0) && foodData!=null && foodIconType == FoodIconType.recipe)
		{
			if(foodData.lv > ReGameController.Instance.worldData.campBuildingLv[8])
			{
				ReGameController.Instance.ShowTextOnMouse("厨房等级不足，无法烹饪");
				NGUITools.PlaySound(Resources.Load("Sound/WrongClick") as AudioClip);
			}
			else
			{
				PotUIController.Instance.FoodRecipeClicked(foodData);
			}
		}
	}
}
