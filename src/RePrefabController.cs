/*
 * Scene-wide registry of inspector-assigned prefabs, sprites, colours and UI references, reached
 * through the static Instance set in Awake. It also holds small shared helpers. PlayNPCSound plays
 * clips through one lazily created AudioSource. GetBulletStartPos turns a keyword position string
 * into a spawn point. ClearAllChild removes every child of a given object.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class WarDecorationData{
	public GameObject warDecorationPrefab;
	public int[] numOnEachBack;
	public int[] availableParent;
}

public class RePrefabController : MonoBehaviour {
	public GameObject heroPrefab;
	public GameObject heroIconPrefab;
	public GameObject weaponIconPrefab;
	public GameObject armorIconPrefab;
	public GameObject decorationIconPrefab;
	public GameObject medIconPrefab;
	public GameObject tacticIconPrefab;
	public GameObject missionPrefab;
	public GameObject foodRecipePrefab;
	public GameObject carPartIconPrefab;
	public GameObject carWeaponIconPrefab;
	public GameObject missionPackagePrefab;

	public GameObject commonBuildingUI;
	public GameObject techColumnPrefab;
	public GameObject speBonus;

	public GameObject sparkSpePrefab;
	public GameObject hitAirSpePrefab;
	public GameObject impactLegendSpePrefab;
	public GameObject blackSmokePuffPrefab;

	public GameObject pickupPrefab;
	public GameObject carBulletPrefab;
	public GameObject bulletPrefab;
	public GameObject[] bloodMistPrefab;
	public GameObject hitCarSparkPrefab;
	public GameObject simpleTextPrefab;
	public GameObject damageTextPrefab;

	public GameObject heroTalkUIPrefab;
	public GameObject getitemUIPrefab;
	public GameObject carHeroStatusUIPrefab;
	public GameObject carWeaponStatusUIPrefab;
	public GameObject carOnFirePrefab;

	public GameObject bulletHole;

	public GameObject littleHand;

	public UIAtlas faceAtlas;

	// 在撤退菜单中显示的，对于每个伤势难度
	public Color[] woundDisableLvColor;
	public HospitalUIController hospitalUIController;

	public GameObject UseSkillPanel;
	public GameObject skillText;

	public GameObject campBuildingButtonPrefab;

	public GameObject water;

	// 能够锁定目标的颜色
	public Color focusTargetColor;

	//任务武力要求看板的颜色
	public Color[] MissionColor;

	public Material ShellMaterial;

	public List<HunterAnimalData> HunterAnimalData ;
	public GameObject smokePuffPrefab;

	public GameObject GovArmyIconPrefab;

	public GameObject SpeGameTitle;
	public GameObject pauseBlack;
	public GameObject carFightLittleAimPrefab;

	public WarDecorationData[] WarDecorationData;

	/// <summary>
	/// Shared by all PlayNPCSound calls and created on first use as a new GameObject carrying only
	/// an AudioSource.
	/// </summary>
	private static AudioSource mSource = null;
	/// <summary>
	/// PlayOneShot lets clips overlap on the single source, but pitch is set on the source itself,
	/// so each call also changes the pitch of any clip still playing through it.
	/// </summary>
	public static AudioSource PlayNPCSound(AudioClip clip, float volume, float pitch)
	{
		if(mSource == null){
			mSource = new GameObject().AddComponent<AudioSource>();
		}
		mSource.priority = 50;
		mSource.pitch = pitch;
		mSource.PlayOneShot(clip, volume);
		return mSource;
	}

	public GameObject talentStarPrefab;

	private static RePrefabController _instance;
	/// <summary>
	/// Stays null until Awake has run; if several instances exist, the last one to wake replaces
	/// the others.
	/// </summary>
	public static RePrefabController Instance
	{
		get { return _instance; }
	}
	
	public Sprite greenSelected;
	public Sprite redSelected;

	public Sprite greenWeaponSelected;
	public Sprite redWeaponSelected;

	public GameObject sureMenuAddInfo;

	public Color DayColor= new Color(1,1,1);
	public Color NightColor= new Color(0.4509804f,0.4509804f,0.4509804f);
	public Color DawnColor= new Color(1,0.76862746f,0.26666668f);
	public Color MorningColor= new Color(0.8980392f,0.85490197f,0.5019608f);


	void Awake() {
		_instance = this;
	}

	/// <summary>
	/// 在子弹发射器中使用，获取子弹的初始位置
	/// </summary>
	/// <param name="startPos">子弹初始位置</param>
	/// <param name="isNPC">开火人是否是npc?</param>
	/// <param name="targetPos">目标Pos，用于获取目标垂直上方子弹初始位置</param>
	public Vector3 GetBulletStartPos(string bulletStartPos,bool isNPC, Vector3 targetPos){
		// Checked first, so a string containing "自身" logs an error and yields Vector3.zero, even
		// if it also contains another keyword.
		if(bulletStartPos.Contains("自身"))
		{
			Debug.LogError("请勿使用GetBulletStartPos获取“自身”子弹位置！");
			return Vector3.zero;
		}
		// Must come before the plain "上方" test below, since this keyword contains "上方"; it places
		// the bullet 1.2 above the target at z 0.
		if(bulletStartPos.Contains("目标垂直上方"))
		{
			return new Vector3(targetPos.x, targetPos.y + 1.2f, 0);
		}
		int isNpcFlip = 1;
		// Example: an NPC with "我方上方", or a non-NPC with "敌方上方", gets X = -SelfBulletPosX; any
		// other combination keeps X positive.
		if((isNPC && bulletStartPos.Contains("我方"))||(!isNPC && bulletStartPos.Contains("敌方")))
		{
			isNpcFlip = -1;
		}
		// Both cases use z 1 and differ only in Y; a string with neither "上方" nor "后方" logs an
		// error and returns Vector3.zero.
		if(bulletStartPos.Contains("上方")){
			return new Vector3(GlobalData.SelfBulletPosX*isNpcFlip, GlobalData.SelfUpperBulletPosY, 1);
		}else if(bulletStartPos.Contains("后方")){
			return new Vector3(GlobalData.SelfBulletPosX*isNpcFlip, GlobalData.SelfBackBulletPosY, 1);
		}else{
			Debug.LogError("无法识别的子弹初始位置信息！");
			return Vector3.zero;
		}
	}

	public void ClearAllChild(GameObject parent)
	{
		ClearAllChild(parent,false);
	}

	public void ClearAllChild(GameObject parent, bool immediate)
	{
		// Walks from the last index down, so the immediate path, where removal happens at once and
		// shifts the remaining indexes, still reaches every child.
		for(int i=parent.transform.childCount - 1; i >= 0;i--)
		{
			if(immediate)
			{
				DestroyImmediate(parent.transform.GetChild(i).gameObject);
			}
			else
			{
				Destroy (parent.transform.GetChild(i).gameObject);
			}
		}
	}
}
