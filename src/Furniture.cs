/*
 * Makes a piece of room furniture clickable for loot. Start picks its material and rolls a lock
 * from RoomController's furnitureData entry, and the mouse hooks swap between the outline, normal
 * and original materials. A valid click either hands a locked piece to LittleLockController or
 * calls FurnitureGetItem. FurnitureGetItem grants random items, plays effects and may swap the
 * sprite. It then calls DisalbeFurniture, which sets clickItemGet so that later clicks are
 * ignored.
 */
using UnityEngine;

public class Furniture: MonoBehaviour
{
	public int furnitureID; //家具ID

	public int[] randomInsideItemID;

	public bool clickItemGet;//是否可以点击得到物品
	public RewardTypeLimit[] clickGetItem;
	public float clickValueRate;//点击得到物品的价值比例
	public AudioClip clickSound;

	public bool locked;
	public float lockHard;

	public bool scaryFurniture;

	public GameObject roomBelong; //所属的房间
	public Material originMaterial;//原始带有阴影的材质
	public Material outLineMaterial; //选中的材质
	public Material furnitureNormalMaterial;

	void Start () 
	{
		// The starting material is cached so that hover exit and DisalbeFurniture can restore it.
		originMaterial = GetComponent<SpriteRenderer>().material;
		outLineMaterial = Resources.Load("PickUpMaterial",typeof(Material)) as Material;
		furnitureNormalMaterial = Resources.Load("FurnitureNormal",typeof(Material)) as Material;

		// Clickable furniture with a zero hide rate shows the normal material from the start; a
		// nonzero hide rate keeps the original look.
		if(clickGetItem.Length>0 && RoomController.Instance.furnitureData[furnitureID].hideClickGetItemRate == 0)
		{
			GetComponent<SpriteRenderer>().material = furnitureNormalMaterial;
		}

		// Random.value lies in 0 to 1 inclusive, so lockRate 0.3 locks about 30% of the time and
		// lockRate 1 always locks.
		if(RoomController.Instance.furnitureData[furnitureID].lockRate>0 && 
		   RoomController.Instance.furnitureData[furnitureID].lockRate >= Random.value)
		{
			locked = true;
			lockHard = RoomController.Instance.furnitureData[furnitureID].lockHard;
		}
	}
	
	void Awake()
	{
	}

	void OnMouseOver()
	{
		// UICamera.Raycast is true when the pointer is over NGUI UI, so the outline shows only
		// while the pointer is over the world view.
		if(!UICamera.Raycast(Input.mousePosition))
		{
			if(clickGetItem.Length > 0)
			{
				GetComponent<SpriteRenderer>().material = outLineMaterial;
			}
		}
	}

	void OnMouseExit()
	{
		// The original look is restored for non-loot pieces, disabled colliders and nonzero hide
		// rates; all other pieces return to the normal material.
		if(clickGetItem.Length == 0 || !GetComponent<Collider>().enabled ||
		   RoomController.Instance.furnitureData[furnitureID].hideClickGetItemRate != 0)
		{
			GetComponent<SpriteRenderer>().material = originMaterial;
		}
		else
		{
			GetComponent<SpriteRenderer>().material = furnitureNormalMaterial;
		}
	}

	void OnMouseDown()
	{
		if(!UICamera.Raycast(Input.mousePosition)
		   && FightController.Instance.fightState != FightState.fightStarted && !clickItemGet && clickGetItem.Length>0)
		{
			if(roomBelong.GetComponent<OneRoomController>().doorOpened)
			{
				// The x difference is signed, so any furniture to the left of the player, or less
				// than 1 unit to its right, counts as near.
				if(transform.position.x - PlayerArmy.Instance.transform.position.x < 1)
				{
					if(locked)
					{
						LittleLockController.Instance.StartOpenLock(this);
					}
					else
					{
						FurnitureGetItem();
					}
				}
				else
				{
					PlayerArmy.Instance.PlayerTalk("太远了", false, 0.5f);
				}
			}
			else
			{
				PlayerArmy.Instance.PlayerTalk("得先进入房间才行");
			}
		}
	}

	public void FurnitureGetItem()
	{
		if(scaryFurniture)
		{
			NGUITools.PlaySound(Resources.Load("Sound/ScaryLaugh") as AudioClip);
			gameObject.AddComponent<TweenRotation>().to = new Vector3(0,0,90);
			gameObject.GetComponent<TweenRotation>().duration = 0.2f;
			ShakeCam.Instance.StartShake(2);
			StartCoroutine(ReGameController.Instance.PlaySoundDelay("Sound/PlotShock",0.2f));
		}
		else if(clickSound!=null)
		{
			AudioSource.PlayClipAtPoint(clickSound, transform.position);
		}

		int treasureLv = ReGameController.Instance.worldData.playerPoint.treasureLv;

		// The value rate is scaled by a random factor from 0.5 to 1, so a rate of 10 yields
		// between 5 and 10.
		LocalEventController.Instance.GetRandomItem(clickGetItem,clickValueRate * Random.Range(0.5f,1f), 
		                                            UICamera.mainCamera.ScreenToWorldPoint(Input.mousePosition));
		if(RoomController.Instance.furnitureData[furnitureID].clickPlayerSpeak.Count>0)
		{
			PlayerArmy.Instance.PlayerTalk(RoomController.Instance.furnitureData[furnitureID].clickPlayerSpeak[Random.Range(0,RoomController.Instance.furnitureData[furnitureID].clickPlayerSpeak.Count)]);
		}

		//改变图片
		if(Resources.Load("Indoor/Furniture/"+GetComponent<SpriteRenderer>().sprite.name+"End") != null)
		{
			// If Indoor/Furniture holds a sprite named after the current sprite with End appended,
			// that sprite replaces the current one.
			GetComponent<SpriteRenderer>().sprite
				= Resources.Load("Indoor/Furniture/"+GetComponent<SpriteRenderer>().sprite.name+"End",typeof(Sprite)) as Sprite;
		}

		DisalbeFurniture();
	}

	public void DisalbeFurniture()
	{
		clickItemGet = true;

		// Furniture whose event has choices keeps its collider; in that case clickItemGet alone
		// blocks another loot click.
		if(GetComponent<EventPointData>().nowEventData.eventChoices.Length == 0)
		{
			GetComponent<Collider>().enabled = false;
		}
		GetComponent<SpriteRenderer>().material = originMaterial;
		GetComponent<SpriteRenderer>().color = new Color(GetComponent<SpriteRenderer>().color.r,
		                                                     GetComponent<SpriteRenderer>().color.g, 
		                                                     GetComponent<SpriteRenderer>().color.b, 0.75f);
		if(GetComponent<EventPointData>().eventIcon!=null)
		{
			GetComponent<EventPointData>().eventIcon.GetComponent<UIPlayTween>().Play(true);
		}
	}
}
