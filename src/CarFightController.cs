/*
 * Runs a side-scrolling fight between the player's car and one generated enemy car, covering
 * setup, the per-frame simulation, rewards and cleanup. A StartCarFight overload builds the enemy
 * with GenerateEnemyCar, places both cars, loads the background sprites and decorations, and hides
 * the objects in carFightHideObj. Each frame, Update scrolls two background tiles and calls
 * ManageCarMove, which drives each car's height and tilt and the shared CarDistance. Update then
 * places the cars along x from that distance and checks whether either car's totalHpNow has
 * reached 0. The state moves from fightPrepare (cars drive in, the start button waits) to
 * fightStarted (after the button) to notFighting, which ManageCarFightResult sets. That method
 * starts EndCarFight, which after five seconds resets timers, clears spawned children, restores
 * hit points, queues rewards or losses with NewspaperController and shows the result.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Spine;
using Spine.Unity;
/// <summary>
/// Keeps all fight state in public fields that the methods below share across frames, and exposes
/// the most recently awakened instance through Instance.
/// </summary>
public class CarFightController : MonoBehaviour
{
	//拦截怪ID
	public int enemyCarTypeID;
	/// <summary>
	/// Weapon category that selects the pool rule in GenerateEnemyCar's switch; values 0 to 9 have
	/// rules, and any other value only logs and adds nothing.
	/// </summary>
	public int enemyCarWeaponTypeID;
	/// <summary>
	/// Base level for the enemy crew: heroes start between this level and two above it, and it also
	/// feeds the level-up and skill counts.
	/// </summary>
	public int enemyCarBossLv;

	//战斗开始时隐藏,战斗结束后重新显示的场景 [大地图船图标,主界面按钮,城镇环境,战斗时间控制]
	public List<GameObject> carFightHideObj;

	//装饰物相关 [装饰物Prefab,细节文件夹]
	public GameObject decorationPrefab;
	/// <summary>
	/// GenerateDecoration considers an entry only when its worldLimit contains the current area
	/// type.
	/// </summary>
	public List<CarFightDecorationData> carFightDecorationData;

	//如果是玩家优势,领取额外战利品
	public bool isPlayerAdvantage = false;
	public FightAdvantage fightAdvantage;
	/// <summary>
	/// Fractional bonus used on a win: resource rewards are scaled by 1 + extraTreasure, and the
	/// extra-reward draw count starts at 1 + extraTreasure.
	/// </summary>
	public float extraTreasure = 0f;
	//最终战斗
	public bool isFinalCarFight;

	/// <summary>
	/// StartCarFight sets fightPrepare, FightStartButtonClicked sets fightStarted, and
	/// ManageCarFightResult sets notFighting again.
	/// </summary>
	public FightState carFightState = FightState.notFighting;
	/// <summary>
	/// Escape cooldown in seconds. It is also the divisor for the cooldown cover's fill, so a full
	/// 20 shows a full cover.
	/// </summary>
	private const float escapeCd = 20f;

	//移动相关
	public bool arriveFightPos = false;
	/// <summary>
	/// Gap between the cars in points, clamped to 0..500 each frame by ManageCarMove. A value of 0
	/// counts as contact, and Update converts the gap to x positions at 0.01 units per point.
	/// </summary>
	public float CarDistance;

	public GameObject back0;
	public GameObject back1;

	//两辆车的Prefab
	public GameObject playerCar;
	public GameObject enemyCar;

	public float baseScrollSpeed;
	/// <summary>
	/// Vertical offset between the two tiles, measured once in Start and reused to stack the
	/// recycled tile beyond the other.
	/// </summary>
	public float backYDelta;

	//两辆车的Y方向的自动速度
	public float playerCarAutoYSpeed;
	/// <summary>
	/// Seconds until the next random vertical speed; ManageCarMove draws it as 0 or 1 whole
	/// seconds.
	/// </summary>
	public float playerCarAutoYSpeedChangeLeftTime;
	public float enemyCarAutoYSpeed;
	public float enemyCarAutoYSpeedChangeLeftTime;

	//两辆车的靠近的自动速度
	public float autoDistanceSpeed;
	/// <summary>
	/// Seconds until the next random gap drift, drawn the same way as the vertical timers.
	/// </summary>
	public float autoDistanceSpeedChangeLeftTime;

	//两车战斗UI
	public GameObject carFightUI;
	//距离显示UI
	public GameObject distanceLineUI;
	//两辆车的状态UI (战斗前移动进入战斗场)
	public GameObject playerCarStatusUI;
	public GameObject enemyCarStatusUI;
	//两辆车的武器栏UI (战斗时显示)
	public GameObject playerCarUIRoot;
	public GameObject enemyCarUIRoot;

	//总路程
	public float totalLength = 0; 

	/// <summary>
	/// Both cars are placed at this height with x 0, and the drive-in ends only once both are above
	/// y 0.
	/// </summary>
	public float startYPos;

	//Prefab
	public GameObject carWeaponPrefab;
	public GameObject carHeroPrefab;
	public GameObject carTrackPrefab;

	//开始按钮
	public GameObject fightStartButton;
	public SkeletonAnimation fightStartAnim;

	//当前速度的变化计时
	public float carSpeedChangeTimeCount;

	//暂停相关
	public bool paused = false;
	public GameObject pauseButton;
	public CarFightAutoStyle carAutoStyle;
	public GameObject autoButton;

	//逃跑相关
	public float escapeCdLeft = 0;
	public GameObject escapeButton;

	//碰撞相关
	public GameObject carCrashSparkPrefab;
	/// <summary>
	/// Set on the first frame of contact so crash damage is dealt only once; it is cleared only
	/// after the gap grows back to 5.
	/// </summary>
	private bool crashHappened = false;
	public GameObject chooseTargetUI;

	/// <summary>
	/// Assigned in Awake, so the last instance to wake is the one returned.
	/// </summary>
	private static CarFightController _instance;
	public static CarFightController Instance
	{
		get
		{
			return _instance;
		}
	}
	void Awake()
	{
		_instance = this;
	}
	// Use this for initialization
	void Start()
	{
		// Taken from the scene's initial tile layout; the recycle step in Update depends on it.
		backYDelta = back1.transform.localPosition.y - back0.transform.localPosition.y;
		// Replaces each popup entry with the localized name at the same index. The popup order
		// must therefore match CarFightAutoStyleName and the CarFightAutoStyle enum.
		for(int i = 0;i < autoButton.GetComponent<UIPopupList>().items.Count;i++)
		{
			autoButton.GetComponent<UIPopupList>().items[i] = LTLocalization.GetText(GlobalData.CarFightAutoStyleName[i]);
		}
	}
	/// <summary>
	/// Maps the selected popup text back to an enum value by comparing it with each localized name.
	/// The matching index becomes carAutoStyle, and the player car's AI timer is reset.
	/// </summary>
	public void AutoStyleButtonClicked()
	{
		if(UIPopupList.current!=null)
		{
			for(int i = 0;i < GlobalData.CarFightAutoStyleName.Length;i++)
			{
				if(LTLocalization.GetText(GlobalData.CarFightAutoStyleName[i])==UIPopupList.current.value)
				{
					carAutoStyle = (CarFightAutoStyle)i;
					playerCar.GetComponent<CarController>().ResetManageAITime();
				}
			}
		}
	}
	void OnEnable()
	{
	}
	/// <summary>
	/// Returns an escape chance clamped to 0..1. Outside a fight, the enemy's speed is estimated as
	/// 1 + 0.05 per danger level: with player speed 1.2 at danger 2 the chance is 0.25 + 0.1 =
	/// 0.35, halved to 0.175 when ambushed.
	/// </summary>
	public float GetEscapeEnemyCarRate(bool ambushed)
	{
		// During a fight, the real speed gap is scaled by 1 + (CarDistance - 490) / 100. Speeds of
		// 1.2 and 1.0 at a distance of 450 give 0.45 * 0.6 = 0.27. Below 390 the factor turns
		// negative, so with a positive speed term the clamp yields 0.
		if(carFightState == FightState.notFighting)
			return Mathf.Clamp((0.25f + (RePlayer.Instance.PlayerData.carData.speed - (1.0f+0.05f*ReGameController.Instance.worldData.lastPoint.dangerLv)) )*(ambushed?0.5f:1.0f),0.0f,1.0f);
		else
			return Mathf.Clamp((0.25f + (RePlayer.Instance.PlayerData.carData.speed - enemyCar.GetComponent<CarController>().carData.speed) )*(1.0f+((CarDistance-490.0f)/100.0f))*(ambushed?0.5f:1.0f),0.0f,1.0f);
	}
	/// <summary>
	/// An escape attempt only proceeds once the cooldown has run out. A failed roll restarts the
	/// full 20 second cooldown; a success ends the fight through ManageCarFightResult with Escape.
	/// </summary>
	public void EscapeButtonClicked()
	{
		if(escapeCdLeft<=0)
		{
			// Uses the non-ambushed rate, the same value shown on the escape button's tooltip.
			if(UnityEngine.Random.value<=GetEscapeEnemyCarRate(false))
			{
				//逃跑成功
				ManageCarFightResult(CarFightResult.Escape);
				ReGameController.Instance.ShowTextOnMouse("逃跑成功");
				NGUITools.PlaySound(Resources.Load("Sound/Success") as AudioClip);
			}			
			else
			{
				escapeCdLeft = escapeCd;
				ReGameController.Instance.ShowTextOnMouse("逃跑失败");
				NGUITools.PlaySound(Resources.Load("Sound/Fail") as AudioClip);
			}
		}
		else
		{
			NGUITools.PlaySound(Resources.Load("Sound/WrongClick") as AudioClip);
		}
	}
	/// <summary>
	/// Builds the enemy CarData: a car of enemyCarTypeID, one weapon per weaponPos slot drawn from
	/// a weighted pool, and one leveled hero per heroPos slot. The weighting and the level ranges
	/// all scale with the danger level of worldData.lastPoint.
	/// </summary>
	public CarData GenerateEnemyCar()
	{
		int nowDanger = ReGameController.Instance.worldData.lastPoint.dangerLv;
		//生成车辆自身的数据
		CarData enemyCarData = ReGameController.Instance.CarGenerator(enemyCarTypeID,(int)(nowDanger*0.5f));
		// Overrides the generated weapon category with the configured one, which drives the switch
		// below.
		enemyCarData.carWeaponTypeID = enemyCarWeaponTypeID;

		//武器列表,稀有度概率根据武器类型不同
		List<int> weaponEpList = new List<int>();
		// weaponEpList holds weapon database indices, and an index added twice is twice as likely
		// to be drawn. Each case therefore acts as a weight table.
		for(int i = 0;i < ReGameDataController.Instance.reCarWeaponDataBase.Count;i++)
		{
			switch(enemyCarData.carWeaponTypeID)
			{
			case 0: //全随机
				// Cheap weapons (cost 100 or less) get weight 2. Every other weapon gets a 5%
				// chance of weight 1, rolled anew on each call.
				if(ReGameDataController.Instance.reCarWeaponDataBase[i].costMoney<=100)
				{
					weaponEpList.Add(i);
					weaponEpList.Add(i);
				}
				else if(UnityEngine.Random.value <=0.05f)
				{
					weaponEpList.Add(i);
				}
				break;
			case 1: //近程主力.能对人使用 / 眩晕
				if(ReGameDataController.Instance.reCarWeaponDataBase[i].goodTarget.Contains(4) || ReGameDataController.Instance.reCarWeaponDataBase[i].speEffect=="眩晕")
				{
					weaponEpList.Add(i);
				}
				break;
			case 2: //反坦克.对车辆攻击+穿甲
				if(!ReGameDataController.Instance.reCarWeaponDataBase[i].goodTarget.Contains(4) || ReGameDataController.Instance.reCarWeaponDataBase[i].speEffect=="穿甲")
				{
					weaponEpList.Add(i);
				}
				break;
			case 3: //长程主力.射程中值大于400
				// Weights each weapon by the midpoint of distance[0] and distance[1]. A 300..500
				// weapon has midpoint 400 and weight 2, a 200..400 weapon has midpoint 300 and
				// weight 1, and lower midpoints are left out.
				if((ReGameDataController.Instance.reCarWeaponDataBase[i].distance[0]+ReGameDataController.Instance.reCarWeaponDataBase[i].distance[1])*0.5f>=400)
				{
					weaponEpList.Add(i);
					weaponEpList.Add(i);
				}
				else if((ReGameDataController.Instance.reCarWeaponDataBase[i].distance[0]+ReGameDataController.Instance.reCarWeaponDataBase[i].distance[1])*0.5f>=300)
				{
					weaponEpList.Add(i);
				}
				break;
			case 4: //中程主力.射程中值150~350
				// Both bounds are inclusive, so midpoints of exactly 150 and 350 qualify.
				if((ReGameDataController.Instance.reCarWeaponDataBase[i].distance[0]+ReGameDataController.Instance.reCarWeaponDataBase[i].distance[1])*0.5f>=150
					&& (ReGameDataController.Instance.reCarWeaponDataBase[i].distance[0]+ReGameDataController.Instance.reCarWeaponDataBase[i].distance[1])*0.5f<=350)
				{
					weaponEpList.Add(i);
				}
				break;
			case 5: //短程主力
				// A midpoint of 100 or less gets weight 2; a midpoint up to 200 gets weight 1.
				if((ReGameDataController.Instance.reCarWeaponDataBase[i].distance[0]+ReGameDataController.Instance.reCarWeaponDataBase[i].distance[1])*0.5f<=100)
				{
					weaponEpList.Add(i);
					weaponEpList.Add(i);
				}
				else if((ReGameDataController.Instance.reCarWeaponDataBase[i].distance[0]+ReGameDataController.Instance.reCarWeaponDataBase[i].distance[1])*0.5f<=200)
				{
					weaponEpList.Add(i);
				}
				break;
			case 6: //电磁
				if(ReGameDataController.Instance.reCarWeaponDataBase[i].speEffect=="电磁干扰")
				{
					weaponEpList.Add(i);
				}
				break;
			case 7: //多种:电磁干扰,眩晕,火焰
				if(ReGameDataController.Instance.reCarWeaponDataBase[i].speEffect=="电磁干扰" 
					|| ReGameDataController.Instance.reCarWeaponDataBase[i].speEffect=="火焰"
					|| ReGameDataController.Instance.reCarWeaponDataBase[i].speEffect=="眩晕")
				{
					weaponEpList.Add(i);
				}
				break;
			case 8: //爆炸
				if(ReGameDataController.Instance.reCarWeaponDataBase[i].speEffect=="爆炸")
				{
					weaponEpList.Add(i);
				}
				break;
			case 9: //火焰
				if(ReGameDataController.Instance.reCarWeaponDataBase[i].speEffect=="火焰")
				{
					weaponEpList.Add(i);
				}
				break;
			default:
				Debug.Log("Unknow CarWeaponType: "+GlobalData.CarWeaponTypeName[enemyCarData.carWeaponTypeID]);
				break;
			}
		}

		//生成靠近己方的武器
		for(int i = 0;i < ReGameDataController.Instance.reCarTypeDataBase[enemyCarTypeID].weaponPos.Count;i++)
		{
			// Weapon level is round(Random(-2.5, -0.25) + danger / 2), clamped to 0..5. At danger
			// 6 that is 0.5..2.75 before rounding, giving levels 0 to 3.
			enemyCarData.carWeapons.Add(ReGameController.Instance.CarWeaponGenerator(
				weaponEpList[UnityEngine.Random.Range(0,weaponEpList.Count)],Mathf.Clamp(Mathf.RoundToInt(UnityEngine.Random.Range(-2.5f,-0.25f) + nowDanger*0.5f),0,5)));
		}

		//生成所有车辆乘员
		for(int i = 0;i < ReGameDataController.Instance.reCarTypeDataBase[enemyCarTypeID].heroPos.Count;i++)
		{
			//生成装备
			HeroData enemyCarHeroData = ReGameController.Instance.HeroGenerator(UnityEngine.Random.Range( enemyCarBossLv,enemyCarBossLv+3 ),true);
			// Integer Random.Range excludes its upper bound, so the hero above is level
			// enemyCarBossLv to enemyCarBossLv + 2. By the same rule, the weapon's first argument
			// here is always nowDanger - 3.
			enemyCarHeroData.weapon = ReGameController.Instance.WeaponGenerator(UnityEngine.Random.Range( nowDanger-3,nowDanger-2 ),enemyCarBossLv,true);
			// Armor's second argument is a float in danger/2 - 2 to danger/2 - 1, rounded; at
			// danger 6 that gives 1 or 2.
			enemyCarHeroData.armor = ReGameController.Instance.ArmorGenerator(UnityEngine.Random.Range(enemyCarBossLv,enemyCarBossLv+2),Mathf.RoundToInt(UnityEngine.Random.Range(nowDanger*0.5f-2,nowDanger*0.5f-1)),true);
			enemyCarHeroData.morale = 0;
			enemyCarHeroData.hp = 9999;
			//根据盖过的装备添加属性
			int levelUpCount = Mathf.Max(0,enemyCarBossLv + UnityEngine.Random.Range( (nowDanger-2+ReGameController.Instance.worldData.gameDifficulty)*3,(nowDanger-1+ReGameController.Instance.worldData.gameDifficulty)*3+1 ));
			// levelUpCount is bossLv plus an integer from 3*(danger-2+difficulty) to
			// 3*(danger-1+difficulty), floored at 0. With danger 4, difficulty 1 and bossLv 2,
			// that is 2 + 9..12 = 11..14 level-ups, each passing the crew slot index i.
			for(int n = 0;n < levelUpCount;n++)
			{
				RePlayer.Instance.LevelUp(enemyCarHeroData,i);	
			}
			for(int k = 0;k < enemyCarHeroData.skillLevel.Count;k++)
			{
				if(enemyCarHeroData.skillLevel[k] != -1)
				{
					// Each skill whose level is not -1 gains between levelUpCount - 5 + bossLv and
					// levelUpCount extra levels, floored at 0. For 11 level-ups and bossLv 2, that
					// is 8 to 11.
					int addSkillCount = Mathf.Max(0,UnityEngine.Random.Range(levelUpCount-5 + enemyCarBossLv,levelUpCount+1));
					for(int l = 0;l < addSkillCount;l++)
					{
						enemyCarHeroData.AddSkillLv(k);
					}
				}
			}
			enemyCarData.carHeros.Add(enemyCarHeroData);
		}
		RePlayer.Instance.SetAllHeroDetailDirty(true);
		return enemyCarData;
	}
	/// <summary>
	/// Overload chain: StartCarFight() and the two-argument form fill in defaults (no advantage, no
	/// extra treasure) and end here. This form records the advantage settings and starts the fight
	/// with a freshly generated enemy.
	/// </summary>
	public void StartCarFight(FightAdvantage setFightAdv,bool setIsPlayerAdv,float setExtraTreasure)
	{
		fightAdvantage = setFightAdv;
		isPlayerAdvantage = setIsPlayerAdv;
		extraTreasure = setExtraTreasure;
		StartCarFight(GenerateEnemyCar());
	}
	public void StartCarFight(FightAdvantage setFightAdv,bool setIsPlayerAdv)
	{
		StartCarFight(setFightAdv,setIsPlayerAdv,0);
	}
	public void StartCarFight()
	{
		StartCarFight(FightAdvantage.none,false);
	}
	/// <summary>
	/// Core setup. The state becomes fightPrepare, and fighting begins only after both cars drive
	/// in and the start button is pressed.
	/// </summary>
	public void StartCarFight(CarData enemyCarData)
	{
		if(gameObject.activeInHierarchy == false)
			gameObject.SetActive(true);
		carFightState = FightState.fightPrepare;

		// The cooldown starts full and counts down only in fightStarted, so escaping first becomes
		// possible 20 seconds after the start button is pressed.
		escapeCdLeft = escapeCd;

		//设置位置
		playerCar.transform.localPosition = new Vector3(0,startYPos,0);
		// Both cars start at x 0; Update spreads them along x from CarDistance on the next frame.
		enemyCar.transform.localPosition = new Vector3(0,startYPos,0);
		arriveFightPos = false;

		//随机CarDistance
		if(UnityEngine.Random.value<=0.25f)
		{
			// Starting gap: 25% of fights open at 100..199 or 300..399 with equal odds, and the
			// rest at 200..299, since integer Random.Range excludes the upper bound.
			CarDistance = (UnityEngine.Random.value<0.5f?UnityEngine.Random.Range (100,200):UnityEngine.Random.Range(300,400));
		}			
		else
			CarDistance = UnityEngine.Random.Range(200,300);
		//hide 关闭城镇UI
		for(int i = 0;i < carFightHideObj.Count;i++)
		{
			// Hidden here and shown again by EndCarFight, which skips entries that have since been
			// destroyed.
			carFightHideObj[i].SetActive(false);
		}


		//设置背景图片
		back0.GetComponent<SpriteRenderer>().sprite = Resources.Load("Background/CarFight/"+ReGameController.Instance.worldData.lastPoint.areaType+"/back",typeof(Sprite)) as Sprite;
		// Both tiles use the same sprite for the current area type.
		back1.GetComponent<SpriteRenderer>().sprite = Resources.Load("Background/CarFight/"+ReGameController.Instance.worldData.lastPoint.areaType+"/back",typeof(Sprite)) as Sprite;

		//装饰物随机生成在back的随机位置,不会超过边界
		GenerateDecoration(back0);
		GenerateDecoration(back1);

		//生成车辆
		playerCar.GetComponent<CarController>().carData = RePlayer.Instance.PlayerData.carData;
		// Each car gets the other as its opponent and its own status UI before GenerateCarObj
		// builds it; the flag marks the player car.
		playerCar.GetComponent<CarController>().oppositeCarObj = enemyCar;
		playerCar.GetComponent<CarController>().carStatusUI = playerCarStatusUI;
		playerCar.GetComponent<CarController>().GenerateCarObj(true);

		enemyCar.GetComponent<CarController>().carData = enemyCarData;
		enemyCar.GetComponent<CarController>().oppositeCarObj = playerCar;
		enemyCar.GetComponent<CarController>().carStatusUI = enemyCarStatusUI;
		enemyCar.GetComponent<CarController>().GenerateCarObj(false);

		//初始化状态UI的前头方向
		playerCar.GetComponent<CarController>().carStatusUI.transform.Find("MoveUI").Find("DirectionIcon").GetComponent<UISprite>().spriteName = "前箭头";
		// Resets both direction icons to the forward arrow with no flip, the same state
		// RandomCarSpeed sets for the keep move type.
		playerCar.GetComponent<CarController>().carStatusUI.transform.Find("MoveUI").Find("DirectionIcon").GetComponent<UISprite>().flip = UIBasicSprite.Flip.Nothing;
		enemyCar.GetComponent<CarController>().carStatusUI.transform.Find("MoveUI").Find("DirectionIcon").GetComponent<UISprite>().spriteName = "前箭头";
		enemyCar.GetComponent<CarController>().carStatusUI.transform.Find("MoveUI").Find("DirectionIcon").GetComponent<UISprite>().flip = UIBasicSprite.Flip.Nothing;
		GameAnalyticsSDK.GameAnalytics.NewDesignEvent("CarFightStart",1);
	}
	/// <summary>
	/// For each decoration type allowed in the current area, places a count drawn from numLimit[0]
	/// to numLimit[1] inclusive on the given tile.
	/// </summary>
	public void GenerateDecoration(GameObject parent)
	{
		for(int i = 0;i < carFightDecorationData.Count;i++)
		{
			if(carFightDecorationData[i].worldLimit.Contains(ReGameController.Instance.worldData.lastPoint.areaType))
			{
				int decorationCount = UnityEngine.Random.Range(carFightDecorationData[i].numLimit[0],carFightDecorationData[i].numLimit[1]+1);
				for(int j = 0;j < decorationCount;j++)
				{
					GenerateOneDecoration(parent,i);
				}
			}
		}
	}
	public void GenerateOneDecoration(GameObject parent,int decorationID)
	{
		GameObject decoration = NGUITools.AddChild(parent,decorationPrefab);
		// The sprite name gets a numeric suffix from 0 to randomNameNum - 1.
		decoration.GetComponent<SpriteRenderer>().sprite = Resources.Load("Background/CarFight/Decoration/"+carFightDecorationData[decorationID].decorationName+UnityEngine.Random.Range(0,carFightDecorationData[decorationID].randomNameNum),typeof(Sprite)) as Sprite;
		float xPos = 0, yPos = 0,zPos = 0;
		if(carFightDecorationData[decorationID].onSide == true)
		{
			// Side decorations sit outside the central band. x runs from 0.419 to 0.5 of the tile
			// width, plus a share of the decoration's own width (0.1 when drawn over the cars, 0.5
			// otherwise), then goes to a random side. With a 10-wide tile and a 2-wide decoration
			// not over the cars, that is 5.19 to 6 on either side.
			xPos = UnityEngine.Random.Range(0.419f*parent.GetComponent<SpriteRenderer>().sprite.bounds.size.x + (carFightDecorationData[decorationID].upsideCar? 0.1f:0.5f)*decoration.GetComponent<SpriteRenderer>().sprite.bounds.size.x,
				0.5f*parent.GetComponent<SpriteRenderer>().sprite.bounds.size.x + (carFightDecorationData[decorationID].upsideCar? 0.1f:0.5f)*decoration.GetComponent<SpriteRenderer>().sprite.bounds.size.x) * (UnityEngine.Random.value <0.5f?1:-1);
		}
		else
		{
			// All other decorations stay within the middle 90% of the tile width.
			xPos = UnityEngine.Random.Range(-0.45f*parent.GetComponent<SpriteRenderer>().sprite.bounds.size.x,0.45f*parent.GetComponent<SpriteRenderer>().sprite.bounds.size.x);
		}
		// y keeps the whole decoration inside the tile vertically: half the tile height minus half
		// the decoration height, on each side of the center.
		yPos = UnityEngine.Random.Range(-0.5f*parent.GetComponent<SpriteRenderer>().sprite.bounds.size.y + 0.5f*decoration.GetComponent<SpriteRenderer>().sprite.bounds.size.y,
			0.5f*parent.GetComponent<SpriteRenderer>().sprite.bounds.size.y - 0.5f*decoration.GetComponent<SpriteRenderer>().sprite.bounds.size.y);
		if(carFightDecorationData[decorationID].upsideCar)
		{
			// Decorations drawn over the cars get z -0.5, below the cars' -0.1 set in Update, and
			// 65% opacity. The others get -0.01, just off the tile.
			zPos = -0.5f;
			decoration.GetComponent<SpriteRenderer>().color = new Color(1,1,1,0.65f);
		}
		else
		{
			zPos = -0.01f;
		}
		decoration.transform.localPosition = new Vector3(xPos,yPos,zPos);
		// Scale varies from 0.8 to 1.2 times baseScale, and each axis flips with even odds.
		decoration.transform.localScale = Vector3.one * UnityEngine.Random.Range(0.8f,1.2f) * carFightDecorationData[decorationID].baseScale;
		decoration.GetComponent<SpriteRenderer>().flipX = UnityEngine.Random.value<0.5f?true:false;
		decoration.GetComponent<SpriteRenderer>().flipY = UnityEngine.Random.value<0.5f?true:false;
	}
	/// <summary>
	/// Switches to fightStarted, which enables gap drift, move-type changes, tilt and the escape
	/// countdown. The button stays disabled until CarFightUIShowed enables it again in the next
	/// fight.
	/// </summary>
	public void FightStartButtonClicked()
	{
		carFightState = FightState.fightStarted;
		fightStartButton.transform.Find("Button").GetComponent<UIButton>().isEnabled = false;
		fightStartButton.GetComponent<UIPlayTween>().Play(false);
		fightStartAnim.state.SetAnimation(0, "over", false);
		NGUITools.PlaySound(Resources.Load("Sound/GunReady") as AudioClip);

	}
	/// <summary>
	/// Ends the fight for any of the three results and hands off to EndCarFight. Switching to
	/// notFighting at once stops Update's win and loss check, so this runs once per fight.
	/// </summary>
	public void ManageCarFightResult(CarFightResult fightResult)
	{
		// Unpausing restores Time.timeScale. EndCarFight needs this because its WaitForSeconds
		// counts scaled time and would not advance at 0.
		if(paused)PauseButtonClicked();
		carFightState = FightState.notFighting;
		carFightUI.GetComponent<TweenAlpha>().PlayReverse();

		// A win or loss marks the losing car defeated and starts its explosion. An escape marks
		// the enemy defeated without exploding it, so its next vertical speed roll in
		// ManageCarMove is -4 and it moves downward.
		if(fightResult == CarFightResult.Lose)
		{
			playerCar.GetComponent<CarController>().defeated = true;
			StartCoroutine(playerCar.GetComponent<CarController>().StartAutoExplode());
		}
		else if(fightResult == CarFightResult.Win)
		{
			enemyCar.GetComponent<CarController>().defeated = true;
			StartCoroutine(enemyCar.GetComponent<CarController>().StartAutoExplode());
		}
		else
		{
			enemyCar.GetComponent<CarController>().defeated = true;
		}
		CursorManager.Instance.ChangeCursorType(CursorType.normal);
		StartCoroutine(EndCarFight(fightResult));
	}
	/// <summary>
	/// Runs five seconds after the result. It resets timers and flags, clears spawned children,
	/// restores the town objects and the player's hit points, then records rewards or losses and
	/// shows the result newspaper.
	/// </summary>
	IEnumerator EndCarFight(CarFightResult fightResult)
	{
		yield return new WaitForSeconds(5f);
		fightAdvantage = FightAdvantage.none;
		isPlayerAdvantage = false;
		CursorManager.Instance.ChangeCursorType(CursorType.normal);
		carSpeedChangeTimeCount = 0;
		playerCarAutoYSpeedChangeLeftTime = 0;
		enemyCarAutoYSpeedChangeLeftTime = 0;
		autoDistanceSpeedChangeLeftTime = 0;
		escapeCdLeft = 0;
		crashHappened = false;
		//清理武器栏和乘员栏
		ClearChildObj(playerCarUIRoot);
		ClearChildObj(enemyCarUIRoot);
		//清理背景图片
		ClearChildObj(back0);
		// Clearing the tiles removes this fight's decorations; the next StartCarFight generates
		// new ones.
		ClearChildObj(back1);
		//重新显示城镇环境部分
		for(int i = 0;i < carFightHideObj.Count;i++)
		{
			if(carFightHideObj[i]!=null)
				carFightHideObj[i].SetActive(true);
		}

		//清理车内装备得data,回到位置,清理Prefab
		playerCar.GetComponent<CarController>().ResetToBegining();
		// Each car is reset through its controller before its spawned children are destroyed.
		enemyCar.GetComponent<CarController>().ResetToBegining();
		ClearChildObj(playerCar);
		ClearChildObj(enemyCar);
		if(gameObject.activeInHierarchy)
			gameObject.SetActive(false);

		//回复生命值
		RePlayer.Instance.SetAllHeroDetailDirty(true);
		// Destroyed parts are restored through ChangeCarPartHp(1, i), and total hit points are
		// raised to at least 1 so the player car does not leave at 0. Every non-null crew hero is
		// then refilled.
		for(int i = 0;i < RePlayer.Instance.PlayerData.carData.carPartHpNow.Count;i++)
		{
			if(RePlayer.Instance.PlayerData.carData.carPartHpNow[i]<=0)
				RePlayer.Instance.PlayerData.carData.ChangeCarPartHp(1,i);
		}
		if(RePlayer.Instance.PlayerData.carData.totalHpNow <=0)
			RePlayer.Instance.PlayerData.carData.totalHpNow = 1;
		for(int i = 0;i < RePlayer.Instance.PlayerData.carData.carHeros.Count;i++)
		{
			if(RePlayer.Instance.PlayerData.carData.carHeros[i]!=null)
			{
				RePlayer.Instance.PlayerData.carData.carHeros[i].FullfillHp();
			}
		}
		//战斗结束操作 播放New 展示额外获得战利品
		if(fightResult == CarFightResult.Win)
		{
			//战斗胜利庆祝
			float nowDanger = 2f;
			// On a win, the money, supply and oil rewards each use the base reward value times a
			// fixed factor of 2 times 1 + extraTreasure. With a base of 100 and extraTreasure 0.5,
			// each is sized from 300.
			NewspaperController.Instance.carFightChangeResource.Add(ReGameController.Instance.GetRandomResource(RewardTypeLimit.money,LocalEventController.Instance.GetBaseRewardValue()*nowDanger*(1+extraTreasure)));
			NewspaperController.Instance.carFightChangeResource.Add(ReGameController.Instance.GetRandomResource(RewardTypeLimit.supply,LocalEventController.Instance.GetBaseRewardValue()*nowDanger*(1+extraTreasure)));
			NewspaperController.Instance.carFightChangeResource.Add(ReGameController.Instance.GetRandomResource(RewardTypeLimit.oil,LocalEventController.Instance.GetBaseRewardValue()*nowDanger*(1+extraTreasure)));
			//附加奖励:材料,图纸
			float rewardCount = 1f +extraTreasure;
			// Extra rewards are drawn from rewardId. Entry 0 is material and stays in the pool; 1
			// is the part recipe and 2 the weapon recipe, and each of those is removed once drawn.
			string gainRecipe = LocalEventController.Instance.GetRandomCarPartRecipe();
			string gainWeaponRecipe = LocalEventController.Instance.GetRandomCarWeaponRecipe(0.75f);
			List<int> rewardId = new List<int>();
			rewardId.Add(0);
			if(gainRecipe != null)
				rewardId.Add(1);
			if(gainWeaponRecipe!=null)
			{
				rewardId.Add(2);
				//未解锁过武器图纸时,提高抽到武器图纸的机会
				if(RePlayer.Instance.PlayerData.carWeaponUnlocked.Count == 0)
				{
					// While no weapon recipe is unlocked, the weapon recipe gets weight 3 in the
					// pool.
					rewardId.Add(2);
					rewardId.Add(2);
				}
			}
			//只有车没武器的时候会直接给，可以避免出现战斗中换好武器再打就跳出来降低游戏体验。//车没武器but之前解锁过图纸则仍会随机抽出 -> 已包含在判断条件!=0中;
			if(RePlayer.Instance.PlayerData.carData.CountCarWeaponNum() == 0 && RePlayer.Instance.PlayerData.carWeaponUnlocked.Count == 0)
			{
				// A car with no weapons and no unlocked weapon recipe receives the weapon recipe
				// directly. This uses up one draw and takes the recipe out of the pool.
				NewspaperController.Instance.carFightGetWeaponRecipe = gainWeaponRecipe;
				rewardId.RemoveAll(it=>it==2);
				rewardCount--;
			}
			// Each draw lowers rewardCount by 1 while it stays above 0. So 1 + extraTreasure of
			// 1.5 yields two draws and 1.0 yields one, and an empty pool also stops the loop.
			while(rewardCount>0 && rewardId.Count > 0)
			{
				switch(rewardId[UnityEngine.Random.Range(0,rewardId.Count)])
				{
				case 0:
					// Material uses the base value times 2, without the extraTreasure bonus.
					NewspaperController.Instance.carFightChangeResource.Add(ReGameController.Instance.GetRandomResource(RewardTypeLimit.material,LocalEventController.Instance.GetBaseRewardValue()*nowDanger));
					break;
				case 1:
					NewspaperController.Instance.carFightGetPartRecipe = gainRecipe;
					rewardId.Remove(1);
					break;
				case 2:
					NewspaperController.Instance.carFightGetWeaponRecipe = gainWeaponRecipe;
					rewardId.RemoveAll(it=>it==2);
					break;
				}
				rewardCount--;
			}
			NGUITools.PlaySound(Resources.Load("Sound/FightWin") as AudioClip,0.85f);
			GameAnalyticsSDK.GameAnalytics.NewDesignEvent("CarFightWin",1);
		}
		else if(fightResult == CarFightResult.Lose)
		{
			//战斗失败
			NewspaperController.Instance.carFightChangeResource.Add(new GetResource(0,-Mathf.Min(Mathf.Max(0,RePlayer.Instance.PlayerData.money),Mathf.RoundToInt(LocalEventController.Instance.GetBaseRewardValue()*1.5f))));
			// On a loss, money and supply each drop by up to round(base * 1.5), and oil by up to
			// round(base * 0.15). With a base of 100 that is at most 150, 150 and 15. The money
			// and supply loss is capped by the current amount and is zero when that amount is
			// negative.
			NewspaperController.Instance.carFightChangeResource.Add(new GetResource(1,-Mathf.Min(Mathf.Max(0,RePlayer.Instance.PlayerData.supply),Mathf.RoundToInt(LocalEventController.Instance.GetBaseRewardValue()*1.5f))));
			NewspaperController.Instance.carFightChangeResource.Add(new GetResource(2,-Mathf.Min(RePlayer.Instance.PlayerData.oil,Mathf.RoundToInt(LocalEventController.Instance.GetBaseRewardValue()*0.15f))));
			NGUITools.PlaySound(Resources.Load("Sound/BigFail") as AudioClip);
			GameAnalyticsSDK.GameAnalytics.NewDesignEvent("CarFightLose",1);
		}
		else if(fightResult == CarFightResult.Escape) //完成逃脱
		{
			GameAnalyticsSDK.GameAnalytics.NewDesignEvent("CarFightEscape",1);
		}
		// The final fight uses its own event table, indexed like the normal one by the
		// CarFightResult value. The flag is cleared so later fights use the normal table.
		if(isFinalCarFight)
		{
			NewspaperController.Instance.ShowNewsPaper(GlobalData.CarFinalFightResultEventName[(int)fightResult],false);
			isFinalCarFight = false;
		}
		else
			NewspaperController.Instance.ShowNewsPaper(GlobalData.CarFightResultEventName[(int)fightResult],false);
	}
	/// <summary>
	/// Runs every frame while the object is active, in any state. Movement, scrolling and the
	/// auto-style label update regardless; car placement, distance UI, the escape countdown and the
	/// result check run only during a fight.
	/// </summary>
	void Update ()
	{
		//背景图像的滚动
		ManageCarMove();
		back0.transform.localPosition -= new Vector3(0,Time.deltaTime*baseScrollSpeed,0);
		back1.transform.localPosition -= new Vector3(0,Time.deltaTime*baseScrollSpeed,0);

		// Recycling: once back1 reaches y 0, back0 is cleared and moved backYDelta beyond back1.
		// The references then swap, and the recycled tile, now back1, gets new decorations.
		if(back1.transform.localPosition.y <=0)
		{
			ClearChildObj(back0);
			back0.transform.localPosition = back1.transform.localPosition + new Vector3(0,backYDelta,0);
			GameObject temp = back0;
			back0 = back1;
			back1 = temp;

			GenerateDecoration(back1);
		}
		if(carFightState!=FightState.notFighting)
		{
			totalLength += Time.deltaTime*baseScrollSpeed;
			// x comes from CarDistance and each car type's hitBox edge, both in points at 0.01
			// units each. A gap of 250 and a hitBox[3] of 120 put the player at x -3.7.
			playerCar.transform.localPosition = new Vector3(-ReGameDataController.Instance.reCarTypeDataBase[playerCar.GetComponent<CarController>().carData.carTypeID].hitBox[3]*0.01f - CarDistance*0.01f,playerCar.transform.localPosition.y,-0.1f);
			enemyCar.transform.localPosition = new Vector3((ReGameDataController.Instance.reCarTypeDataBase[enemyCar.GetComponent<CarController>().carData.carTypeID].hitBox[2]*0.01f + CarDistance*0.01f),enemyCar.transform.localPosition.y,-0.1f);
			// The distance line is 2 pixels wide per point, so the 0..500 range spans 0..1000
			// pixels.
			distanceLineUI.GetComponent<UISprite>().width = Mathf.RoundToInt(CarDistance*2f);
			distanceLineUI.transform.Find("Label").GetComponent<UILabel>().text = (Mathf.RoundToInt(CarDistance)).ToString()+LTLocalization.GetText("米");
			escapeButton.GetComponent<SimpleDetailText>().text = LTLocalization.GetText("成功率")+" "+(GetEscapeEnemyCarRate(false)*100f).ToString("f0")+"%\n("+LTLocalization.GetText("距离越远，逃跑成功率越高")+")";
			// The cover fill is the fraction of the cooldown remaining; for example, 10 of 20
			// seconds left shows half.
			if(carFightState == FightState.fightStarted && escapeCdLeft>0)
				escapeCdLeft -= Time.deltaTime;
			escapeButton.transform.Find("CdCover").GetComponent<UISprite>().fillAmount = escapeCdLeft/escapeCd;
				
			//判断战斗胜负
			if(enemyCar.GetComponent<CarController>().carData.totalHpNow <=0)
			{
				// The enemy is checked first, so if both cars reach 0 in the same frame the result
				// is a win.
				ManageCarFightResult(CarFightResult.Win);
			}
			else if(playerCar.GetComponent<CarController>().carData.totalHpNow <=0)
			{
				ManageCarFightResult(CarFightResult.Lose);
			}
		}
		if(CursorManager.Instance.nowChooseCarFightTargetSource!=null)
		{
			// The target chooser follows its source: a weapon's state UI if the source has a
			// CarWeaponController, otherwise the hero's state UI.
			chooseTargetUI.transform.position = CursorManager.Instance.nowChooseCarFightTargetSource.GetComponent<CarWeaponController>()!=null?CursorManager.Instance.nowChooseCarFightTargetSource.GetComponent<CarWeaponController>().carWeaponStateUI.transform.position:
				CursorManager.Instance.nowChooseCarFightTargetSource.GetComponent<CarHeroController>().carHeroStateUI.transform.position;
		}
		autoButton.transform.Find("Label").GetComponent<UILabel>().text = LTLocalization.GetText(GlobalData.CarFightAutoStyleName[(int)carAutoStyle]);
	}

	/// <summary>
	/// Destroys every child of target, starting from the last index. Destroy only takes effect
	/// after the current frame, so the children still exist until then.
	/// </summary>
	public void ClearChildObj(GameObject target)
	{
		for(int i = target.transform.childCount-1;i>=0;i--)
		{
			Destroy(target.transform.GetChild(i).gameObject);
		}
	}
	//汽车移动相关
	void ManageCarMove()
	{
		//到达战斗位置后可以上下随机移动
		if(arriveFightPos)
		{
			// After arrival, each car drifts vertically at a random speed between -0.2 and 0.2,
			// rerolled every 0 or 1 whole seconds. A defeated car gets -4 instead and sinks.
			playerCarAutoYSpeedChangeLeftTime-=Time.deltaTime;
			if(playerCarAutoYSpeedChangeLeftTime < 0)
			{
				playerCarAutoYSpeedChangeLeftTime = UnityEngine.Random.Range(0,2);
				playerCarAutoYSpeed = playerCar.GetComponent<CarController>().defeated?-4f:UnityEngine.Random.Range(-0.2f,0.2f);
			}

			enemyCarAutoYSpeedChangeLeftTime -= Time.deltaTime;
			if(enemyCarAutoYSpeedChangeLeftTime < 0)
			{
				enemyCarAutoYSpeedChangeLeftTime = UnityEngine.Random.Range(0,2);
				enemyCarAutoYSpeed = enemyCar.GetComponent<CarController>().defeated?-4f:UnityEngine.Random.Range(-0.2f,0.2f);
			}
		}
		else
		{
			// Before arrival, both cars rise at 2 units per second from startYPos. Once both are
			// above y 0, the fight UI fades in, the status UIs slide in, and CarFightUIShowed runs
			// 1.5 seconds later.
			playerCarAutoYSpeed = 2f;
			enemyCarAutoYSpeed = 2f;
			if(playerCar.transform.localPosition.y >0)
			{
				//两车的位置y均大于0时,到达战斗位置,UI显现
				if(enemyCar.transform.localPosition.y>0)
				{
					arriveFightPos = true;
					carFightUI.GetComponent<TweenAlpha>().PlayForward();
					Invoke("CarFightUIShowed",1.5f);

					playerCarStatusUI.GetComponent<TweenPosition>().ResetToBeginning();
					playerCarStatusUI.GetComponent<TweenPosition>().PlayForward();
					enemyCarStatusUI.GetComponent<TweenPosition>().ResetToBeginning();
					enemyCarStatusUI.GetComponent<TweenPosition>().PlayForward();
				}
			}
		}

		//远离的移动速度改变
		if(carFightState == FightState.fightStarted)
		{
			// During the fight, the gap drifts at a random -5..5 points per second, rerolled every
			// 0 or 1 seconds; outside a fight the drift is 0.
			autoDistanceSpeedChangeLeftTime -= Time.deltaTime;
			if(autoDistanceSpeedChangeLeftTime <=0)
			{
				autoDistanceSpeedChangeLeftTime = UnityEngine.Random.Range(0,2);
				autoDistanceSpeed = UnityEngine.Random.Range(-5f,5f);
			}
		}
		else
		{
			autoDistanceSpeed = 0;
		}
			
		//Y方向位置计算
		playerCar.transform.localPosition += (new Vector3(0,playerCarAutoYSpeed,0)*Time.deltaTime);
		enemyCar.transform.localPosition += (new Vector3(0,enemyCarAutoYSpeed,0)*Time.deltaTime);

		CarDistance += autoDistanceSpeed*Time.deltaTime;
		// Keeps live cars between y 0.3 and 1.3 by reversing a car's speed only when it is moving
		// outward past a bound. Defeated cars are not reversed.
		if(!playerCar.GetComponent<CarController>().defeated)
		{
			if( (playerCar.transform.localPosition.y >= 1.3f && playerCarAutoYSpeed >0) || (playerCar.transform.localPosition.y <= 0.3f && playerCarAutoYSpeed <0 ))
			{
				playerCarAutoYSpeed = -playerCarAutoYSpeed;
			}
		}
		if(!enemyCar.GetComponent<CarController>().defeated)
		{
			if((enemyCar.transform.localPosition.y >= 1.3f && enemyCarAutoYSpeed >0) || (enemyCar.transform.localPosition.y <=0.3f && enemyCarAutoYSpeed <0 ))
			{
				enemyCarAutoYSpeed = -enemyCarAutoYSpeed;
			}
		}
			
		// The drift reverses at the 0 and 500 ends, matching the clamp at the end of this method.
		if((CarDistance<=0 && autoDistanceSpeed < 0) || (CarDistance >= 500f && autoDistanceSpeed >0))
		{
			autoDistanceSpeed = -autoDistanceSpeed;
		}

		//若战斗开始了
		if(carFightState == FightState.fightStarted)
		{
			// Every 10 seconds, the move type is chosen again (for the player only under AllAuto
			// or AutoMove), and RandomCarSpeed sets a new nowCarSpeed for both cars. Because
			// EndCarFight resets this counter to 0, the next fight's first change happens on its
			// first started frame.
			carSpeedChangeTimeCount-=Time.deltaTime;
			if(carSpeedChangeTimeCount<=0)
			{
				carSpeedChangeTimeCount = 10f;
				if(carAutoStyle == CarFightAutoStyle.AllAuto || carAutoStyle == CarFightAutoStyle.AutoMove)
				{
					playerCar.GetComponent<CarController>().ManageAICarMoveType();
				}

				RandomCarSpeed(playerCar.GetComponent<CarController>());
				enemyCar.GetComponent<CarController>().ManageAICarMoveType();
				RandomCarSpeed(enemyCar.GetComponent<CarController>());
			}
			//判断是否速度值超过一个车本身的承受范围 平滑过度(先按1s,0.5倍前进,0.5倍后退)
			float speedFactor = 0.5f; 
			// Tilt: each car turns toward half its nowCarSpeed in degrees (the enemy toward minus
			// half) at 1 degree per second. It snaps to the target once a step would pass it.
			float tempAngle = 0;
			float tempSpeed = 0;
			// eulerAngles.z lies in 0..360 and is mapped to -180..180 so small tilts compare with
			// the signed target; for example, 350 becomes -10.
			float playerCarZRotation = playerCar.transform.localRotation.eulerAngles.z>180? playerCar.transform.localRotation.eulerAngles.z-360:playerCar.transform.localRotation.eulerAngles.z;
			float enemyCarZRotation = enemyCar.transform.localRotation.eulerAngles.z>180?enemyCar.transform.localRotation.eulerAngles.z-360:enemyCar.transform.localRotation.eulerAngles.z;
			if(playerCar.GetComponent<CarController>().nowCarSpeed*speedFactor != playerCarZRotation)
			{
				tempSpeed = playerCar.GetComponent<CarController>().nowCarSpeed*speedFactor - playerCarZRotation >0 ?1:-1;
				tempAngle = playerCarZRotation + tempSpeed*Time.deltaTime;
				// The product is non-negative when the step has not crossed the target. For target
				// -0.5, current 0 and a step to -0.016, the product is (-0.484)(-0.5) > 0, so the
				// step is kept.
				if((playerCar.GetComponent<CarController>().nowCarSpeed*speedFactor - tempAngle)*(playerCar.GetComponent<CarController>().nowCarSpeed*speedFactor - playerCarZRotation)>=0)
				{
					playerCar.transform.localRotation = Quaternion.Euler(new Vector3(0,0,tempAngle));
				}	
				else
				{
					playerCar.transform.localRotation = Quaternion.Euler(new Vector3(0,0,playerCar.GetComponent<CarController>().nowCarSpeed*speedFactor));
				}
			}
			if(enemyCar.GetComponent<CarController>().nowCarSpeed*speedFactor != enemyCarZRotation)
			{
				// Negated only for the enemy, so the two cars tilt in opposite directions for the
				// same speed sign.
				speedFactor = -speedFactor;
				tempSpeed = enemyCar.GetComponent<CarController>().nowCarSpeed*speedFactor - enemyCarZRotation >0? 1:-1;
				tempAngle = enemyCarZRotation + tempSpeed*Time.deltaTime;
				if((enemyCar.GetComponent<CarController>().nowCarSpeed*speedFactor - tempAngle)*(enemyCar.GetComponent<CarController>().nowCarSpeed*speedFactor - enemyCarZRotation)>=0)
					enemyCar.transform.localRotation = Quaternion.Euler(new Vector3(0,0,tempAngle));
				else
					enemyCar.transform.localRotation = Quaternion.Euler(new Vector3(0,0,enemyCar.GetComponent<CarController>().nowCarSpeed*speedFactor));
			}

			// The gap changes by 10 times the sum of both cars' nowCarSpeed per second, each
			// scaled by its part damage factor. Negative speeds close the gap, so two cars at
			// about -1 close at 20 points per second.
			CarDistance += (playerCar.GetComponent<CarController>().nowCarSpeed*playerCar.GetComponent<CarController>().carData.GetPartHpSpeedChange() + enemyCar.GetComponent<CarController>().nowCarSpeed*enemyCar.GetComponent<CarController>().carData.GetPartHpSpeedChange())*10f*Time.deltaTime;
		}

		//碰撞相关
		if(CarDistance <=0)
		{
			// At zero gap, each car shows a crash spark. It is created once at a fixed offset on
			// the side facing the other car and reactivated on later contacts.
			if(playerCar.GetComponent<CarController>().carCrashSpark == null)
			{
				playerCar.GetComponent<CarController>().carCrashSpark = NGUITools.AddChild(playerCar,carCrashSparkPrefab);
				playerCar.GetComponent<CarController>().carCrashSpark.transform.localPosition = new Vector3(1.38f,1.7f,-0.1f);
			}
			else if(playerCar.GetComponent<CarController>().carCrashSpark.activeInHierarchy == false)
				playerCar.GetComponent<CarController>().carCrashSpark.SetActive(true);
			if(enemyCar.GetComponent<CarController>().carCrashSpark == null)
			{
				enemyCar.GetComponent<CarController>().carCrashSpark = NGUITools.AddChild(enemyCar,carCrashSparkPrefab);
				enemyCar.GetComponent<CarController>().carCrashSpark.transform.localPosition = new Vector3(-1.38f,1.7f,-0.1f);
			}
			else if(enemyCar.GetComponent<CarController>().carCrashSpark.activeInHierarchy == false)
				enemyCar.GetComponent<CarController>().carCrashSpark.SetActive(true);
			// Damage is dealt once per contact. realSpeed is the closing rate, floored at 0, and
			// each car takes 2.5 times it. Closing at 20 points per second deals 50 to each car,
			// with sound volume 0.15 * 20 clamped to 1.
			if(!crashHappened)
			{
				crashHappened = true;
				float realSpeed = -(playerCar.GetComponent<CarController>().nowCarSpeed * playerCar.GetComponent<CarController>().carData.GetPartHpSpeedChange() + enemyCar.GetComponent<CarController>().nowCarSpeed * enemyCar.GetComponent<CarController>().carData.GetPartHpSpeedChange())*10f;
				realSpeed = Mathf.Max(0,realSpeed);
				if(realSpeed > 0)
				{
					playerCar.GetComponent<CarController>().ChangeHp(2.5f*realSpeed,enemyCar,false,playerCar.GetComponent<CarController>().carCrashSpark.transform);
					enemyCar.GetComponent<CarController>().ChangeHp(2.5f*realSpeed,playerCar,false,enemyCar.GetComponent<CarController>().carCrashSpark.transform);
					// Picks one of three crash sounds by suffix 0 to 2.
					NGUITools.PlaySound(Resources.Load("Sound/CarCrash"+UnityEngine.Random.Range(0,3))as AudioClip,Mathf.Clamp(0.15f*realSpeed,0.1f,1f));
					GameObject hitEff = NGUITools.AddChild(playerCar,Resources.Load("SpePrefab/碰撞")as GameObject);
					hitEff.transform.position = playerCar.GetComponent<CarController>().carCrashSpark.transform.position;
					hitEff.AddComponent<DestructWhenDisable>();
				}
			}
		}
		else
		{
			// Contact resets only after the gap grows to 5, so small movement around 0 does not
			// repeat crash damage. The sparks hide as soon as the gap is above 0.
			if(CarDistance>=5)
				crashHappened = false;
			if(playerCar.GetComponent<CarController>().carCrashSpark!=null && playerCar.GetComponent<CarController>().carCrashSpark.activeInHierarchy == true)
			{
				playerCar.GetComponent<CarController>().carCrashSpark.SetActive(false);
			}
			if(enemyCar.GetComponent<CarController>().carCrashSpark!=null && enemyCar.GetComponent<CarController>().carCrashSpark.activeInHierarchy == true)
			{
				enemyCar.GetComponent<CarController>().carCrashSpark.SetActive(false);
			}
		}
		
		CarDistance = Mathf.Clamp(CarDistance,0f,500f);
	}
	/// <summary>
	/// Invoked 1.5 seconds after arrival: enables the start button again, plays its tween and
	/// queues the start animation.
	/// </summary>
	public void CarFightUIShowed()
	{
		fightStartButton.transform.Find("Button").GetComponent<UIButton>().isEnabled = true;
		fightStartButton.GetComponent<UIPlayTween>().Play(true);
		fightStartAnim.gameObject.SetActive(true);
		fightStartAnim.state.AddAnimation(0, "start", false, 0);

		TutorialController.Instance.MainTutorialStart(33);
		if(ReGameController.Instance.worldData.carFightCount>=2)
		{
			TutorialController.Instance.MainTutorialStart(44);
		}
	}
	/// <summary>
	/// Sets nowCarSpeed from the car's move type and updates the direction icon to match. Base
	/// speed is at least 0.05. Keep gives ±15%, half types 35..65% and full types 85..115%,
	/// negative when closing; with speed 1.0, fullSpeedClose gives -0.85 to -1.15.
	/// </summary>
	public void RandomCarSpeed(CarController carController)
	{
		switch(carController.carMoveType)
		{
		case CarMoveType.keep:
			carController.nowCarSpeed = Mathf.Max(0.05f,carController.carData.speed)*UnityEngine.Random.Range(-0.15f,0.15f);
			carController.carStatusUI.transform.Find("MoveUI").Find("DirectionIcon").GetComponent<UISprite>().spriteName = "前箭头";
			carController.carStatusUI.transform.Find("MoveUI").Find("DirectionIcon").GetComponent<UISprite>().flip = UIBasicSprite.Flip.Nothing;
			break;
		case CarMoveType.halfSpeedClose:
			carController.nowCarSpeed = -Mathf.Max(0.05f,carController.carData.speed)*UnityEngine.Random.Range(0.35f,0.65f);
			carController.carStatusUI.transform.Find("MoveUI").Find("DirectionIcon").GetComponent<UISprite>().spriteName = "左箭头";
			// Icon flips are mirrored between the cars because they face each other. A closing
			// player's arrow is flipped while the enemy's is not, and the reverse holds for the
			// moving-away types.
			carController.carStatusUI.transform.Find("MoveUI").Find("DirectionIcon").GetComponent<UISprite>().flip = (carController.gameObject == playerCar?UIBasicSprite.Flip.Horizontally:UIBasicSprite.Flip.Nothing);
			break;
		case CarMoveType.fullSpeedClose:
			carController.nowCarSpeed = -Mathf.Max(0.05f,carController.carData.speed)*UnityEngine.Random.Range(0.85f,1.15f);
			carController.carStatusUI.transform.Find("MoveUI").Find("DirectionIcon").GetComponent<UISprite>().spriteName = "大左箭头";
			carController.carStatusUI.transform.Find("MoveUI").Find("DirectionIcon").GetComponent<UISprite>().flip = (carController.gameObject == playerCar?UIBasicSprite.Flip.Horizontally:UIBasicSprite.Flip.Nothing);
			break;
		case CarMoveType.halfSpeedFar:
			carController.nowCarSpeed = Mathf.Max(0.05f,carController.carData.speed)*UnityEngine.Random.Range(0.35f,0.65f);
			carController.carStatusUI.transform.Find("MoveUI").Find("DirectionIcon").GetComponent<UISprite>().spriteName = "左箭头";
			carController.carStatusUI.transform.Find("MoveUI").Find("DirectionIcon").GetComponent<UISprite>().flip = (carController.gameObject == playerCar?UIBasicSprite.Flip.Nothing:UIBasicSprite.Flip.Horizontally);	
			break;
		case CarMoveType.fullSpeedFar:
			carController.nowCarSpeed = Mathf.Max(0.05f,carController.carData.speed)*UnityEngine.Random.Range(0.85f,1.15f);
			carController.carStatusUI.transform.Find("MoveUI").Find("DirectionIcon").GetComponent<UISprite>().spriteName = "大左箭头";
			carController.carStatusUI.transform.Find("MoveUI").Find("DirectionIcon").GetComponent<UISprite>().flip = (carController.gameObject == playerCar?UIBasicSprite.Flip.Nothing:UIBasicSprite.Flip.Horizontally);	
			break;
		}

	}
	/// <summary>
	/// Returns whichever tile's world y is nearer the target; a tie returns back1.
	/// </summary>
	public GameObject GetClosestBack(GameObject target)
	{
		if(Mathf.Abs(back0.transform.position.y - target.transform.position.y)>=Mathf.Abs(back1.transform.position.y - target.transform.position.y))
			return back1;
		else 
			return back0;
	}
	/// <summary>
	/// Toggles pause only during a fight, with no tutorial running (tutorialStarted is -1) and the
	/// fight UI fully faded in. A timeScale of 0 halts every deltaTime-driven movement and timer in
	/// this class.
	/// </summary>
	public void PauseButtonClicked()
	{
		if(carFightState!=FightState.notFighting && TutorialController.Instance.tutorialStarted == -1 && carFightUI.GetComponent<UIPanel>().alpha == 1)
		{
			paused = !paused;
			Time.timeScale = paused? 0:1;
			RePrefabController.Instance.pauseBlack.GetComponent<TweenAlpha>().Play(!paused);
			pauseButton.GetComponent<UIButton>().defaultColor = paused?Color.gray:Color.white;
			NGUITools.PlaySound(Resources.Load("Sound/Button/DifficultyButton") as AudioClip);
		}
	}
	/// <summary>
	/// Places the chooser at target and animates its options in. All option colliders are enabled,
	/// but options whose name contains Self animate only when choosing for a hero.
	/// </summary>
	public void ShowChooseTargetUI(GameObject target,bool isHero)
	{
		chooseTargetUI.transform.position = target.transform.position;
		chooseTargetUI.SetActive(true);
		chooseTargetUI.GetComponent<TweenScale>().ResetToBeginning();
		chooseTargetUI.GetComponent<TweenScale>().PlayForward();
		foreach(Transform t in chooseTargetUI.transform)
		{
			t.GetComponent<BoxCollider>().enabled = true;
			t.GetComponent<TweenScale>().ResetToBeginning();
			t.GetComponent<TweenPosition>().ResetToBeginning();
			if(isHero || !t.name.Contains("Self"))
			{
				t.GetComponent<TweenScale>().PlayForward();
				t.GetComponent<TweenPosition>().PlayForward();
			}
		}
		// The hint hand shows only in the first car fight, until the player pref
		// ChooseCarTargetTutorialFinished is 1. It appears on the hero option or the car option
		// depending on isHero.
		if(ReGameController.Instance.worldData.carFightCount == 1 && ReGameDataController.playerPrefData.playerPrefData.GetInt("ChooseCarTargetTutorialFinished")!=1)
		{
			if(isHero)
			{
				chooseTargetUI.transform.Find("EnemyCarHeroStatus").Find("LittleHand").gameObject.SetActive(true);
				chooseTargetUI.transform.Find("EnemyStatus0").Find("LittleHand").gameObject.SetActive(false);
			}
			else
			{
				chooseTargetUI.transform.Find("EnemyStatus0").Find("LittleHand").gameObject.SetActive(true);
				chooseTargetUI.transform.Find("EnemyCarHeroStatus").Find("LittleHand").gameObject.SetActive(false);
			}
		}
		else
		{
			chooseTargetUI.transform.Find("EnemyStatus0").Find("LittleHand").gameObject.SetActive(false);	
			chooseTargetUI.transform.Find("EnemyCarHeroStatus").Find("LittleHand").gameObject.SetActive(false);
		}
	}
	/// <summary>
	/// Reverses the scale tween and disables every option's collider; the chooser object itself
	/// stays active.
	/// </summary>
	public void UnshowChooseTargetUI()
	{
		chooseTargetUI.GetComponent<TweenScale>().PlayReverse();
		foreach(Transform t in chooseTargetUI.transform)
		{
			t.GetComponent<BoxCollider>().enabled = false;
		}
	}
}
