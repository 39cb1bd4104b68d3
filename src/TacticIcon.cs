/*
 * Drives one tactic card icon in the NGUI interface and redraws it every frame from tacticData.
 * Update sets the sprite, the localized title and up to five level stars, then styles the icon by
 * tacticIconType: equip offers cards not yet equipped, unequip shows equipped slots, use shows
 * cards during a fight, and show only displays. OnPress acts on the same type: it writes into the
 * player's tacticsEquiped list and refreshes the HQ UI, or uses the tactic in a fight. A null
 * tacticData, or one with an empty name, counts as an empty slot throughout.
 */
using UnityEngine;

public class TacticIcon : MonoBehaviour {

	public TacticData tacticData;
	public TacticIconType tacticIconType;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		//刷新数据
		if (tacticData!= null && tacticData.name!= ""){
			transform.Find ("Icon").GetComponent <UISprite > ().spriteName =tacticData.name ;
			if (transform.Find ("Title")!=null ){
				transform.Find ("Title").GetComponent <UILabel > ().text =LTLocalization .GetText ( tacticData.name );
			}
			if (transform.transform.Find ("StarGrid")!=null ){
				bool needRepo = true  ;
				// Stars 0 to lv-1 are switched on and the rest off, so lv 3 shows three of the
				// five; StarGrid needs at least five children.
				for (int i = 0; i <5; i++) {
					
					if (i <tacticData .lv && !transform.Find ("StarGrid").GetChild  (i).gameObject.activeInHierarchy ){
			
						transform.Find ("StarGrid").GetChild  (i).gameObject.SetActive (true );
						needRepo = true ;
					}else if  (i >=tacticData .lv && transform.Find ("StarGrid").GetChild  (i).gameObject.activeInHierarchy ){
						transform.Find ("StarGrid").GetChild  (i).gameObject.SetActive (false );
						needRepo = true ;
					}
				}
				
				
				transform.Find ("StarGrid").GetComponent <UIGrid >().repositionNow  = needRepo ;
			}
		}else {
			if (transform.transform.Find ("StarGrid")!=null ){
				for (int i = 0; i <5; i++) {
					
					if (transform.Find ("StarGrid").GetChild  (i).gameObject.activeInHierarchy ){
						transform.Find ("StarGrid").GetChild  (i).gameObject.SetActive (false );
					}
				}
			}
		}
		switch (tacticIconType ){
			//selectList
		case TacticIconType .equip :
			// A card already in tacticsEquiped, or an empty one, is dimmed to 0.2 and its collider
			// disabled so it can't be picked again.
			if (tacticData != null && tacticData .name !="" && !RePlayer .Instance .PlayerData .tacticsEquiped .Contains (tacticData ) ){
				//显示 战术卡的描述 和提示字句
				GetComponent <UISprite >().alpha = 1f ;
				GetComponent <BoxCollider >().enabled = true ;

				GetComponent <SimpleDetailText >().text = tacticData .GetTacticDescribe  ();
				GetComponent <SimpleDetailText >().needChangeXPos = false;
				// The New badge stays until seen is set, which OnHover does.
				if (transform .Find ("New")!=null ){
					if (tacticData.seen  ){
						transform.Find ("New").gameObject .SetActive (false );
					}else {
						transform.Find ("New").gameObject .SetActive (true );
					}
				}
			}else {
				GetComponent <UISprite >().alpha = 0.2f ;
				GetComponent <BoxCollider >().enabled = false ;
			}
			break;
		case TacticIconType .unequip :
			if (tacticData  !=null && tacticData .name !=""  ){
				transform .Find ("Icon").GetComponent <UISprite >().alpha = 1f ;

				GetComponent <SimpleDetailText >().text = tacticData .GetTacticDescribe();
				GetComponent <SimpleDetailText >().needChangeXPos = false;
			}else {
				transform .Find ("Icon").GetComponent <UISprite >().alpha = 0f ;
				GetComponent <SimpleDetailText >().text = LTLocalization .GetText ("空战术槽" ) ;
			}
			break;
		case TacticIconType .use :
			if (tacticData !=null && tacticData .name !="" ){
				GetComponent <UISprite >().alpha = 1f ;
				GetComponent <BoxCollider >().enabled = true ;

				GetComponent <SimpleDetailText >().text =tacticData .GetTacticShortDescribe() ;
				GetComponent <SimpleDetailText >().needChangeXPos = true;

				// The icon is white only while a fight has started and at least one use remains;
				// otherwise it is tinted blue.
				if (FightController.Instance .fightState == FightState .fightStarted  && tacticData .leftTime >=1 ){
					transform .Find ("Icon").GetComponent <UISprite >().color = Color.white;
				}else{
					transform .Find ("Icon").GetComponent <UISprite >().color = Color.blue;
				}


				// The Used marker appears only when the local map is active and no uses remain.
				if (!ReGameController .Instance .localMap .activeInHierarchy || tacticData .leftTime >=1 ){
					transform .Find ("Used").gameObject .SetActive (false);
				}else {
					transform .Find ("Used").gameObject .SetActive (true);
				}


			}else {
				GetComponent <UISprite >().alpha = 0f ;
				GetComponent <BoxCollider >().enabled = false ;
			}
			break;
		case TacticIconType .show :
			if (tacticData !=null && tacticData .name != ""){
				GetComponent <UISprite >().alpha = 1f ;
				GetComponent <BoxCollider >().enabled = true ;
				GetComponent <SimpleDetailText >().text =  tacticData .GetTacticDescribe();
				GetComponent <SimpleDetailText >().needChangeXPos = false;
			}else {
				GetComponent <UISprite >().alpha = 0f ;
				GetComponent <BoxCollider >().enabled = false ;
			}
			break;
		}
	
	}
	
	
	/// <summary>
	/// isOver isn't checked, so both entering and leaving the icon mark an equip card as seen.
	/// </summary>
	void OnHover(bool isOver){
		if (tacticIconType == TacticIconType .equip){
			tacticData .seen = true;
		}
	}

	void OnPress(bool bpress)
	{
		// NGUI calls OnPress on both press and release; only a press with the left button held
		// acts.
		if(bpress && Input .GetMouseButton(0))
		{
			switch (tacticIconType ){

			case TacticIconType .equip :

				bool isEquiped = false ;

				//如果可装备该战术卡 则选中第一个可装备的石料栏
				for (int i = 0; i <RePlayer.Instance .PlayerData .maxTacticCount ; i++) {
					if (RePlayer .Instance .PlayerData .tacticsEquiped [i ]==null || RePlayer .Instance .PlayerData .tacticsEquiped [i ].name ==""){
						isEquiped = true ;
						RePlayer .Instance .PlayerData .tacticsEquiped [i ] = tacticData ;
						
						HQUIController .Instance .RefreshUI();
						NGUITools .PlaySound (Resources .Load ("Sound/IronArmor")as AudioClip ,1f);

						break;
					}
				}
				//提示栏位没空
				if (!isEquiped ){
					ReGameController .Instance .ShowTextOnMouse  ("没有空的战术卡槽！");
					NGUITools .PlaySound (Resources .Load ("Sound/WrongClick")as AudioClip ,1f);
				}

				break;
			case TacticIconType .unequip :
				
				if (tacticData !=null && tacticData .name !=""){
					
					// Clears the first slot that IndexOf matches for this tactic.
					RePlayer .Instance .PlayerData .tacticsEquiped [RePlayer .Instance .PlayerData .tacticsEquiped .IndexOf (tacticData )] = null ;
					
					HQUIController .Instance .RefreshUI();
					NGUITools .PlaySound (Resources .Load ("Sound/IronArmor")as AudioClip ,1f);
					
				}
				break;
			case TacticIconType .use :
				// The same condition that tints the icon white in Update.
				if (FightController.Instance .fightState == FightState.fightStarted  &&tacticData.leftTime >=1){
					PlayerArmy .Instance.UseTactic(tacticData );
				}
				break;

			}

		}

	}

}
