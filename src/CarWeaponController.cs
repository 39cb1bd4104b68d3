using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A weapon mount of a car in the car fight. While the fight runs the weapon charges its cd
/// (cdCount, not while its car is jammed by an electromagnetic hit, elecTime) and, once charged
/// and given a target, fires shootRound rounds of bulletPerShoot bullets at it through
/// CarBulletController, which decides each hit. targetID 0 to 3 is a part of the opposite car,
/// 4 its crew, -1 none yet; the player picks it by clicking the weapon's state UI and then a
/// target icon, the AI in CarController otherwise.
/// </summary>
public class CarWeaponController : MonoBehaviour
{
	public CarWeaponData carWeaponData;
	public GameObject selfCarObj;
	public int targetID = -1;
	public float manageAITime;
	// The weapon's entry in its car's weapon bar.
	public GameObject carWeaponStateUI;

	// Seconds between two rounds of one volley.
	private const float RoundInterval = 0.1f;

	void Start()
	{
		bool isPlayer = selfCarObj == CarFightController.Instance.playerCar;
		carWeaponStateUI = NGUITools.AddChild(isPlayer ? CarFightController.Instance.playerCarUIRoot : CarFightController.Instance.enemyCarUIRoot, RePrefabController.Instance.carWeaponStatusUIPrefab);
		if (carWeaponStateUI.transform.parent.GetComponent<UIGrid>() != null)
		{
			carWeaponStateUI.transform.parent.GetComponent<UIGrid>().repositionNow = true;
		}
	}

	void Update()
	{
		ManageStateUI();
		if (CarFightController.Instance.carFightState != FightState.fightStarted || selfCarObj.GetComponent<CarController>().defeated)
		{
			return;
		}
		if (selfCarObj.GetComponent<CarController>().elecTime <= 0f)
		{
			carWeaponData.cdCount = Mathf.Min(carWeaponData.cd, carWeaponData.cdCount + Time.deltaTime);
		}
		if (carWeaponData.cdCount >= carWeaponData.cd && targetID != -1)
		{
			GameObject target = GetTarget(selfCarObj, targetID);
			if (target != null)
			{
				carWeaponData.cdCount = 0f;
				StartCoroutine(Fire(target));
			}
		}
	}

	/// <summary>
	/// The opposite car for a part target, a living crew member of it at random for the crew
	/// target, or null when no crew member is left.
	/// </summary>
	public static GameObject GetTarget(GameObject selfCarObj, int targetID)
	{
		CarController oppositeCar = selfCarObj.GetComponent<CarController>().oppositeCarObj.GetComponent<CarController>();
		if (targetID < 4)
		{
			return oppositeCar.gameObject;
		}
		List<GameObject> alive = new List<GameObject>();
		for (int i = 0; i < oppositeCar.carHeroObj.Count; i++)
		{
			if (oppositeCar.carHeroObj[i] != null && oppositeCar.carHeroObj[i].GetComponent<CarHeroController>().heroState != ArmyNormalState.dead)
			{
				alive.Add(oppositeCar.carHeroObj[i]);
			}
		}
		return alive.Count > 0 ? alive[Random.Range(0, alive.Count)] : null;
	}

	private IEnumerator Fire(GameObject target)
	{
		for (int round = 0; round < Mathf.Max(1, carWeaponData.shootRound); round++)
		{
			if (CarFightController.Instance.carFightState != FightState.fightStarted || target == null)
			{
				yield break;
			}
			if (carWeaponData.fireSound != null && carWeaponData.fireSound != string.Empty)
			{
				AudioSource.PlayClipAtPoint(Resources.Load("Sound/" + carWeaponData.fireSound) as AudioClip, transform.position, 0.6f);
			}
			if (carWeaponData.fireSpe != null && carWeaponData.fireSpe != string.Empty)
			{
				GameObject fireSpe = NGUITools.AddChild(gameObject, Resources.Load("SpePrefab/" + carWeaponData.fireSpe) as GameObject);
				fireSpe.transform.position = new Vector3(transform.position.x, transform.position.y, -2.5f);
				fireSpe.AddComponent<DestructWhenDisable>();
			}
			for (int i = 0; i < Mathf.Max(1, carWeaponData.bulletPerShoot); i++)
			{
				CreateCarBullet(gameObject, target, targetID, carWeaponData.bulletName, carWeaponData.arriveSpeEffect);
			}
			yield return new WaitForSeconds(RoundInterval);
		}
	}

	/// <summary>
	/// Sends a bullet from source at target: at a random point of the target car's hit box for a
	/// part, at the crew member for the crew.
	/// </summary>
	public static void CreateCarBullet(GameObject source, GameObject target, int targetID, string bulletName, string targetSpeName)
	{
		Vector3 targetPos;
		if (target.GetComponent<CarController>() != null)
		{
			List<float> hitBox = ReGameDataController.Instance.reCarTypeDataBase[target.GetComponent<CarController>().carData.carTypeID].hitBox;
			targetPos = target.transform.TransformPoint(new Vector3(Random.Range(-hitBox[2] * 0.01f, hitBox[3] * 0.01f), Random.Range(-hitBox[1] * 0.01f, hitBox[0] * 0.01f), 0f));
		}
		else
		{
			targetPos = target.transform.position;
		}

		GameObject newBullet = NGUITools.AddChild(CarFightController.Instance.gameObject, RePrefabController.Instance.carBulletPrefab);
		newBullet.transform.position = new Vector3(source.transform.position.x, source.transform.position.y, -0.5f);

		CarBulletController bullet = newBullet.GetComponent<CarBulletController>();
		bullet.source = source;
		bullet.target = target;
		bullet.targetID = targetID;
		bullet.bulletObjName = bulletName == null || bulletName == string.Empty ? "普通子弹" : bulletName;
		bullet.targetSpeName = targetSpeName;

		BulletMoveController move = newBullet.GetComponent<BulletMoveController>();
		move.targetPos = new Vector3(targetPos.x, targetPos.y, 0f);
		move.bulletMoveType = BulletMoveType.direct;
		move.bulletRotateType = BulletRotateType.faceTarget;
	}

	/// <summary>
	/// Shows the charge of the cd on the state UI, the weapon's details while it is hovered, and
	/// starts choosing a target when the player clicks the state UI of a player weapon.
	/// </summary>
	private void ManageStateUI()
	{
		if (carWeaponStateUI == null)
		{
			return;
		}
		if (carWeaponStateUI.transform.Find("Icon") != null)
		{
			carWeaponStateUI.transform.Find("Icon").GetComponent<UISprite>().spriteName = carWeaponData.name;
		}
		if (carWeaponStateUI.transform.Find("Bar") != null)
		{
			carWeaponStateUI.transform.Find("Bar").GetComponent<UISprite>().fillAmount = carWeaponData.cd > 0f ? carWeaponData.cdCount / carWeaponData.cd : 1f;
		}
		if (carWeaponStateUI.transform.Find("Target") != null)
		{
			carWeaponStateUI.transform.Find("Target").GetComponent<UILabel>().text = targetID == -1 ? string.Empty : LTLocalization.GetText(GlobalData.CarPartName[targetID]);
		}

		if (UICamera.hoveredObject == carWeaponStateUI)
		{
			QuickDetail.Instance.needSpeShowObj = gameObject;
			if (Input.GetMouseButtonDown(0) && selfCarObj == CarFightController.Instance.playerCar && CarFightController.Instance.carFightState != FightState.notFighting)
			{
				CursorManager.Instance.ChangeCursorType(CursorType.normal);
				CursorManager.Instance.nowChooseCarFightTargetSource = gameObject;
				CursorManager.Instance.ChangeCursorType(CursorType.chooseCarFightTarget);
				CarFightController.Instance.ShowChooseTargetUI(carWeaponStateUI, false);
				NGUITools.PlaySound(Resources.Load("Sound/Button/DifficultyButton") as AudioClip);
			}
		}
		else if (QuickDetail.Instance.needSpeShowObj == gameObject)
		{
			QuickDetail.Instance.needSpeShowObj = null;
		}
	}
}
