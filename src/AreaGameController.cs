/*
 * Runs one exploration of a map point as a side-scrolling walk. When enabled it decides which
 * events, enemies, pickups and mission items sit on each numbered map panel, and while active it
 * scrolls layered backgrounds and tracks the distance covered. OnEnable fills localEvent,
 * enemyEvent, spePickupEvent and noRandomEventPanelID from world data. Those lists are only read
 * afterwards: each time CreateNextBackground recycles the near layer to the right, it raises
 * nowMapPanelCount and spawns that panel's objects through CreateNextEvent, CreateNextEnemyAndNpc
 * and CreatePickup. Update moves backgrounds, decorations, weather and the player army, advances
 * the world clock and applies timed per-point effects. WorldEnd settles the result, applies
 * conquest and plot effects, and clears the planning lists for the next OnEnable.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;
using System.Linq;
using GameAnalyticsSDK;

public class AreaGameController : MonoBehaviour {

	/// <summary>
	/// Three parallax layers for the current stretch and the one that follows. Index 0 scrolls at
	/// full speed and carries events, pickups and enemies; index 1 moves at a tenth and index 2 at
	/// a twentieth of that speed. CreateNextBackground swaps a Now entry with its Next entry when
	/// that layer is recycled.
	/// </summary>
	public GameObject[] backGroundNow = new GameObject[3];
	public GameObject[] backGroundNext = new GameObject[3];

	public GameObject tacticBagPrefab;
	public GameObject dipCardPrefab;
	public GameObject gambleTicketPrefab;
	public GameObject paperPrefab;
	public GameObject foodRecipePrefab;
	public GameObject carRecipePrefab;

	/// <summary>
	/// Recorded in Start and written back in WorldEnd, because the army itself walks right during
	/// the start and ending animations.
	/// </summary>
	public Vector3 playerArmyStartPos;

	/// <summary>
	/// Only entries 0 and 1 are written, both in Awake: the starting local positions of the current
	/// and the next near layer. ResetBackgroundAndPickup rebuilds every layer from them.
	/// </summary>
	public Vector3[] backGroundStartPos;

	/// <summary>
	/// worldToEnd is set once the last panel is reached with no pending mission prefab, and it
	/// stops further panel counting. worldIsEnding switches Update into the fade-out walk that ends
	/// in WorldEnd("true"). WorldEnd clears both flags.
	/// </summary>
	public bool worldToEnd = false;
	public bool worldIsEnding = false;
	public GameObject worldChangePrefab;

	#region 主地图相关变量
	public int NPCTalkUIDepth;
	public GameObject blackUI;
	public GameObject paperUI;
	/// <summary>
	/// totalDistance is set in OnEnable from the panel count and the background width.
	/// coveredDistance grows only while the outdoor layers scroll, is capped at totalDistance, and
	/// drives both progress circles.
	/// </summary>
	public float totalDistance;
	public float coveredDistance;
	/// <summary>
	/// nowMapPanelCount is the panel whose content is being spawned on backGroundNext[0]. It starts
	/// at 0 and rises each time the near layer is recycled; totalMapPanelCount can grow during
	/// OnEnable when extra panels are needed.
	/// </summary>
	public int nowMapPanelCount;
	public int totalMapPanelCount;
	/// <summary>
	/// Panels reserved by the special building run, the government army event and mission events.
	/// Random NPCs, revolution armies, extra special events, random events and enemies avoid them.
	/// OnEnable only appends to this list, so WorldEnd must clear it.
	/// </summary>
	public List<int> noRandomEventPanelID;


	/// <summary>
	/// Per-panel plans built in OnEnable and consumed as each panel spawns. The eventPrefabID of a
	/// localEvent entry encodes its table: below 200 eventPrefabData, 200-299 indoorPrefabData,
	/// 300-399 a mission type, 400-599 spePrefabData, 600-799 randomSpeEventPrefabData, 800 and up
	/// randomBranchEventPrefabData. The value 1000 is checked first and selects
	/// govSupplyArmyPrefabData.
	/// </summary>
	public List<LocalEvent> localEvent;
	public List<LocalEvent> enemyEvent;
	public List<LocalEvent> spePickupEvent;

	/// <summary>
	/// scrollSpeed is the base speed. finalScrollSpeed is recomputed every Update from travel
	/// speed, weather, local modifiers and the walk or run state.
	/// </summary>
	public float scrollSpeed;
	public float finalScrollSpeed;


	/// <summary>
	/// Container for the foreground decoration strip. Its children scroll at 1.5 times the near
	/// speed and are destroyed once they leave the left edge, independently of the background swap.
	/// </summary>
	public GameObject mostNearDecoration;
	public List<EventPrefabData> eventPrefabData;
	public List<EventPrefabData> indoorPrefabData;
	public List<EventPrefabData> spePrefabData;
	public List<EventPrefabData> randomSpeEventPrefabData;
	public List<EventPrefabData> randomBranchEventPrefabData;

	public EventPrefabData govSupplyArmyPrefabData;
    
	public List<EventPrefabData> NPCPrefabData;
	public EventPrefabData RevolutionArmyPrefabData;
	public List<EventPrefabData> enemyPrefabData;
	public List<PickupPrefabData> pickupPrefabs;
	public List<SpeStartLocalEvent> speStartLocalEvents;
	public List<SpeStartLocalEvent> speEndLocalEvents;


	public DecorationData[] mostNearDecorationData;
	public DecorationData[] nearDecorationData;
	public DecorationData[] middleDecorationData;
	public DecorationData[] farDecorationData;

	public GameObject forGroundPanel;

	/// <summary>
	/// Assigned in Awake. The getter never creates an instance, so it returns null until this
	/// component has awoken.
	/// </summary>
	private static AreaGameController _instance;
	public static AreaGameController Instance
	{
		get
		{
			return _instance;
		}
	}
	#endregion

	/// <summary>
	/// Set after one second of continuous outdoor walking or by the run button; cleared by
	/// PlayerStop.
	/// </summary>
	public bool running;
	public float keepWalkTime;

	public GameObject goButton;
	public GameObject noGoIcon;
	/// <summary>
	/// Counts down in unscaled time. While it is positive, the go button and the keyboard controls
	/// are ignored.
	/// </summary>
	public float noPlayerGoTime;

	public UISprite distanceCircle;
	public UISprite fightDistanceCircle;



	/// <summary>
	/// Time scale restored after the paper view and after ChangeTimeScale; the run button sets it
	/// to 1.
	/// </summary>
	public float nowTimeScale = 1;

	/// <summary>
	/// True only on frames where the room or the outdoor backgrounds actually scrolled.
	/// </summary>
	public bool backGroundScrolling = false;

	public Transform enemyPos;

	/// <summary>
	/// Applies the RGB of backColor but keeps the skeleton's own alpha, so day/night tinting does
	/// not undo fades.
	/// </summary>
	public static void SetSkeletonColor (Spine.Skeleton skeleton, Color backColor) {
		var color = new Color(backColor.r, backColor.g, backColor.b , skeleton.a);
		Spine.Unity.SkeletonExtensions.SetColor(skeleton, color);
	}

	/// <summary>
	/// The layer start positions are read here, before any Update scrolls them, because
	/// ResetBackgroundAndPickup restores the layers from these values.
	/// </summary>
	void Awake () {

		_instance = this;

		backGroundStartPos[0] = backGroundNow[0].transform.localPosition;
		backGroundStartPos[1] = backGroundNext[0].transform.localPosition;
		ReGameDataController.Instance.LoadLocalEventPrefabData();
	}

	void Start () {
		playerArmyStartPos = PlayerArmy.Instance.transform.localPosition;
		// The no-go icon is looked up once here as the "NoGo" child of the go button; Update and
		// GoButtonClicked read its active state.
		noGoIcon = goButton.transform.Find("NoGo").gameObject;

	}




	/// <summary>
	/// Turning off the exploration also switches off the start-animation and environment
	/// controllers that run alongside it.
	/// </summary>
	void OnDisable () {
		AreaGameStartController.Instance.enabled = false;
		EnvironmentController.Instance.enabled = false;
	}










	/// <summary>
	/// Plans the whole map for the current point in a fixed order: special building run, government
	/// army panel, mission events, random events, enemies, mission pickups. It then fills both
	/// starting backgrounds. The order matters because each step draws only from the panels that
	/// earlier steps left unreserved. The planning lists are appended to here and are never reset.
	/// </summary>
	void OnEnable () {
		totalMapPanelCount = ReGameController.Instance.localSizeData [ReGameController.Instance.worldData.playerPoint.mapSizeID].mapSize + 1;
		nowMapPanelCount = 0;
		mistBuffTime = 0;
		// Example: a mapSize of 4 gives 5 panels. With a near sprite 20 units wide, totalDistance
		// is (5 + 1) * 20 = 120.
		totalDistance = (totalMapPanelCount + 1) * backGroundNow[0].GetComponent<SpriteRenderer>().sprite.bounds.size.x;
		coveredDistance = 0;

		int buildingType = ReGameController.Instance.worldData.playerPoint.buildingType;
		// The building type can change the event count, and this extra amount also feeds the enemy
		// count further down. A negative building type adds nothing.
		int eventAdd = buildingType >= 0 ? ReGameDataController.Instance.buildTypeData [buildingType].eventNumChange : 0;


        List<int> outdoorEventList = new List<int>();
        // With this buff the outdoor pool is a fixed list of eventPrefabData indices; the first
        // index is listed twice, which doubles its chance. One more event is also rolled.
        if (ReGameController.Instance.worldData.playerPoint.speLocalBuffID == 33) {
			outdoorEventList.Add (7);
			outdoorEventList.Add (7);
			outdoorEventList.Add (8);
			outdoorEventList.Add (61);
			outdoorEventList.Add (62);
			eventAdd++;

        } else {
            // Each outdoor event allowed in the current area type joins the pool, and events
            // allowed in fewer area types get extra copies. Allowed in 1 area gives 4 entries, 2
            // areas give 3, 3 areas give 2, and 4 or more give 1.
            for (int i = 0; i < eventPrefabData.Count; i++) {
                if (eventPrefabData[i].worldLimit[ReGameController.Instance.worldData.playerPoint.areaType]) {
                    if (ReGameDataController.Instance.Version != Version.CheckVersion || !eventPrefabData[i].hideIfCheckVersion) {
                        outdoorEventList.Add(i);
                        int areaNum = 0;
                        for (int j = 0; j < eventPrefabData[i].worldLimit.Length; j++) {
                            if (eventPrefabData[i].worldLimit[j]) {
                                areaNum++;
                            }
                        }
                        if (areaNum <= 3) {
                            for (int k = 0; k < 4 - areaNum; k++) {
                                outdoorEventList.Add(i);
                            }
                        }
                    }
                }
            }
        }
        // Indoor candidates are filtered only by area and by the check-version hide flag, with no
        // weighting.
        List <int> indoorEventList = new List <int>();
        for (int i=0; i<indoorPrefabData.Count; i++) {
			if (indoorPrefabData [i].worldLimit [ReGameController.Instance.worldData.playerPoint.areaType]) {
                if (ReGameDataController.Instance.Version != Version.CheckVersion || !indoorPrefabData [i].hideIfCheckVersion) {
					indoorEventList.Add (i);
				}
			}
		}

        // Random special events are offered only outside the check version and only once per
        // world, since those in randomSpeEventHappened are skipped. dangerLv minus
        // governmentDanger must also reach the event's minDanger.
        List<int> randomSpeEventList = new List<int>();

        if (ReGameDataController.Instance.Version != Version.CheckVersion) {
            for (int i = 0; i < randomSpeEventPrefabData.Count; i++) {
                if (randomSpeEventPrefabData[i].worldLimit[ReGameController.Instance.worldData.playerPoint.areaType] && !ReGameController.Instance.worldData.randomSpeEventHappened.Contains(i) && ReGameController.Instance.worldData.playerPoint.dangerLv - ReGameController.Instance.worldData.playerPoint.governmentDanger >= randomSpeEventPrefabData[i].minDanger) {
                    randomSpeEventList.Add(i);
                }
            }
        }


        // Random branch events need a fixed danger margin of 3 instead, and they are skipped once
        // their target branch mission has happened.
        List<int> randomBranchEventList = new List<int>();
        if (ReGameDataController.Instance.Version != Version.CheckVersion) {
            for (int i = 0; i < randomBranchEventPrefabData.Count; i++) {
                if (randomBranchEventPrefabData[i].worldLimit[ReGameController.Instance.worldData.playerPoint.areaType] && !ReGameController.Instance.worldData.BranchMissionHappened.Contains(randomBranchEventPrefabData[i].targetBranchMissionID)&& ReGameController.Instance.worldData.playerPoint.dangerLv - ReGameController.Instance.worldData.playerPoint.governmentDanger >= 3) {
                    randomBranchEventList.Add(i);
                }
            }
        }

        List<int> enemyList = new List<int>();
		for (int i=0; i<enemyPrefabData.Count; i++) {
			if (enemyPrefabData [i].worldLimit [ReGameController.Instance.worldData.playerPoint.areaType]) {
				enemyList.Add (i);
			}
		}
        // At this point noEventList holds every panel. It is used only by the special building
        // step and is rebuilt before random events are placed.
        List<int> noEventList = new List<int>();
		for (int i=0; i<totalMapPanelCount; i++) {
			noEventList.Add (i);
		}

		// A building with special events reserves a run of consecutive panels and puts a keeper
		// enemy with a forced boss level on the first panel. The start is drawn so the run fits: 6
		// panels and 3 events give Random.Range(0, 4), so the run starts at 0 to 3 and ends at
		// panel 5 at most.
		if (buildingType >= 0 && ReGameDataController.Instance.buildTypeData [buildingType].speEventNum > 0) {
			int speEventNum = ReGameDataController.Instance.buildTypeData [buildingType].speEventNum;
			int firstEventID = noEventList [Random.Range (0, noEventList.Count - (speEventNum - 1))];

			LocalEvent keeperEvent = new LocalEvent ();
			keeperEvent.mapPanelID = firstEventID;
			keeperEvent.eventPrefabID = 0;
			keeperEvent.forceBossLv = ReGameDataController.Instance.buildTypeData [buildingType].keeperBossLv;
			enemyEvent.Add (keeperEvent);
			for (int i = 0; i < speEventNum; i++) {
				LocalEvent instance = new LocalEvent ();
				instance.mapPanelID = firstEventID + i;
				instance.eventPrefabID = ReGameDataController.Instance.buildTypeData [buildingType].speEventID;
				localEvent.Add (instance);
				noRandomEventPanelID.Add (firstEventID + i);
			}

		}

		// When the point has a government army whose type name contains the given text, one
		// unreserved panel is reserved for event 1000. One fewer random event and enemy are then
		// rolled.
		GovArmyData govArmy = ReGameController.Instance.GetLocalPointGovArmy (ReGameController.Instance.worldData.playerPoint);
		if (govArmy != null && ReGameController.Instance.govArmyDataBase [govArmy.GovArmyTypeId].name.Contains ("补给")) {
			List <int> empityPanel = new List<int>();
			for (int i = 0; i < totalMapPanelCount; i++) {
				if (!noRandomEventPanelID.Contains (i)) {
					empityPanel.Add (i);
				}
			}
			int unClearPanel = empityPanel [Random.Range (0, empityPanel.Count)];
			noRandomEventPanelID.Add (unClearPanel);
			LocalEvent instance = new LocalEvent ();
			instance.mapPanelID = unClearPanel;
			instance.eventPrefabID = 1000;
			localEvent.Add (instance);
			eventAdd--;
		}

		// Only the first point rolls a start direction, from 0 to 2.
		if (ReGameController.Instance.worldData.playerPointID == 0) {
			startCarMoveDirection = UnityEngine.Random.Range (0, 3);
		}

		// Random events are planned everywhere except points 0 and 1, but the check version also
		// plans them there. && binds tighter than ||.
		if (ReGameController.Instance.worldData.playerPointID != 0 && ReGameController.Instance.worldData.playerPointID != 1 || ReGameDataController.Instance.Version == Version.CheckVersion) {

			// Example: an eventNumRange of [2, 4] rolls 2 to 4, say 3. An eventAdd of 1 makes 4,
			// and a normalEventRate of 1.25 turns that into 5. The result never drops below one
			// event.
			int eventNum = UnityEngine.Random.Range (ReGameController.Instance.localSizeData [ReGameController.Instance.worldData.playerPoint.mapSizeID].eventNumRange [0], ReGameController.Instance.localSizeData [ReGameController.Instance.worldData.playerPoint.mapSizeID].eventNumRange [1] + 1) + eventAdd;
			eventNum = Mathf.Max (1, Mathf.RoundToInt (eventNum * ReGameController.Instance.worldData.playerPoint.localPointSpeAdd.localSpeAddData [(int)LocalSpeAddDataType.normalEventRate]));
			int indoorNum = 0;



			// Free panels are recomputed after the reservations above. noEventList loses one panel
			// for each normal event, while prenoEventList keeps every unreserved panel, so
			// half-weight little events can share panels.
			noEventList.Clear ();
			List <int> prenoEventList = new List<int>();
			for (int i = 0; i < totalMapPanelCount; i++) {
				if (!noRandomEventPanelID.Contains (i)) {
					noEventList.Add (i);
					prenoEventList.Add (i);
				}
			}
			for (int i = 0; i < ReGameController.Instance.worldData.Missions.Count; i++) {
				if (ReGameController.Instance.worldData.Missions [i].targetPoint == ReGameController.Instance.worldData.playerPoint) {
					//遭遇イベントの雛形作る
					if (ReGameController.Instance.reMissionTypeData [(int)ReGameController.Instance.worldData.Missions [i].missionType].missionEventPrefab.eventPrefab != null) {


						// If no free panel is left, the map grows by one panel so the mission
						// event still gets its own place.
						if (noEventList.Count == 0) {
							noEventList.Add (totalMapPanelCount);
							prenoEventList.Add (totalMapPanelCount);
							totalMapPanelCount++;
						}

						LocalEvent instance = new LocalEvent ();
						instance.mapPanelID = noEventList [UnityEngine.Random.Range (0, noEventList.Count)];
						// 300 plus the mission type is later resolved to that type's
						// missionEventPrefab in CreateNextEvent.
						instance.eventPrefabID = 300 + (int)ReGameController.Instance.worldData.Missions [i].missionType;
						instance.missionTarget.Add (ReGameController.Instance.worldData.Missions [i]);
						localEvent.Add (instance);
						noRandomEventPanelID.Add (instance.mapPanelID);
						noEventList.Remove (instance.mapPanelID);
						prenoEventList.Remove (instance.mapPanelID);
					}
					// A building-clearing mission forces at least one event and makes the first
					// event in the loop below indoor.
					if (ReGameController.Instance.worldData.Missions [i].missionType == MissionType.clearBuilding) {
						eventNum = Mathf.Max (1, eventNum);
						indoorNum = 1;
					}
				}
			}

			// Grows the map until each required indoor event has a free panel.
			while (indoorNum > noEventList.Count) {
				noEventList.Add (totalMapPanelCount);
				prenoEventList.Add (totalMapPanelCount);
				totalMapPanelCount++;
			}

			float spawnedEvent = 0;
			// Little events count as half, so an eventNum of 3 can be filled by 2 normal and 2
			// little events. The loop also stops when no free panel remains for normal events.
			while (spawnedEvent < eventNum && noEventList.Count > 0) {
				LocalEvent instance = new LocalEvent ();
				if (ReGameDataController.Instance.Version != Version.CheckVersion || indoorNum > 0) {
					// The indoor chance is indoorEventRate times the local modifier, and buff 33
					// disables it. A pending required indoor event (indoorNum > 0) overrides both.
					if ((UnityEngine.Random.value < GlobalData.indoorEventRate * ReGameController.Instance.worldData.playerPoint.localPointSpeAdd.localSpeAddData [(int)LocalSpeAddDataType.indoorEventRate]) && ReGameController.Instance.worldData.playerPoint.speLocalBuffID != 33 || indoorNum > 0) {
						instance.eventPrefabID = 200 + indoorEventList [UnityEngine.Random.Range (0, indoorEventList.Count)];
						indoorNum--;
					} else {
						// Otherwise a share of the rolls tries a random special or branch event.
						// Each pick is removed from its list so it cannot repeat at this point,
						// and when both lists are empty an outdoor event is used instead.
						if (UnityEngine.Random.value < GlobalData.randomSpeAndBranchEventRate) {
							if (randomSpeEventList.Count > 0 || randomBranchEventList.Count > 0) {
								// A special event is taken when only specials remain, or on a coin
								// flip when both kinds remain; otherwise a branch event is taken.
								if (randomSpeEventList.Count > 0 && (randomBranchEventList.Count == 0 || UnityEngine.Random.Range (0, 2) == 0)) {
									int randomSpeID = UnityEngine.Random.Range (0, randomSpeEventList.Count);
									instance.eventPrefabID = 600 + randomSpeEventList [randomSpeID];
									randomSpeEventList.Remove (randomSpeEventList [randomSpeID]);
								} else if (randomBranchEventList.Count > 0) {
									int randomBID = UnityEngine.Random.Range (0, randomBranchEventList.Count);
									instance.eventPrefabID = 800 + randomBranchEventList [randomBID];
									randomBranchEventList.Remove (randomBranchEventList [randomBID]);
								}
							} else {
							
								// An outdoor event that happened at the previous point is
								// re-rolled only once, so repeats become less likely but are not
								// excluded. Every chosen outdoor ID is logged in
								// NowPointEventHappenId for use at the next point.
								instance.eventPrefabID = outdoorEventList [UnityEngine.Random.Range (0, outdoorEventList.Count)];
								//起こったイベントを次に起こらないようにする
								if (ReGameController.Instance.worldData.LastPointEventHappenedId.Contains (instance.eventPrefabID)) {
									instance.eventPrefabID = outdoorEventList [UnityEngine.Random.Range (0, outdoorEventList.Count)];
								}
								ReGameController.Instance.worldData.NowPointEventHappenId.Add (instance.eventPrefabID);
								instance.littleEvent = eventPrefabData [instance.eventPrefabID].littleEvent;
							}
						} else {
							instance.eventPrefabID = outdoorEventList [UnityEngine.Random.Range (0, outdoorEventList.Count)];
							//起こったイベントを次に起こらないようにする
							if (ReGameController.Instance.worldData.LastPointEventHappenedId.Contains (instance.eventPrefabID)) {
								instance.eventPrefabID = outdoorEventList [UnityEngine.Random.Range (0, outdoorEventList.Count)];
							}
							ReGameController.Instance.worldData.NowPointEventHappenId.Add (instance.eventPrefabID);
							instance.littleEvent = eventPrefabData [instance.eventPrefabID].littleEvent;
						}
					
					}
                
				} else {
					instance.eventPrefabID = outdoorEventList [UnityEngine.Random.Range (0, outdoorEventList.Count)];
					//起こったイベントを次に起こらないようにする

					if (ReGameController.Instance.worldData.LastPointEventHappenedId.Contains (instance.eventPrefabID)) {
						instance.eventPrefabID = outdoorEventList [UnityEngine.Random.Range (0, outdoorEventList.Count)];
					}
					ReGameController.Instance.worldData.NowPointEventHappenId.Add (instance.eventPrefabID);
					instance.littleEvent = eventPrefabData [instance.eventPrefabID].littleEvent;
				}

				// Little events draw from prenoEventList and use up no panel. A normal event takes
				// a panel from noEventList, which is then removed.
				instance.mapPanelID = instance.littleEvent ? prenoEventList [UnityEngine.Random.Range (0, prenoEventList.Count)] : noEventList [UnityEngine.Random.Range (0, noEventList.Count)];
				localEvent.Add (instance);
				if (instance.littleEvent) {
					spawnedEvent += 0.5f;
				} else {
					spawnedEvent++;
					noEventList.Remove (instance.mapPanelID);
				}
			}


			// Collects the positions in localEvent of indoor events (prefab IDs 200-299). Each
			// building-clearing mission at this point is attached to one of them at random.
			List <int> OutDoorTarget = new List<int>();
			for (int i = 0; i < localEvent.Count; i++) {
				if (localEvent [i].eventPrefabID >= 200 && localEvent [i].eventPrefabID < 300) {
					OutDoorTarget.Add (i);
				}
			}
			for (int i = 0; i < ReGameController.Instance.worldData.Missions.Count; i++) {
				if (ReGameController.Instance.worldData.Missions [i].missionType == MissionType.clearBuilding && ReGameController.Instance.worldData.Missions [i].targetPoint == ReGameController.Instance.worldData.playerPoint) {

					localEvent[OutDoorTarget [UnityEngine.Random.Range (0, OutDoorTarget.Count)]].missionTarget.Add (ReGameController.Instance.worldData.Missions [i]);
				}
			}
		}


		// The enemy count is the base range times enemyRate and humanRate, plus eventAdd,
		// truncated to an int. Example: a range of [2, 4] rolls 3; rates of 1.5 and 1 give 4.5; an
		// eventAdd of 1 makes 5.5, which becomes 5.
		int enemyNum = (int)(UnityEngine.Random.Range (ReGameController.Instance.localSizeData [ReGameController.Instance.worldData.playerPoint.mapSizeID].enemyNumRange [0], ReGameController.Instance.localSizeData [ReGameController.Instance.worldData.playerPoint.mapSizeID].enemyNumRange [1] + 1) * ReGameController.Instance.worldData.playerPoint.localPointSpeAdd.localSpeAddData [(int)LocalSpeAddDataType.enemyRate] * ReGameController.Instance.worldData.playerPoint.localPointSpeAdd.localSpeAddData [(int)LocalSpeAddDataType.humanRate] + eventAdd);
		int bossEnemyNum = 0;
		GovArmyData govArmyData = ReGameController.Instance.GetLocalPointGovArmy (ReGameController.Instance.worldData.playerPoint);
		if (govArmyData != null) {
			// A government army type can raise or lower the count by its changeEnemyNum.
			bossEnemyNum = ReGameController.Instance.govArmyDataBase [govArmyData.GovArmyTypeId].changeEnemyNum;
		}
		enemyNum += bossEnemyNum;

		// Enemies avoid only reserved panels, so an enemy can share a panel with a normal random
		// event.
		noEventList.Clear ();
		List <int> prenoEventList2 = new List<int>();
		for (int i = 0; i < totalMapPanelCount; i++) {
			if (!noRandomEventPanelID.Contains (i)) {
				noEventList.Add (i);
				prenoEventList2.Add (i);
			}
		}
		// Ends at 0 to 2: one for any fight mission and one for any boss mission at this point.
		// enemyNum is later raised to at least this value, so each kind has an enemy to attach to.
		int missionBossID = 0;
		for (int i = 0; i < ReGameController.Instance.worldData.Missions.Count; i++) {
			if (ReGameController.Instance.worldData.Missions [i].missionType == MissionType.fight && ReGameController.Instance.worldData.Missions [i].targetPoint == ReGameController.Instance.worldData.playerPoint) {
				missionBossID++;
				break;
			}
		}
		for (int i = 0; i < ReGameController.Instance.worldData.Missions.Count; i++) {
			if (ReGameController.Instance.worldData.Missions [i].missionType == MissionType.fightBoss && ReGameController.Instance.worldData.Missions [i].targetPoint == ReGameController.Instance.worldData.playerPoint) {
				missionBossID++;
				break;
			}
		}

		// Points 0 and 1 get no random enemies outside the check version; mission enemies still
		// come from the floor applied next.
		if (ReGameController.Instance.worldData.playerPointID == 0 || ReGameController.Instance.worldData.playerPointID == 1) {
			if (ReGameDataController.Instance.Version != Version.CheckVersion) {
				enemyNum = 0;
			}
		}

		enemyNum = Mathf.Max (missionBossID, enemyNum);

		// Special local events 6 and 7 add one enemy, which later receives the forced boss level
		// and name.
		if (ReGameController.Instance.worldData.playerPoint.speLocalEventID == 6 || ReGameController.Instance.worldData.playerPoint.speLocalEventID == 7) {
			enemyNum++;
		}

		int speID = ReGameController.Instance.worldData.playerPoint.speLocalEventID;
        // Special local events that create their own enemies add a rolled count. Further down they
        // also force every enemy of this point to their army type.
        if (speID >= 0 && ReGameController.Instance.reLocalSpeEventDataBase[speID].createSpeEnemy) {
            enemyNum += UnityEngine.Random.Range(ReGameController.Instance.reLocalSpeEventDataBase[speID].enemyNumRange[0], ReGameController.Instance.reLocalSpeEventDataBase[speID].enemyNumRange[1]+1);
        }

		// Each enemy takes a distinct free panel while any remain. After that, panels from
		// prenoEventList2 are reused, so several enemies can stand on one panel.
		for (int i = 0; i < enemyNum; i++) {
			int randindex = 0;
			List <int> list;
			if (noEventList.Count > 0) {
				list = noEventList;
				randindex = UnityEngine.Random.Range (0, noEventList.Count);
			} else {
				list = prenoEventList2;
				randindex = UnityEngine.Random.Range (0, prenoEventList2.Count);
			}

			LocalEvent instance = new LocalEvent ();
			instance.mapPanelID = list [randindex];
			instance.eventPrefabID = enemyList [UnityEngine.Random.Range (0, enemyList.Count)];
            if (speID >= 0 && ReGameController.Instance.reLocalSpeEventDataBase[speID].createSpeEnemy) {
                instance.forceArmyType = ReGameController.Instance.reLocalSpeEventDataBase[speID].speEnemyArmyID;
            }else if(speID == -3) {
                instance.forceArmyType = UnityEngine.Random.Range(0, 8);
            }
			enemyEvent.Add (instance);
			if (noEventList.Count > 0) {
				// The panel is removed by value, and only when it came from noEventList.
				noEventList.Remove (noEventList [randindex]);
			}
		}

		for (int i = 0; i < ReGameController.Instance.worldData.Missions.Count; i++) {
			if (ReGameController.Instance.worldData.Missions [i].missionType == MissionType.fight && ReGameController.Instance.worldData.Missions [i].targetPoint == ReGameController.Instance.worldData.playerPoint) {


				// Each fight mission goes to a random enemy, which may already hold a mission.
				enemyEvent [UnityEngine.Random.Range (0, enemyEvent.Count)].missionTarget.Add (ReGameController.Instance.worldData.Missions [i]);

			}
		}
		// Each boss mission goes to the first enemy without a mission. Running this after the
		// fight loop keeps the two kinds on different enemies when there are enough enemies.
		for (int i = 0; i < ReGameController.Instance.worldData.Missions.Count; i++) {
			if (ReGameController.Instance.worldData.Missions [i].missionType == MissionType.fightBoss && ReGameController.Instance.worldData.Missions [i].targetPoint == ReGameController.Instance.worldData.playerPoint) {
				for (int j = 0; j < enemyEvent.Count; j++) {
					if (enemyEvent [j].missionTarget.Count == 0) {
						enemyEvent [j].missionTarget.Add (ReGameController.Instance.worldData.Missions [i]);
						break;
					}
				}
			}
		}

		// The chosen enemy gets a fixed boss level and a localized name, which
		// CreateNextEnemyAndNpc applies when the enemy spawns.
		if (ReGameController.Instance.worldData.playerPoint.speLocalEventID == 6) {
			int index = UnityEngine.Random.Range (0, enemyEvent.Count);
			enemyEvent [index].forceBossLv = 3;
			enemyEvent [index].forceName = LTLocalization.GetText("终结者小队");
		} else if (ReGameController.Instance.worldData.playerPoint.speLocalEventID == 7) {
			int index = UnityEngine.Random.Range (0, enemyEvent.Count);
			enemyEvent [index].forceBossLv = 2;
			enemyEvent [index].forceName = LTLocalization.GetText("猎杀小队");
		}

		for (int i = 0; i < ReGameController.Instance.worldData.Missions.Count; i++) {
			if (ReGameController.Instance.worldData.Missions [i].missionType == MissionType.finditem && ReGameController.Instance.worldData.Missions [i].targetPoint == ReGameController.Instance.worldData.playerPoint) {

				LocalEvent instance = new LocalEvent ();

				// Random.Range(1, totalMapPanelCount) never gives panel 0. Both CreatePickup calls
				// below run while nowMapPanelCount is still 0, so a package is not placed on both
				// starting backgrounds.
				instance.mapPanelID = Random.Range (1, totalMapPanelCount);
				instance.missionTarget.Add (ReGameController.Instance.worldData.Missions [i]);
				spePickupEvent.Add (instance);
			}
		}

        // Decorates all three layers of both backgrounds. The events and enemies of panel 0 are
        // then spawned on backGroundNext[0].
        for (int i = 0; i < 3; i++) {
            CreateDecoration (i, backGroundNow [i]);
            CreateDecoration (i, backGroundNext [i]);
        }

        CreateNextEvent();
        CreateNextEnemyAndNpc();

        // At the first point, two tyre marks are placed on the current background in position
        // slots 1 and 2 and flagged as important. The littleHand prefab is added to the second one
        // at 0.75 scale.
        if (ReGameController.Instance.worldData.playerPointID == 0) {
			GameObject tyre = CreateOneTyreMark (0, 1, backGroundNow[0]);
			tyre.GetComponent<TyreMarkController> ().IsImportantTyre = true;
			tyre = CreateOneTyreMark (0, 2, backGroundNow[0]);
			tyre.GetComponent<TyreMarkController> ().IsImportantTyre = true;
			NGUITools.AddChild (tyre, RePrefabController.Instance.littleHand).transform.localScale = 0.75f * Vector3.one;
		}

		// The current background gets pickups too, so items are present before the first recycle.
		CreatePickup (backGroundNow[0]);
		CreatePickup (backGroundNext[0]);

		goButton.transform.Find("Icon").GetComponent<UISprite>().spriteName = "移动";
		goButton.transform.Find("Icon").GetComponent<UISprite>().MakePixelPerfect();
		goButton.transform.Find("Icon").localScale = Vector3.one * 1.1f;
        // Each of the first three equipped tactics gets a leftTime of 1, or 0 under special local
        // event 16.
        for (int i = 0; i < 3; i++) {
            if (i < RePlayer.Instance.PlayerData.tacticsEquiped.Count && RePlayer.Instance.PlayerData.tacticsEquiped[i] != null) {
                RePlayer.Instance.PlayerData.tacticsEquiped[i].leftTime = ReGameController.Instance.worldData.playerPoint.speLocalEventID == 16 ? 0 : 1;
            }
        }
	}

	/// <summary>
	/// Each frame: handles keyboard input, recomputes the scroll speed, and moves whichever applies
	/// of the room, the ending walk, the start walk or the outdoor layers. It then advances the
	/// clock, applies the tint and runs the timed local effects.
	/// </summary>
	void Update () {

		if (noPlayerGoTime > 0) {
			noPlayerGoTime -= RealTime.deltaTime;
		}

		// The keyboard works only when none of these is active: the start animation, the no-go
		// icon, the cooldown, the confirmation menu (open when its x scale is non-zero), the stuff
		// panel, the special panel, the newspaper, a plot or a fight. D walks while held; Space
		// acts like clicking the go button.
		if (!AreaGameStartController.Instance.enabled && !noGoIcon.activeInHierarchy && noPlayerGoTime <= 0
            && ReGameController.Instance.sureMenu.transform.localScale.x == 0 && LocalEventController.Instance.stuffUI.GetComponent<UIPanel>().alpha == 0 && !RePlayer.Instance.speShowPanel.activeInHierarchy && !NewspaperController.Instance.newspaperUI.activeInHierarchy && !PlotController.Instance.plotUI.activeInHierarchy && FightController.Instance.fightState == FightState.notFighting) {
			if (Input.GetKeyDown (KeyCode.D)) {
				PlayerGo();
			}
			if (Input.GetKeyUp (KeyCode.D)) {
				PlayerStop ();
			}
			if (Input.GetKeyDown (KeyCode.Space)) {
				goButton.SendMessage ("OnClick");
			}
		}

		if (worldIsEnding) {
			PlayerArmy.Instance.armyState = ArmyNormalState.run;
		}
		// Indoors only travel speed counts; outdoors, weather and the local move-speed modifier
		// also apply. Example: scrollSpeed 2, travel speed 1, weather 0.5 and local rate 0.8 give
		// 0.8, which doubles to 1.6 when running.
		finalScrollSpeed = scrollSpeed * RePlayer.Instance.PlayerData.localTravelSpeed * (LocalEventController.Instance.isIndoor ? 1 : GetComponent<EnvironmentController> ().nowWeather.weatherPlayerSpeed * ReGameController.Instance.worldData.playerPoint.localPointSpeAdd.localSpeAddData [(int)LocalSpeAddDataType.localMoveSpeedRate]);

		// Walking outdoors turns into running after one continuous second, except during the start
		// animation. Indoors the timer stays at 0.
		if (PlayerArmy.Instance.armyState == ArmyNormalState.walk) {
			if (LocalEventController.Instance.isIndoor) {
				keepWalkTime = 0;
			} else {
				
				keepWalkTime += Time.deltaTime;
				if (keepWalkTime >= 1 && !AreaGameStartController.Instance.enabled) {
					running = true;
					PlayerArmy.Instance.armyState = ArmyNormalState.run;
				}
			}
		}
		if (PlayerArmy.Instance.armyState == ArmyNormalState.run) {
			finalScrollSpeed *= 2;
			// Running never goes below a tenth of the base speed, even when the modifiers are
			// zero.
			finalScrollSpeed = Mathf.Max (0.1f * scrollSpeed, finalScrollSpeed);
		}

		backGroundScrolling = false;

		// Both circles show the same fraction; with totalDistance 120 and 30 covered they are a
		// quarter full.
		distanceCircle.fillAmount = coveredDistance / totalDistance;
		fightDistanceCircle.fillAmount = coveredDistance / totalDistance;
		if (PlayerArmy.Instance.armyState == ArmyNormalState.walk || PlayerArmy.Instance.armyState == ArmyNormalState.run) {

			if (LocalEventController.Instance.isIndoor) {
				backGroundScrolling = true;
				RoomController.Instance.transform.localPosition += Vector3.left * Time.deltaTime * finalScrollSpeed;
			} else if (worldIsEnding) {
				PlayerArmy.Instance.transform.localPosition += Vector3.right * Time.deltaTime * finalScrollSpeed;
				blackUI.GetComponent<UISprite>().color += new Color(0, 0, 0, 0.2f * Time.deltaTime);
				if (blackUI.GetComponent<UISprite>().color.a >= 1 ) {
					if (!RePrefabController.Instance.SpeGameTitle.activeInHierarchy || RePrefabController.Instance.SpeGameTitle.GetComponent<UISprite>().alpha <= 0) {
						WorldEnd ("true");
					}
				}
			} else if (AreaGameStartController.Instance.enabled) {
				PlayerArmy.Instance.transform.localPosition += Time.deltaTime * new Vector3 (Mathf.Max (0.5f, finalScrollSpeed), 0, 0);
			} else {
				backGroundScrolling = true;
				if (backGroundNow != null) {
					// Parallax: the near layer moves at full speed, the middle at 0.1 and the far
					// at 0.05 of it.
					backGroundNow [0].transform.localPosition += Vector3.left * Time.deltaTime * finalScrollSpeed;
					backGroundNow [1].transform.localPosition += 0.1f * Vector3.left * Time.deltaTime * finalScrollSpeed;
					backGroundNow [2].transform.localPosition += 0.05f * Vector3.left * Time.deltaTime * finalScrollSpeed;
				}
				if (backGroundNext != null) {
					backGroundNext [0].transform.localPosition += Vector3.left * Time.deltaTime * finalScrollSpeed;
					backGroundNext [1].transform.localPosition += 0.1f * Vector3.left * Time.deltaTime * finalScrollSpeed;
					backGroundNext [2].transform.localPosition += 0.05f * Vector3.left * Time.deltaTime * finalScrollSpeed;
				}
				foreach (Transform child in mostNearDecoration.transform) {
					// A child is destroyed once its right edge has passed the near background's
					// left edge: its x is below minus half the background width, minus half its
					// own width (0 for objects without a sprite).
					if (child.localPosition.x < -0.5f * backGroundNow [0].GetComponent<SpriteRenderer> ().sprite.bounds.size.x - (child.GetComponent<SpriteRenderer> () != null ? child.GetComponent<SpriteRenderer> ().sprite.bounds.size.x * 0.5f : 0)) {
						Destroy (child.gameObject);
                    }else
                        child.localPosition += 1.5f * Vector3.left * Time.deltaTime * finalScrollSpeed;

				}
				// Weather uses a leapfrogging pair moved at 0.186 of the scroll speed. When the
				// second crosses x = 0 during this frame, the first jumps right by twice
				// weatherPrefabNextX and the two swap roles.
				if (EnvironmentController.Instance.nowWeather.weatherPrefab != null && EnvironmentController.Instance.nowWeather.weatherPrefabNext != null) {
					float beforeX = EnvironmentController.Instance.nowWeather.weatherPrefabNext.transform.position.x;
					EnvironmentController.Instance.nowWeather.weatherPrefab.transform.position += Vector3.left * Time.deltaTime * finalScrollSpeed * 0.186f;
					EnvironmentController.Instance.nowWeather.weatherPrefabNext.transform.position += Vector3.left * Time.deltaTime * finalScrollSpeed * 0.186f;
					if (beforeX >= 0) {
						if (EnvironmentController.Instance.nowWeather.weatherPrefabNext.transform.position.x <= 0) {
							EnvironmentController.Instance.nowWeather.weatherPrefab.transform.position += Vector3.right * 2 * EnvironmentController.Instance.nowWeather.weatherPrefabNextX;
							GameObject tmp = EnvironmentController.Instance.nowWeather.weatherPrefab;
							EnvironmentController.Instance.nowWeather.weatherPrefab = EnvironmentController.Instance.nowWeather.weatherPrefabNext;
							EnvironmentController.Instance.nowWeather.weatherPrefabNext = tmp;
						}
					}
				}

				// Area particles leapfrog the same way with a fixed jump of 7 units. This happens
				// when the area has at least two particles and the first one is active.
				if (ReGameController.Instance.areaTypeData [ReGameController.Instance.worldData.playerPoint.areaType].areaSpeParticle.Count > 1 && ReGameController.Instance.areaTypeData [ReGameController.Instance.worldData.playerPoint.areaType].areaSpeParticle [0].activeInHierarchy) {
					List<GameObject> spePart = ReGameController.Instance.areaTypeData [ReGameController.Instance.worldData.playerPoint.areaType].areaSpeParticle;
					float beforeX = spePart [1].transform.position.x;
					spePart [0].transform.position += Vector3.left * Time.deltaTime * finalScrollSpeed * 0.186f;
					spePart [1].transform.position += Vector3.left * Time.deltaTime * finalScrollSpeed * 0.186f;
					if (beforeX >= 0) {
						if (spePart [1].transform.position.x <= 0) {
							spePart [0].transform.position += Vector3.right * 2 * 3.5f;
							GameObject tmp = spePart [0];
							spePart [0] = spePart [1];
							spePart [1] = tmp;
						}
					}
				}



				
				// Distance counts only while the outdoor layers scroll, and it stops at
				// totalDistance.
				float distance = Time.deltaTime * finalScrollSpeed;
				coveredDistance = Mathf.Min (totalDistance, coveredDistance + distance);
			}
		}

		// The hour grows per scaled second by 0.075 + 0.025 * difficulty outside fights and by a
		// fifth of that in fights. Difficulty 2 gives 0.125 versus 0.025.
		ReGameController.Instance.ChangeHour (Time.deltaTime * ((FightController.Instance.fightState == FightState.notFighting) ? 0.075f + ReGameController.Instance.worldData.gameDifficulty * 0.025f : 0.015f + ReGameController.Instance.worldData.gameDifficulty * 0.005f));
		ManageLocalmapDaynightColor (ReGameController.Instance.GetDaynightColor ());
		// Outdoors, special local events 4, 5, 12 and 13 apply their effect every mistBuffTimeFull
		// (15) seconds. The remainder carries over, and the shared timer is reset only in
		// OnEnable.
		if (!LocalEventController.Instance.isIndoor) {
			if (ReGameController.Instance.worldData.playerPoint.speLocalEventID == 4) {
				mistBuffTime += Time.deltaTime;
				if (mistBuffTime >= mistBuffTimeFull) {
					mistBuffTime -= mistBuffTimeFull;
					PlayerArmy.Instance.FormationTakeDamage (1);
				}
			} else if (ReGameController.Instance.worldData.playerPoint.speLocalEventID == 5) {
				mistBuffTime += Time.deltaTime;
				if (mistBuffTime >= mistBuffTimeFull) {
					mistBuffTime -= mistBuffTimeFull;
					PlayerArmy.Instance.FormationTakeDamage (-1);
				}
			} else if (ReGameController.Instance.worldData.playerPoint.speLocalEventID == 12) {
				mistBuffTime += Time.deltaTime;
				if (mistBuffTime >= mistBuffTimeFull) {
					mistBuffTime -= mistBuffTimeFull;
					PlayerArmy.Instance.ChangeFormationMor (2);
				}
			} else if (ReGameController.Instance.worldData.playerPoint.speLocalEventID ==13) {
				mistBuffTime += Time.deltaTime;
				if (mistBuffTime >= mistBuffTimeFull) {
					mistBuffTime -= mistBuffTimeFull;
					PlayerArmy.Instance.ChangeFormationMor (-2);
				}
			}
		}
	}

	/// <summary>
	/// Tints the shell material, then either the whole room (with an optional fixed indoor
	/// brightness) or the foreground decorations, and finally the player's hero skeletons.
	/// </summary>
	void ManageLocalmapDaynightColor (Color targetColor) {
        RePrefabController.Instance.ShellMaterial.color = targetColor;
		if (LocalEventController.Instance.isIndoor) {
			if (RoomController.Instance.indoorSceneData [RoomController.Instance.indoorSceneSetting.indoorSceneID].forceColor != 0) {
				// A non-zero forceColor replaces the day/night color with white scaled by it, so
				// such rooms ignore the clock.
				targetColor = Color.white * RoomController.Instance.indoorSceneData [RoomController.Instance.indoorSceneSetting.indoorSceneID].forceColor;
			}
			ManageChildObjColor (RoomController.Instance.transform, targetColor);
		} else {
			foreach (Transform child in mostNearDecoration.transform) {
				if (child.GetComponent<SpriteRenderer> () != null) {
					// Outside fights, foreground decorations fade in at 0.2 per second up to 0.7
					// alpha; during fights they fade out at 0.15 per second. A new piece created
					// at 0.85 therefore drops to 0.7 on the next frame outside a fight. Their RGB
					// is 0.1 darker than the target.
					float nowDecorationAlpha = FightController.Instance.fightState == FightState.notFighting ? Mathf.Min(0.7f,child.GetComponent<SpriteRenderer>().color.a + 0.2f * RealTime.deltaTime) : child.GetComponent<SpriteRenderer>().color.a - 0.15f * RealTime.deltaTime;
					child.GetComponent<SpriteRenderer> ().color = new Color (targetColor.r - 0.1f, targetColor.g - 0.1f, targetColor.b - 0.1f, nowDecorationAlpha);
				}
			}
		}

		for (int i = 0; i < PlayerArmy.Instance.heroSkeleton.Count; i++) {
			SetSkeletonColor (PlayerArmy.Instance.heroSkeleton [i].skeleton, targetColor);
		}


	}




	/// <summary>
	/// Recolors a whole subtree, starting at depth 0 with tinting on.
	/// </summary>
	public void ManageChildObjColor (Transform parent, Color targetColor) {
		ManageChildObjColor (parent, targetColor, 0, true);
	}

	/// <summary>
	/// Visits active children only, so an inactive child's subtree is skipped. It copies the
	/// parent's layer onto each child and tints SpriteRenderers (keeping their alpha), NpcArmy hero
	/// skeletons and Spine skeletons. A NoChangeColor tag turns tinting off for that child and
	/// everything below it, though layers are still copied. Recursion stops 11 levels below the
	/// root.
	/// </summary>
	public void ManageChildObjColor (Transform parent, Color targetColor, int depth, bool changeColor) {
		foreach (Transform child in parent) {
			
				if (child.gameObject.activeInHierarchy) {
					child.gameObject.layer = parent.gameObject.layer;
					if (child.tag != "NoChangeColor" && changeColor) {
					if (child.GetComponent<SpriteRenderer>() != null) {
						child.GetComponent<SpriteRenderer> ().color = new Color (targetColor.r, targetColor.g, targetColor.b, child.GetComponent<SpriteRenderer> ().color.a);
					}
					if (child.GetComponent<NpcArmy> () != null && child.gameObject.activeInHierarchy) {
						for (int i = 0; i < child.GetComponent<NpcArmy> ().heroSkeleton.Count; i++) {
							SetSkeletonColor (child.GetComponent<NpcArmy> ().heroSkeleton [i].skeleton, targetColor);
						}
					}
					if (child.GetComponent<Spine.Unity.SkeletonAnimation> () != null && child.gameObject.activeInHierarchy) {
						SetSkeletonColor (child.GetComponent<Spine.Unity.SkeletonAnimation> ().skeleton, targetColor);
					}
					}
					if (depth <= 9) {
						ManageChildObjColor (child, targetColor, depth + 1, child.tag != "NoChangeColor" && changeColor);
					}
				}

		

		}
	}


	/// <summary>
	/// Finishes the exploration. finish is "true" for success, "false" for failure, and any other
	/// value (RetreatButtonSured passes "retreat") for retreat; it selects the result screen type
	/// and the analytics event. Shared state is reset first, then the fight is ended and any indoor
	/// scene is left before the backgrounds are rebuilt. The planning lists are cleared last, so
	/// the next OnEnable starts empty.
	/// </summary>
	public void WorldEnd (string finish) {
		worldToEnd = false;
		worldIsEnding = false;
		coveredDistance = 0;
		backGroundScrolling = false;
		LocalEventController.Instance.RemoveCultCurse();
		cityBuildingCreated.Clear();
		cityBuildingCount = 0;

		//戦闘を中止
		if (FightController.Instance.fightState != FightState.notFighting) {
			// A paused fight is first unpaused through its button handler, then ended.
			if (FightController.Instance.paused) {
				FightController.Instance.PauseButtonClicked ();
			}
			FightController.Instance.EndFight ();
			FightController.Instance.EnemyArmy = null;
		}
		AirBombController.Instance.startBomb = false;

		LocalEventController.Instance.QuickDeactiveEventButton ();

		if (LocalEventController.Instance.isIndoor) {
			LocalEventController.Instance.FinishLeaveIndoorScene ();
		}

		ResetBackgroundAndPickup();
		ReGameController.Instance.SetBackgroundSprite ();


		ReGameController.Instance.LocalSearchFinished ();
		AreaGameStartController.Instance.PlayStartBlackAnim (3);
		PlayerArmy.Instance.transform.localPosition = playerArmyStartPos;
		TempListController.Instance.ClearTempList ();
		if (finish == "true") {
			//国土支配
			if (ReGameController.Instance.worldData.playerPoint.buildingType != -1 && ReGameController.Instance.worldData.playerPoint.conquerLv != 1) {
				ReGameController.Instance.worldData.playerPoint.conquerLv = 1;
				RePlayer.Instance.PlayerData.moneyPerDay += ReGameDataController.Instance.buildTypeData [ReGameController.Instance.worldData.playerPoint.buildingType].produceMoney;
				RePlayer.Instance.PlayerData.supplyPerDay += ReGameDataController.Instance.buildTypeData [ReGameController.Instance.worldData.playerPoint.buildingType].produceFood;
				RePlayer.Instance.PlayerData.oilPerDay += ReGameDataController.Instance.buildTypeData [ReGameController.Instance.worldData.playerPoint.buildingType].produceOil;
				RePlayer.Instance.PlayerData.buildingResistStrengthPerDay += ReGameDataController.Instance.buildTypeData [ReGameController.Instance.worldData.playerPoint.buildingType].changeResistStrengthPerDay;
				RePlayer.Instance.PlayerData.techCost += ReGameDataController.Instance.buildTypeData [ReGameController.Instance.worldData.playerPoint.buildingType].changeTechCost;
				RePlayer.Instance.PlayerData.woundRecoverRate += ReGameDataController.Instance.buildTypeData [ReGameController.Instance.worldData.playerPoint.buildingType].changeWoundRecoverRate;
				RePlayer.Instance.PlayerData.forgeSuccessRate += ReGameDataController.Instance.buildTypeData [ReGameController.Instance.worldData.playerPoint.buildingType].changeForgeSuccessRate;
				RePlayer.Instance.PlayerData.maxItemNum += ReGameDataController.Instance.buildTypeData [ReGameController.Instance.worldData.playerPoint.buildingType].changeMaxItemNum;
				RePlayer.Instance.PlayerData.cookCostRate += ReGameDataController.Instance.buildTypeData [ReGameController.Instance.worldData.playerPoint.buildingType].changeCookCostRate;
				RePlayer.Instance.PlayerData.carData.oilCost += ReGameDataController.Instance.buildTypeData [ReGameController.Instance.worldData.playerPoint.buildingType].changeCarOilCostRate;
				RePlayer.Instance.PlayerData.shopPriceRate += ReGameDataController.Instance.buildTypeData [ReGameController.Instance.worldData.playerPoint.buildingType].changeShopPriceRate;
				RePlayer.Instance.PlayerData.enhanceSuccessRateAdd += ReGameDataController.Instance.buildTypeData [ReGameController.Instance.worldData.playerPoint.buildingType].changeEquipEnhanceSuccessRate;
				RePlayer.Instance.PlayerData.spePracticeTimeRate += ReGameDataController.Instance.buildTypeData [ReGameController.Instance.worldData.playerPoint.buildingType].changeSpePracticeTimeRate;
				ReGameController.Instance.ChangeMinDangerLv (ReGameDataController.Instance.buildTypeData [ReGameController.Instance.worldData.playerPoint.buildingType].changeMinDangerNum);
			}


			RePlayer.Instance.ShowFinishSearchLocal (true);
			ReGameController.Instance.worldData.playerPoint.passed = true;
			ReGameController.Instance.worldData.playerPoint.passedTime++;
			ReGameController.Instance.UpdateMainMap ();
			RePlayer.Instance.PlayerData.scenePassed++;
            // Lifetime counter of passed scenes kept in player prefs.
            ReGameDataController.playerPrefData.playerPrefData.SetKey("AchData1", ReGameDataController.playerPrefData.playerPrefData.GetInt("AchData1")+1);
            // One step for every ten scenes passed; for example 25 scenes give 2.
            int changeGirl = RePlayer.Instance.PlayerData.scenePassed / 10;
			if (changeGirl >= 1 && RePlayer.Instance.PlayerData.GetTacticLv ("游击战") < changeGirl) {
				for (int i = 0; i < changeGirl - RePlayer.Instance.PlayerData.GetTacticLv ("游击战"); i++) {
					RePlayer.Instance.PlayerData.AddTacticLv ("游击战");
				}
			}
			if (ReGameDataController.Instance.Version != Version.CheckVersion) {


				// At most one plot in this chain happens per success, and the first matching
				// condition wins.
				if (!ReGameController.Instance.worldData.plotHappened.Contains (32) && MissionController.Instance.branchMissions [14].finished) {
			
					PlotController.Instance.PlotHappen (32);

				} else if (!ReGameController.Instance.worldData.plotHappened.Contains (22) && ReGameController.Instance.HaveMission (MissionController.Instance.mainMissions [2].name)) {

					PlotController.Instance.PlotHappen (22);

				} else if (!ReGameController.Instance.worldData.plotHappened.Contains (26) && ReGameController.Instance.HaveMission (MissionController.Instance.mainMissions [3].name)) {

					PlotController.Instance.PlotHappen (26);

				} else if (!ReGameController.Instance.worldData.plotHappened.Contains (44)) {
				
					if (ReGameController.Instance.HaveMission (MissionController.Instance.mainMissions [4].name) || ReGameController.Instance.HaveMission (MissionController.Instance.mainMissions [5].name)) {
						PlotController.Instance.PlotHappen (44);
					}

				}
			}

            // The event history rolls over: this point's list becomes the one re-rolled against at
            // the next point, and a new list is started.
            ReGameController.Instance.worldData.lastPassedTreasureLv = ReGameController.Instance.worldData.playerPoint.treasureLv;
            ReGameController.Instance.worldData.LastPointEventHappenedId.Clear();
			ReGameController.Instance.worldData.LastPointEventHappenedId = ReGameController.Instance.worldData.NowPointEventHappenId;
			ReGameController.Instance.worldData.NowPointEventHappenId = new List<int> ();
			GameAnalytics.NewDesignEvent("ExploreSuccess", 1);
		} else {
			// -2 for failure and 0 for retreat. Only the current history is cleared, so the
			// previous point's history is kept.
			int type = finish == "false" ? -2 : 0;
			RePlayer.Instance.ShowFinishSearchLocal (false, type);
            ReGameController.Instance.worldData.NowPointEventHappenId.Clear();
            GameAnalytics.NewDesignEvent(finish == "false" ? "ExploreFail" : "ExploreRetreat", 1);
		}

		RePlayer.Instance.AllHeroDetailDirty = true;


		// Missions are updated before the lists are cleared, while the planning lists still hold
		// this point's entries.
		ReGameController.Instance.ManagePlayerMission ();
		ReGameController.Instance.ShowBlack (false);
		noRandomEventPanelID.Clear ();
		localEvent.Clear ();
		enemyEvent.Clear ();
		spePickupEvent.Clear ();
		LocalEventController.Instance.eventMenu.SetActive (false);
		LocalEventController.Instance.EventEnd ();
	}

	/// <summary>
	/// Returns every layer to its start x and y, with z = 2 times the layer index. It disables
	/// colliders on the current layers, enables them on the next layers and removes all spawned
	/// children. The middle and far layers then get a random x offset, and each Next layer keeps
	/// the same gap to its Now layer as the near start positions.
	/// </summary>
	public void ResetBackgroundAndPickup () {
		for (int i = 0; i < 3; i++) {
			backGroundNow [i].transform.localPosition = new Vector3 (backGroundStartPos[0].x, backGroundStartPos[0].y, i * 2);
			backGroundNow [i].GetComponent<BoxCollider> ().enabled = false;
			backGroundNext [i].transform.localPosition = new Vector3 (backGroundStartPos[1].x, backGroundStartPos[1].y, i * 2);
			backGroundNext [i].GetComponent<BoxCollider> ().enabled = true;

			RePrefabController.Instance.ClearAllChild(backGroundNow [i]);
			RePrefabController.Instance.ClearAllChild(backGroundNext [i]);
		}
		for (int i = 1; i < 3; i++) {
			// Example: start x values of 0 and 20 with a random offset of 3 put the Now layer at 3
			// and the Next layer at 23.
			backGroundNow [i].transform.localPosition = new Vector3 (Random.Range(-backGroundStartPos[0].x, backGroundStartPos[0].x), backGroundNow [i].transform.localPosition.y, backGroundNow [i].transform.localPosition.z);
			backGroundNext [i].transform.localPosition = new Vector3 (backGroundStartPos[1].x - backGroundStartPos[0].x + backGroundNow [i].transform.localPosition.x, backGroundNext [i].transform.localPosition.y, backGroundNext [i].transform.localPosition.z);
		}
		RePrefabController.Instance.ClearAllChild(mostNearDecoration);
	}

	/// <summary>
	/// Recycles one layer chosen by its tag: near, middle, or far for any other tag. The old
	/// current layer becomes the next one, is emptied, placed to the right of the new current layer
	/// and redecorated.
	/// </summary>
	void CreateNextBackground (string backgroundTag) {
		int index = 0;
		if (backgroundTag == "BackGroundNear") {
			index = 0;
		} else if (backgroundTag == "BackGroundMiddle") {
			index = 1;
		} else {
			index = 2;
		}
		GameObject tmp = backGroundNow [index];
		backGroundNow [index] = backGroundNext [index];
		backGroundNext [index] = tmp;
		RePrefabController.Instance.ClearAllChild(backGroundNext [index]);
		// It sits one sprite width minus 0.01 further right, so the seams overlap slightly; a
		// layer at x 0 with width 20 puts the next one at 19.99.
		backGroundNext [index].transform.localPosition = backGroundNow [index].transform.localPosition + new Vector3(backGroundNext [index].GetComponent<SpriteRenderer> ().sprite.bounds.size.x - 0.01f, 0, 0);
		backGroundNext [index].GetComponent<BoxCollider> ().enabled = true;
		backGroundNext [index].tag = backgroundTag;
		CreateDecoration (index, backGroundNext [index]);
		// Only the near layer advances the panel count, and only until the end has been set.
		if (index == 0 && !worldToEnd) {
			//バックラウンド切り替えごとに現在のマップパネル＋
			nowMapPanelCount++;


			CreatePickup (backGroundNext [0]);
			//最大まで行ったら
			if (nowMapPanelCount >= totalMapPanelCount) {

				bool missionCullminate = false;
				for (int i = 0; i < ReGameController.Instance.worldData.Missions.Count; i++) {
					if (ReGameController.Instance.worldData.Missions [i].missionSourceType == MissionSourceType.main || ReGameController.Instance.worldData.Missions [i].missionSourceType == MissionSourceType.branch) {
						if (ReGameController.Instance.worldData.Missions [i].targetPoint == ReGameController.Instance.worldData.playerPoint && ReGameController.Instance.worldData.Missions [i].missionPrefabName != null && ReGameController.Instance.worldData.Missions [i].missionPrefabName != string.Empty && ! ReGameController.Instance.worldData.Missions [i].missionPrefabCreated) {
							missionCullminate = true;
							ReGameController.Instance.worldData.Missions [i].missionPrefabCreated = true;
							GameObject instance = NGUITools.AddChild (backGroundNext [0], Resources.Load ("MainMissionPrefab/" + ReGameController.Instance.worldData.Missions [i].missionPrefabName) as GameObject);
						}
					}
				}
				if (!missionCullminate) {
					worldToEnd = true;
					CreateEndWorldSign ();
				}
			} else if (RePlayer.Instance.PlayerData.scenePassed <= GlobalData.DemoSceneLimit) {
				CreateNextEvent ();
				CreateNextEnemyAndNpc ();
			}
		}

	}

	/// <summary>
	/// Places one mark with TyreID 0 and one or two more with TyreID -1. Each uses a different one
	/// of the four position slots, because a used slot is removed from the list.
	/// </summary>
	void CreateTyreMark (GameObject parent) {
		List<int> tyreIDList;
	
		tyreIDList = new List<int>(){ 0, 1, 2, 3 };

		int pickTypeID = tyreIDList [Random.Range (0, tyreIDList.Count)];
		CreateOneTyreMark (0, pickTypeID, parent);
		tyreIDList.Remove (pickTypeID);


		int tyreNum = Random.Range (1, 3);
		for (int i = 0; i < tyreNum; i++) {
			pickTypeID = tyreIDList [Random.Range (0, tyreIDList.Count)];
			CreateOneTyreMark (-1, pickTypeID, parent);
			tyreIDList.Remove (pickTypeID);


		}
	}

	/// <summary>
	/// Loads the tyre mark prefab and places it at a random x within the fraction range
	/// GlobalData.TyrePosRange[posID] of the parent's width, on a fixed ground line.
	/// </summary>
	GameObject CreateOneTyreMark (int tyreID, int posID, GameObject parent) {
		GameObject tyreMark = NGUITools.AddChild (parent, (GameObject)Resources.Load ("轮胎印/TyreMark", typeof(GameObject)));

		float pos = Random.Range (GlobalData.TyrePosRange [posID, 0] * parent.GetComponent<SpriteRenderer> ().sprite.bounds.size.x, GlobalData.TyrePosRange [posID, 1] * parent.GetComponent<SpriteRenderer> ().sprite.bounds.size.x);
		tyreMark.transform.localPosition = new Vector3 (pos, -2.5f, -2.49f);
		tyreMark.GetComponent<TyreMarkController> ().TyreID = tyreID;
		return tyreMark;
	}

	/// <summary>
	/// Spawns everything planned for nowMapPanelCount onto backGroundNext[0]. That covers scripted
	/// start or end prefabs at points 0 and 1 outside the check version, tyre marks on every panel
	/// of point 0, each planned local event resolved through its ID range, and optional extra
	/// events from the point's special local event.
	/// </summary>
	void CreateNextEvent () {
        
            if (ReGameDataController.Instance.Version != Version.CheckVersion) {
                if (ReGameController.Instance.worldData.playerPointID == 0) {
                    for (int i = 0; i < speStartLocalEvents.Count; i++) {
                        if (speStartLocalEvents[i].mapPanelID == nowMapPanelCount) {
                            GameObject eventObj = NGUITools.AddChild(backGroundNext[0], speStartLocalEvents[i].eventPrefab);
                        }
                    }
                    CreateTyreMark(backGroundNext[0]);

                } else if (ReGameController.Instance.worldData.playerPointID == 1) {
                    for (int i = 0; i < speEndLocalEvents.Count; i++) {
                        if (speEndLocalEvents[i].mapPanelID == nowMapPanelCount) {
                            GameObject eventObj = NGUITools.AddChild(backGroundNext[0], speEndLocalEvents[i].eventPrefab);
                        }
                    }
                }
            }
            for (int i = 0; i < localEvent.Count; i++) {
                if (localEvent[i].mapPanelID == nowMapPanelCount) {
                    EventPrefabData targetPrefabData = null;
                    // 1000 has to be tested before the 800 range, since it also falls in that
                    // range.
                    if (localEvent[i].eventPrefabID == 1000) {
                        targetPrefabData = govSupplyArmyPrefabData;
                    } else if (localEvent[i].eventPrefabID >= 800)
                    {
                        targetPrefabData = randomBranchEventPrefabData[localEvent[i].eventPrefabID - 800];
                    }
                    else if (localEvent[i].eventPrefabID >= 600)
                    {
                        targetPrefabData = randomSpeEventPrefabData[localEvent[i].eventPrefabID - 600];
                        // A random special event is recorded as happened when its panel spawns,
                        // not when it is played. This removes it from the pools built by later
                        // OnEnable calls.
                        ReGameController.Instance.worldData.randomSpeEventHappened.Add(localEvent[i].eventPrefabID - 600);
                    }
                    else if (localEvent[i].eventPrefabID >= 400) {
                        targetPrefabData = spePrefabData[localEvent[i].eventPrefabID - 400];
                    } else if (localEvent[i].eventPrefabID >= 300) {
                        targetPrefabData = ReGameController.Instance.reMissionTypeData[localEvent[i].eventPrefabID - 300].missionEventPrefab;
                    } else if (localEvent[i].eventPrefabID >= 200) {
                        targetPrefabData = indoorPrefabData[localEvent[i].eventPrefabID - 200];
                    } else {
                        targetPrefabData = eventPrefabData[localEvent[i].eventPrefabID];
                    }
                    CreateNextEventObj(targetPrefabData, localEvent[i]);
                }
            }

            int speID = ReGameController.Instance.worldData.playerPoint.speLocalEventID;
            // Extra events: the point makes tryCreateEventNum tries, each succeeding with
            // tryCreateEventRate, and none on reserved panels. IDs of 200 and up index the indoor
            // table. These events have no source LocalEvent.
            if (speID >= 0 && ReGameController.Instance.reLocalSpeEventDataBase[speID].eventPrefabID.Count > 0 && !noRandomEventPanelID.Contains(nowMapPanelCount)) {
                for (int i = 0; i < ReGameController.Instance.reLocalSpeEventDataBase[speID].tryCreateEventNum; i++) {
                    if (UnityEngine.Random.value <= ReGameController.Instance.reLocalSpeEventDataBase[speID].tryCreateEventRate) {
                        int randEventID = ReGameController.Instance.reLocalSpeEventDataBase[speID].eventPrefabID[UnityEngine.Random.Range(0, ReGameController.Instance.reLocalSpeEventDataBase[speID].eventPrefabID.Count)];
                        EventPrefabData targetPrefabData;
                        if (randEventID >= 200) {
                            targetPrefabData = indoorPrefabData[randEventID - 200];
                        } else {
                            targetPrefabData = eventPrefabData[randEventID];
                        }
                        CreateNextEventObj(targetPrefabData, null);
                    }
                }
            }
    }

	/// <summary>
	/// Instantiates the prefab on the next near background and links the plan entry to its
	/// EventPointData or NpcArmy component when present.
	/// </summary>
	void CreateNextEventObj (EventPrefabData targetPrefabData, LocalEvent sourceEvent) {
		GameObject eventObj = NGUITools.AddChild (backGroundNext [0], targetPrefabData.eventPrefab);
        if (eventObj.GetComponent<EventPointData>() != null)
        {
            eventObj.GetComponent<EventPointData>().sourceEvent = sourceEvent;
        }
        if (eventObj.GetComponent<NpcArmy>() != null)
        {
            eventObj.GetComponent<NpcArmy>().sourceEvent = sourceEvent;
        }
        float x, z;
		if (!targetPrefabData.useXPos) {
			// A random x keeps the whole sprite inside the middle 80% of the background: a width
			// of 20 and a sprite width of 4 give a range of -6 to 6. Without a sprite, a
			// half-width of 1 is assumed.
			float halfXSize = eventObj.GetComponent<SpriteRenderer> () != null && eventObj.GetComponent<SpriteRenderer>().sprite != null ? 0.5f * eventObj.GetComponent<SpriteRenderer> ().sprite.bounds.size.x : 1;
			x = Random.Range (-0.4f * backGroundNext [0].GetComponent<SpriteRenderer> ().sprite.bounds.size.x + halfXSize, 0.4f * backGroundNext [0].GetComponent<SpriteRenderer> ().sprite.bounds.size.x - halfXSize);
		} else {
			x = targetPrefabData.xPos;
		}
		// Depth follows yPos unless forceZPos is non-zero. Little events sit 0.01 lower so they do
		// not share depth with normal events on the same line.
		z = targetPrefabData.forceZPos == 0 ? targetPrefabData.yPos + (targetPrefabData.littleEvent ? -0.01f : 0) : targetPrefabData.forceZPos;
		eventObj.transform.localPosition = new Vector3 (x, targetPrefabData.yPos, z);
	}

	/// <summary>
	/// Spawns the enemies planned for the current panel. Then, only on panels without one, it may
	/// add a random NPC group, and it may add revolution armies.
	/// </summary>
	void CreateNextEnemyAndNpc () {
		bool isEnemy = false;
		for (int i = 0; i < enemyEvent.Count; i++) {
			if (enemyEvent [i].mapPanelID == nowMapPanelCount) {
                
                isEnemy = true;
				GameObject enemyObj = NGUITools.AddChild (backGroundNext [0], enemyPrefabData [enemyEvent [i].eventPrefabID].eventPrefab);
                enemyObj.GetComponent<NpcArmy>().sourceEvent = enemyEvent[i];
                if (enemyEvent [i].forceName != string.Empty && enemyEvent [i].forceName != null) {
					enemyObj.GetComponent<NpcArmy> ().armyName = enemyEvent [i].forceName;
				}
				// -1 keeps the prefab's army type; a forceBossLv of 0 means no forced boss.
				if (enemyEvent [i].forceArmyType != -1) {
					enemyObj.GetComponent<NpcArmy> ().armyTypeID = enemyEvent [i].forceArmyType;
				}
				if (enemyEvent [i].forceBossLv != 0) {
					enemyObj.GetComponent<NpcArmy> ().bossLv = enemyEvent [i].forceBossLv;
					// A forced boss is placed at a small negative x from the integer Random.Range,
					// not spread across the panel, with depth equal to its yPos.
					enemyObj.transform.localPosition = new Vector3 (Random.Range (-2, -1), enemyPrefabData [enemyEvent [i].eventPrefabID].yPos, enemyPrefabData [enemyEvent [i].eventPrefabID].yPos);


				} else {
					// Without a forced level, the first attached mission sets boss level 1 for a
					// fight mission and 2 for a boss mission.
					if (enemyEvent [i].missionTarget.Count > 0) {
						if (enemyEvent [i].missionTarget [0].missionType == MissionType.fight) {
							enemyObj.GetComponent<NpcArmy> ().bossLv = 1;
						} else if (enemyEvent [i].missionTarget [0].missionType == MissionType.fightBoss) {
							enemyObj.GetComponent<NpcArmy> ().bossLv = 2;
						}
					}
					if (!enemyPrefabData [enemyEvent [i].eventPrefabID].useXPos) {
						enemyObj.transform.localPosition = new Vector3 (UnityEngine.Random.Range (-0.4f * backGroundNext [0].GetComponent<SpriteRenderer> ().sprite.bounds.size.x, 0.4f * backGroundNext [0].GetComponent<SpriteRenderer> ().sprite.bounds.size.x), enemyPrefabData [enemyEvent [i].eventPrefabID].yPos, enemyPrefabData [enemyEvent [i].eventPrefabID].yPos);
						
					} else {
						enemyObj.transform.localPosition = new Vector3 ((float)enemyPrefabData [enemyEvent [i].eventPrefabID].xPos, enemyPrefabData [enemyEvent [i].eventPrefabID].yPos, enemyPrefabData [enemyEvent [i].eventPrefabID].yPos);
					}
				}

			}
		}
		// Random NPCs need a panel with no planned enemy, not reserved, and not at points 0 or 1.
		// Then the chance is AreaNpcRate times enemyRate, or certain under special local event 15,
		// which uses NPC entry 6 in a group of 0 to 3.
		if (!isEnemy && !noRandomEventPanelID.Contains (nowMapPanelCount) && ReGameController.Instance.worldData.playerPointID != 0 && ReGameController.Instance.worldData.playerPointID != 1 && (UnityEngine.Random.value < (GlobalData.AreaNpcRate) * ReGameController.Instance.worldData.playerPoint.localPointSpeAdd.localSpeAddData [(int)LocalSpeAddDataType.enemyRate]
            || ReGameController.Instance.worldData.playerPoint.speLocalEventID == 15)) {

            int eventIndex = -1;
			int npcNum = 1;
			if (ReGameController.Instance.worldData.playerPoint.speLocalEventID == 15) {
				eventIndex = 6;
				npcNum = UnityEngine.Random.Range (0, 4);
			} else {
				// Otherwise one NPC type allowed in the current area type is picked.
				List <int> enemyList = new List<int>();
				for (int i = 0; i < NPCPrefabData.Count; i++) {
					if (NPCPrefabData [i].worldLimit [ReGameController.Instance.worldData.playerPoint.areaType]) {
						enemyList.Add (i);
					}
				}
				eventIndex = enemyList [UnityEngine.Random.Range (0, enemyList.Count)];
			}
			for (int i = 0; i < npcNum; i++) {
				GameObject enemyObj = NGUITools.AddChild (backGroundNext [0], NPCPrefabData [eventIndex].eventPrefab);
				if (!NPCPrefabData [eventIndex].useXPos) {
					enemyObj.transform.localPosition = new Vector3 (Random.Range (-0.4f * backGroundNext [0].GetComponent<SpriteRenderer> ().sprite.bounds.size.x, 0.4f * backGroundNext [0].GetComponent<SpriteRenderer> ().sprite.bounds.size.x), NPCPrefabData [eventIndex].yPos, NPCPrefabData [eventIndex].yPos);
						
				} else {
					enemyObj.transform.localPosition = new Vector3 ((float)NPCPrefabData [eventIndex].xPos, NPCPrefabData [eventIndex].yPos, NPCPrefabData [eventIndex].yPos);
				}
			}
		}
		// Special local event 8 always spawns 1 or 2 revolution armies. Otherwise the NPC panel
		// rules apply, plus a chance of AreaNpcRate * enemyRate * 0.005 * resistStrength; for
		// example 0.3 * 1 * 0.005 * 100 = 0.15.
		int revolutionNum = 0;
		float speProbaUp = ReGameController.Instance.worldData.playerPoint.speLocalEventID == 8 ? 0.25f : 0;
		if (ReGameController.Instance.worldData.playerPoint.speLocalEventID == 8 || (!isEnemy && !noRandomEventPanelID.Contains (nowMapPanelCount) && ReGameController.Instance.worldData.playerPointID != 0 && ReGameController.Instance.worldData.playerPointID != 1
			&& UnityEngine.Random.value < (GlobalData.AreaNpcRate) * ReGameController.Instance.worldData.playerPoint.localPointSpeAdd.localSpeAddData [(int)LocalSpeAddDataType.enemyRate] * (0.005f * ReGameController.Instance.worldData.resistStrength) + speProbaUp)) {
			if (ReGameController.Instance.worldData.playerPoint.speLocalEventID == 8) {
				revolutionNum = UnityEngine.Random.Range (1, 3);
			} else {
				revolutionNum = 1;
			}
		}
		if (revolutionNum > 0) {
			for (int i = 0; i < revolutionNum; i++) {
				GameObject enemyObj = NGUITools.AddChild (backGroundNext [0], RevolutionArmyPrefabData.eventPrefab);
				if (!RevolutionArmyPrefabData.useXPos) {
					enemyObj.transform.localPosition = new Vector3 (Random.Range (-0.4f * backGroundNext [0].GetComponent<SpriteRenderer> ().sprite.bounds.size.x, 0.4f * backGroundNext [0].GetComponent<SpriteRenderer> ().sprite.bounds.size.x), RevolutionArmyPrefabData.yPos, RevolutionArmyPrefabData.yPos);
						
				} else {
					enemyObj.transform.localPosition = new Vector3 ((float)RevolutionArmyPrefabData.xPos, RevolutionArmyPrefabData.yPos, RevolutionArmyPrefabData.yPos);
				}
			}
		}
	}

	/// <summary>
	/// Fills a background with random pickups (not at point 1), with extra honor pickups driven by
	/// medGrassNum, and with the mission packages planned for nowMapPanelCount.
	/// </summary>
	void CreatePickup (GameObject targetBackground) {
		if (ReGameController.Instance.worldData.playerPointID != 1) {
			List <int> prePickupList = new List<int>();
			for (int i = 0; i < pickupPrefabs.Count; i++) {
				if (pickupPrefabs [i].worldLimit [ReGameController.Instance.worldData.playerPoint.areaType]) {
                    if (ReGameDataController.Instance.Version != Version.CheckVersion || !pickupPrefabs[i].hideIfCheckVersion) {
						prePickupList.Add (i);
					}
				}
			}
			// The count is rolled between 1 + 0.1 * treasureLv and 3.25 + 0.2 * treasureLv, times
			// outdoorItemRate, and rounded. treasureLv 5 gives 1.5 to 4.25, so 2 to 4 pickups.
			// Special local event 11 adds 2 to 4 more.
			int pickupNum = Mathf.RoundToInt(UnityEngine.Random.Range (1 + ReGameController.Instance.worldData.playerPoint.treasureLv * 0.1f, 3.25f + ReGameController.Instance.worldData.playerPoint.treasureLv * 0.2f) * ReGameController.Instance.worldData.playerPoint.localPointSpeAdd.localSpeAddData [(int)LocalSpeAddDataType.outdoorItemRate]) + (ReGameController.Instance.worldData.playerPoint.speLocalEventID == 11 ? Mathf.RoundToInt (UnityEngine.Random.Range (2, 4.5f)) : 0);
			for (int i = 0; i < pickupNum; i++) {

				List <int> pickupWeight = prePickupList;
				List <int> pickupWeight2 = new List<int>();
				pickupWeight2.Add (7);
				pickupWeight2.Add (7);
				pickupWeight2.Add (7);
				pickupWeight2.Add (7);
				pickupWeight2.Add (18);
				pickupWeight2.Add (19);
				pickupWeight2.Add (19);
				// Under special local event 11, pickups come from a fixed list of indices instead
				// of the area pool. Repeats in that list weight the draw, so its first index has a
				// chance of 4 in 7.
				int pickID = ReGameController.Instance.worldData.playerPoint.speLocalEventID == 11 ? pickupWeight2 [UnityEngine.Random.Range (0, pickupWeight2.Count)] : pickupWeight [UnityEngine.Random.Range (0, pickupWeight.Count)];
				CreateOnePickUp (targetBackground, pickID);
			}
		}
		// A medGrassNum above 1 adds honor pickups: a float roll from 1 to medGrassNum + 1
		// truncated to an int, mostly giving 1 to medGrassNum.
		if (ReGameController.Instance.worldData.playerPoint.localPointSpeAdd.localSpeAddData [(int)LocalSpeAddDataType.medGrassNum] > 1) {
			int honorNumstandard = (int)UnityEngine.Random.Range (1, ReGameController.Instance.worldData.playerPoint.localPointSpeAdd.localSpeAddData [(int)LocalSpeAddDataType.medGrassNum] + 1);
			for (int i = 0; i < honorNumstandard; i++) {
				CreateOnePickUp (targetBackground, (int)PickupPrefabType.honor);
			}
		}

		for (int i = 0; i < spePickupEvent.Count; i++) {
			if (spePickupEvent [i].mapPanelID == nowMapPanelCount) {
				// Only the first mission target of each entry is used.
				CreateMissionPackage (targetBackground, spePickupEvent [i].missionTarget [0]);
			}
		}
	}

	/// <summary>
	/// The sprite name gets a random suffix from 1 to randomNum when randomNum is above 1. Any
	/// frame names turn on the sprite animation. The collider matches the sprite's size with a
	/// depth of 20 and is centered half the sprite height above the origin.
	/// </summary>
	void CreateOnePickUp (GameObject targetBackground, int pickupID) {
		GameObject instance = NGUITools.AddChild (targetBackground, RePrefabController.Instance.pickupPrefab);
		instance.GetComponent<SpriteRenderer> ().sprite = Resources.Load ("PickUp/" + pickupPrefabs[pickupID].spriteName + (pickupPrefabs[pickupID].randomNum > 1 ? UnityEngine.Random.Range (1, pickupPrefabs[pickupID].randomNum + 1).ToString () : string.Empty), typeof(Sprite)) as Sprite;
		if (pickupPrefabs [pickupID].frameNames.Length > 0) {
			instance.GetComponent<UI2DSpriteAnimation> ().enabled =true;
			instance.GetComponent<UI2DSpriteAnimation> ().frames = new Sprite[pickupPrefabs [pickupID].frameNames.Length];
			for (int i = 0; i < pickupPrefabs [pickupID].frameNames.Length; i++) {
				instance.GetComponent<UI2DSpriteAnimation> ().frames [i]  = Resources.Load ("PickUp/" + pickupPrefabs [pickupID].frameNames[i], typeof(Sprite)) as Sprite;
			}
		}
		instance.GetComponent<BoxCollider> ().size = new Vector3 (instance.GetComponent<SpriteRenderer> ().sprite.bounds.size.x, instance.GetComponent<SpriteRenderer> ().sprite.bounds.size.y, 20);
		instance.GetComponent<BoxCollider> ().center = new Vector3 (0, 0.5f * instance.GetComponent<SpriteRenderer> ().sprite.bounds.size.y, 0);
		instance.GetComponent<PickUp> ().pickupData = (PickupPrefabData)pickupPrefabs[pickupID].Clone ();
		instance.GetComponent<PickUp> ().GeneratePickupResource ();
		// Regular pickups use a base scale of 0.65, while mission packages use 1.
		SetPickupTransform (instance, targetBackground, 0.65f);
	}

	void CreateMissionPackage (GameObject targetBackground, ReMissionData missionTarget) {
		GameObject instance = NGUITools.AddChild (targetBackground, RePrefabController.Instance.missionPackagePrefab);
		SetPickupTransform (instance, targetBackground);
		instance.GetComponent<PickUp> ().missionTarget = missionTarget;
	}

	/// <summary>
	/// y is rolled between -3.5 and -3 and is also used as z. x spans the background width, except
	/// that the current background on panel 0 uses only its right half and the final panel only its
	/// left half. The collider depth is divided by the scale factor so scaling does not change it:
	/// a factor of 0.65 gives 20 / 0.65 ≈ 30.8 locally, still 20 after scaling.
	/// </summary>
	public void SetPickupTransform (GameObject newPickup, GameObject targetBackground, float baseScale) {
		float y = Random.Range (-3.5f, -3f);
		float changeScale = Random.Range (0.9f, 1.1f) * baseScale;


		newPickup.transform.localPosition = new Vector3 (Random.Range (nowMapPanelCount == 0 && targetBackground == backGroundNow [0] ? 0 : -0.5f * targetBackground.GetComponent<SpriteRenderer> ().sprite.bounds.size.x, nowMapPanelCount >= totalMapPanelCount ? 0 : 0.5f * targetBackground.GetComponent<SpriteRenderer> ().sprite.bounds.size.x), y, y);
		newPickup.transform.localScale *= (changeScale);
		newPickup.GetComponent<BoxCollider> ().size = new Vector3 (newPickup.GetComponent<BoxCollider> ().size.x, newPickup.GetComponent<BoxCollider> ().size.y, newPickup.GetComponent<BoxCollider> ().size.z / changeScale);
	}
	public void SetPickupTransform (GameObject newPickup, GameObject targetBackground) {
		SetPickupTransform (newPickup, targetBackground, 1);
	}


	/// <summary>
	/// The end sign always sits at the center of the next near background, at y -2.1 with matching
	/// depth.
	/// </summary>
	void CreateEndWorldSign () {
		GameObject worldChangeInstance = NGUITools.AddChild (backGroundNext [0], worldChangePrefab);
		worldChangeInstance.transform.localPosition = new Vector3 (0, -2.1f, -2.1f);
	}

	/// <summary>
	/// Adds one of ten random sign sprites, named sign0 to sign9, from the Decoration atlas at the
	/// given position. It is pivoted at the bottom and drawn at widget depth 114.
	/// </summary>
	void CreateSign (Vector3 localPos) {
		UIAtlas atlas = Resources.Load ("Decoration", typeof(UIAtlas)) as UIAtlas;
		UISprite instance = NGUITools.AddSprite (backGroundNext [0], atlas, "sign" + Random.Range (0, 10).ToString ());
		instance.depth = 114;
		instance.MakePixelPerfect ();
		instance.pivot = UIWidget.Pivot.Bottom;
		instance.transform.localPosition = localPos;
	}

	/// <summary>
	/// Populates one layer: i = 0 adds near decorations to parent and foreground pieces to
	/// mostNearDecoration, i = 1 the middle layer, and any other value the far layer. At point 1
	/// the middle and far layers also get war decorations. Each entry applies only to area types in
	/// its worldLimit and rolls a count from numLimit. Near counts include the upper bound; the
	/// other layers' counts exclude it, because the int Random.Range does.
	/// </summary>
	public void CreateDecoration (int i, GameObject parent) {
		int proba;
		string decoName;
		if (i == 0) {
			for (int j = 0; j < nearDecorationData.Length; j++) {
				if (nearDecorationData [j].worldLimit.Contains (ReGameController.Instance.worldData.playerPoint.areaType)) {
					proba = Random.Range (nearDecorationData [j].numLimit [0], nearDecorationData [j].numLimit [1] + 1);
					for (int k = 0; k < proba; k++) {
                        if (!nearDecorationData[j].beforePlayer) {
							if (nearDecorationData [j].decorationAnim.Count == 0) {
								// With a randomNameNum of 0 the plain name is used. Otherwise a
								// suffix from 0 to randomNameNum - 1 is added, while the Spine
								// skins below use 1 to randomNameNum.
								if (nearDecorationData [j].randomNameNum == 0) {
									decoName = nearDecorationData [j].decorationName;

								} else {
									decoName = nearDecorationData [j].decorationName + Random.Range (0, nearDecorationData [j].randomNameNum).ToString ();
								}
								float y = Random.Range (nearDecorationData [j].yLimit [0], nearDecorationData [j].yLimit [1]);
								// Static near decorations use a fixed depth of 0.1.
								CreateOneDecoration (parent, decoName, y, nearDecorationData [j].baseScale, false, 0.1f);
							} else {

								GameObject decorationObj;
								if (nearDecorationData [j].randomNameNum > 1 && nearDecorationData [j].decorationAnim.Count == 1) {
									// The skin name is set on the source prefab before cloning, so
									// the new instance starts with a random skin.
									nearDecorationData [j].decorationAnim [0].GetComponent<Spine.Unity.SkeletonAnimation> ().initialSkinName = nearDecorationData [j].decorationName + Random.Range (1, nearDecorationData [j].randomNameNum + 1).ToString ();
									decorationObj = NGUITools.AddChild (parent, nearDecorationData [j].decorationAnim [0]);
								} else {
									decorationObj = NGUITools.AddChild (parent, nearDecorationData [j].decorationAnim [Random.Range (0, nearDecorationData [j].decorationAnim.Count)]);
								}
								decorationObj.GetComponent<Spine.Unity.SkeletonAnimation> ().loop = true;
								decorationObj.GetComponent<Spine.Unity.SkeletonAnimation> ().AnimationName = "normal";

								decorationObj.transform.localScale = new Vector3 (Random.Range (0, 2) == 0 ? 1 : -1, 1, 1);
								float scale = UnityEngine.Random.Range (0.85f, 1.15f);
								decorationObj.transform.localScale *= scale;
								decorationObj.transform.localPosition = new Vector3 (Random.Range (-0.5f * parent.GetComponent<SpriteRenderer> ().sprite.bounds.size.x, 0.5f * parent.GetComponent<SpriteRenderer> ().sprite.bounds.size.x), UnityEngine.Random.Range (nearDecorationData [j].yLimit [0], nearDecorationData [j].yLimit [1]), 0);
								// Spine decorations that are not in front of the player use y /
								// 100 as depth.
								decorationObj.transform.localPosition = new Vector3 (decorationObj.transform.localPosition.x, decorationObj.transform.localPosition.y, decorationObj.transform.localPosition.y / 100);
							}
						} else {
							GameObject decorationObj;
							if (nearDecorationData [j].randomNameNum > 1 && nearDecorationData [j].decorationAnim.Count == 1) {
								nearDecorationData [j].decorationAnim [0].GetComponent<Spine.Unity.SkeletonAnimation> ().initialSkinName = nearDecorationData [j].decorationName + Random.Range (1, nearDecorationData [j].randomNameNum + 1).ToString ();
								decorationObj = NGUITools.AddChild (parent, nearDecorationData [j].decorationAnim [0]);
							} else {
								decorationObj = NGUITools.AddChild (parent, nearDecorationData [j].decorationAnim [Random.Range (0, nearDecorationData [j].decorationAnim.Count)]);
							}

							decorationObj.transform.localPosition = new Vector3 (UnityEngine.Random.Range (-0.5f * parent.GetComponent<SpriteRenderer> ().sprite.bounds.size.x, 0.5f * parent.GetComponent<SpriteRenderer> ().sprite.bounds.size.x), UnityEngine.Random.Range (nearDecorationData [j].yLimit [0], nearDecorationData [j].yLimit [1]), 0);
							decorationObj.transform.localScale = new Vector3 (nearDecorationData [j].noFlip || UnityEngine.Random.Range (0, 2) == 0 ? 1 : -1, 1, 1);
							// Scale shrinks with height, from 1.1 at yLimit[0] to 0.9 at
							// yLimit[1], and is then multiplied by a random 0.9 to 1.1; halfway up
							// gives 1.0 before the random factor. Depth equals y, and noFlip
							// prevents mirroring.
							float resultScale = UnityEngine.Random.Range (0.9f, 1.1f) * (1.1f - 0.2f * (decorationObj.transform.localPosition.y - nearDecorationData [j].yLimit [0]) / (nearDecorationData [j].yLimit [1] - nearDecorationData [j].yLimit [0]));
							decorationObj.transform.localScale *= resultScale;
							decorationObj.transform.localPosition = new Vector3 (decorationObj.transform.localPosition.x, decorationObj.transform.localPosition.y, decorationObj.transform.localPosition.y);
							decorationObj.GetComponent<Spine.Unity.SkeletonAnimation> ().loop = true;
							decorationObj.GetComponent<Spine.Unity.SkeletonAnimation> ().AnimationName = "normal";
						}
					}
				}
			}
			for (int j = 0; j < mostNearDecorationData.Length; j++) {
				if (mostNearDecorationData [j].worldLimit.Contains (ReGameController.Instance.worldData.playerPoint.areaType)) {
					proba = UnityEngine.Random.Range (mostNearDecorationData [j].numLimit [0], mostNearDecorationData [j].numLimit [1]);
					for (int k = 0; k < proba; k++) {
						if (mostNearDecorationData [j].randomNameNum == 0) {
							decoName = mostNearDecorationData [j].decorationName;
						} else {
							decoName = mostNearDecorationData [j].decorationName + Random.Range (0, mostNearDecorationData [j].randomNameNum).ToString ();
						}
						// Foreground pieces sit just below the bottom edge of the near sprite and
						// use that y as depth. Their x is shifted by the parent's x, because the
						// shared container does not move with the background.
						float y = -0.5f * parent.GetComponent<SpriteRenderer> ().sprite.bounds.size.y + Random.Range (-0.2f, 0f);
						GameObject decoInstance = CreateOneDecoration (mostNearDecoration, decoName, y, mostNearDecorationData [j].baseScale, false, y);
						decoInstance.GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 0.85f);
						decoInstance.transform.localPosition = new Vector3 (decoInstance.transform.localPosition.x + parent.transform.localPosition.x, decoInstance.transform.localPosition.y, decoInstance.transform.localPosition.z);
					}
				}
			}
		} else if (i == 1) {
			for (int j = 0; j < middleDecorationData.Length; j++) {
				if (middleDecorationData [j].worldLimit.Contains (ReGameController.Instance.worldData.playerPoint.areaType)) {
					proba = UnityEngine.Random.Range (middleDecorationData [j].numLimit [0], middleDecorationData [j].numLimit [1]);
					// At point 1, entries marked finalSpeDecoration get 2 or 3 extra pieces.
					if (ReGameController.Instance.worldData.playerPointID == 1 && middleDecorationData [j].finalSpeDecoration) {
						proba += UnityEngine.Random.Range (2, 4);
					}
					for (int k = 0; k < proba; k++) {
						if (middleDecorationData [j].randomNameNum == 0) {
							decoName = middleDecorationData [j].decorationName;
						} else {
							decoName = middleDecorationData [j].decorationName + Random.Range (0, middleDecorationData [j].randomNameNum).ToString ();
						}
						float y = UnityEngine.Random.Range (middleDecorationData [j].yLimit [0], middleDecorationData [j].yLimit [1]);
						// Middle and far decorations use -1 + y / 10 as depth, so higher pieces
						// sit deeper.
						CreateOneDecoration (parent, decoName, y, middleDecorationData [j].baseScale, false, -1 + y / 10);
					}
				}
			}
		} else {
			for (int j = 0; j < farDecorationData.Length; j++) {
				if (farDecorationData [j].worldLimit.Contains (ReGameController.Instance.worldData.playerPoint.areaType)) {
					proba = UnityEngine.Random.Range (farDecorationData [j].numLimit [0], farDecorationData [j].numLimit [1]);
					for (int k = 0; k < proba; k++) {
						if (farDecorationData [j].randomNameNum == 0) {
							decoName = farDecorationData [j].decorationName;
						} else {
							decoName = farDecorationData [j].decorationName + Random.Range (0, farDecorationData [j].randomNameNum).ToString ();
						}
						float y = UnityEngine.Random.Range (farDecorationData [j].yLimit [0], farDecorationData [j].yLimit [1]);
						CreateOneDecoration (parent, decoName, y, farDecorationData [j].baseScale, false, -1 + y / 10);
                    }
				}
			}
		}

		if (i != 0 && ReGameController.Instance.worldData.playerPointID == 1) {
			for (int j = 0; j < RePrefabController.Instance.WarDecorationData.Length; j++) {
				if (RePrefabController.Instance.WarDecorationData [j].availableParent.Contains (i)) {
					int decorationNum = UnityEngine.Random.Range (RePrefabController.Instance.WarDecorationData [j].numOnEachBack [0], RePrefabController.Instance.WarDecorationData [j].numOnEachBack [1] + 1);
					for (int k = 0; k < decorationNum; k++) {
						GameObject warCheckcurse = NGUITools.AddChild (parent, RePrefabController.Instance.WarDecorationData [j].warDecorationPrefab);
						// Middle-layer pieces get y from -0.8 to 1.8 and far-layer pieces from 2
						// to 2.5.
						float yHight = i == 1 ? Random.Range (-0.8f, 1.8f) : Random.Range (2f, 2.5f);
						float zDepth = -1 + yHight / 10;
						warCheckcurse.transform.localPosition = new Vector3 (Random.Range (-0.5f * backGroundNow [0].GetComponent<SpriteRenderer> ().sprite.bounds.size.x, 0.5f * backGroundNow [0].GetComponent<SpriteRenderer> ().sprite.bounds.size.x), yHight, zDepth);
						// Scale falls with height as 1 - (y + 0.8) / 4: 1 at y -0.8, 0.35 at 1.8,
						// and 0.175 at 2.5.
						ScaleLegacyParticleSystems(warCheckcurse, 1 - (yHight + 0.8f) / 4);
					}
				}
			}
		}
	}

	/// <summary>
	/// Sets a uniform scale and multiplies the sizes, velocities and forces of the legacy
	/// ParticleEmitter and ParticleAnimator components in the subtree by the same factor.
	/// </summary>
	public void ScaleLegacyParticleSystems (GameObject target, float scaleFactor) {
		target.transform.localScale = Vector3.one * scaleFactor;
		ParticleEmitter[] emitters = target.GetComponentsInChildren<ParticleEmitter> ();
		ParticleAnimator[] animators = target.GetComponentsInChildren<ParticleAnimator> ();

		foreach (ParticleEmitter emitter in emitters) {
			emitter.minSize *= scaleFactor;
			emitter.maxSize *= scaleFactor;
			emitter.worldVelocity *= scaleFactor;
			emitter.localVelocity *= scaleFactor;
			emitter.rndVelocity *= scaleFactor;
		}

		foreach (ParticleAnimator animator in animators) {
			animator.force *= scaleFactor;
			animator.rndForce *= scaleFactor;
		}
	}

	/// <summary>
	/// Builds a bare sprite object from Background/Decoration at a random x across the current near
	/// width, at height y and the given depth, mirrored half the time. With useScale it would scale
	/// by 1 - (y + 1.4) / 2.5, full size at y -1.4 and zero at 1.1. Every caller here passes false,
	/// so baseScale is used as is.
	/// </summary>
	GameObject CreateOneDecoration (GameObject parent, string spiritName, float y, float baseScale, bool useScale, float depth) {
		Sprite targetSprite = Resources.Load ("Background/Decoration/" + spiritName, typeof(Sprite)) as Sprite;
		GameObject decorationObj = new GameObject ();
		decorationObj.transform.parent = parent.transform;
		decorationObj.AddComponent<SpriteRenderer> ().sprite = targetSprite;
		decorationObj.transform.localPosition = new Vector3 (UnityEngine.Random.Range (-0.5f * backGroundNow[0].GetComponent<SpriteRenderer> ().sprite.bounds.size.x, 0.5f * backGroundNow[0].GetComponent<SpriteRenderer> ().sprite.bounds.size.x), y, depth);
		float scale;

		if (useScale) {
			scale = (1 - (y + 1.4f) / 2.5f) * baseScale;
		} else {
			scale = baseScale;
		}
		decorationObj.transform.localScale = new Vector3 (scale, scale, scale);
		decorationObj.GetComponent<SpriteRenderer> ().flipX = Random.Range (0, 2) == 1 ? false : true;
		return decorationObj;
	}



	/// <summary>
	/// Toggles movement. It is ignored while the no-go icon shows or the cooldown is running.
	/// </summary>
	public void GoButtonClicked () {
		if (!noGoIcon.activeInHierarchy && noPlayerGoTime <= 0) {
			if (PlayerArmy.Instance.armyState == ArmyNormalState.walk || PlayerArmy.Instance.armyState == ArmyNormalState.run) {
				PlayerStop ();
			} else {
				PlayerGo ();
			}
		}
	}

	/// <summary>
	/// Only walk and run become idle; other army states are left alone. The walk timer and the
	/// running flag are reset, so the next go starts with walking again.
	/// </summary>
	public void PlayerStop () {
		goButton.transform.Find("Icon").GetComponent<UISprite>().spriteName = "原地";
		goButton.transform.Find("Icon").GetComponent<UISprite>().MakePixelPerfect();
		goButton.transform.Find("Icon").localScale = Vector3.one * 1.1f;
		if (PlayerArmy.Instance != null) {
			if (PlayerArmy.Instance.armyState == ArmyNormalState.walk || PlayerArmy.Instance.armyState == ArmyNormalState.run) {
				PlayerArmy.Instance.armyState = ArmyNormalState.idle;
			}
		}
		keepWalkTime = 0;
		running = false;
	}
	/// <summary>
	/// Starting to move closes the current event, any little-lock view and the hero detail panel.
	/// </summary>
	public void PlayerGo () {
		goButton.transform.Find("Icon").GetComponent<UISprite>().spriteName = "移动";
		goButton.transform.Find("Icon").GetComponent<UISprite>().MakePixelPerfect();
		goButton.transform.Find("Icon").localScale = Vector3.one * 1.1f;
		PlayerArmy.Instance.armyState = ArmyNormalState.walk;
		LocalEventController.Instance.EventEnd ();
		if (LittleLockController.Instance.targetFurniture != null) {
			LittleLockController.Instance.QuitLittleLock ();
		}
		RePlayer.Instance.UnShowHeroDetail ();
	}

	/// <summary>
	/// Toggles the button between its walk and run sprites and sets running to match. Any other
	/// sprite name leaves everything unchanged.
	/// </summary>
	public void RunButtonClicked (UISprite runButton) {
		if (runButton.spriteName == "walk") {
			runButton.spriteName = "run";
			runButton.GetComponent<UIButton> ().normalSprite = "run";
			nowTimeScale = 1;
			running = true;
		} else if (runButton.spriteName == "run") {
			runButton.spriteName = "walk";
			runButton.GetComponent<UIButton> ().normalSprite = "walk";
			nowTimeScale = 1;
			running = false;
		}
		
	}

	/// <summary>
	/// Shows a localized paper, turning literal \n sequences into line breaks. It then tweens the
	/// paper out from the mouse position and pauses the game with a timeScale of 0 until
	/// StopPaperInfo restores nowTimeScale.
	/// </summary>
	public void ShowPaperInfo (string title, string paperText) {
		paperUI.transform.Find ("back").gameObject.SetActive (true);
		paperUI.transform.Find ("Paper").Find ("PaperTitle").GetComponent<UILabel> ().text = LTLocalization.GetText(title).Replace ("\\n", "\n");
		paperUI.transform.Find ("Paper").Find ("PaperText").GetComponent<UILabel> ().text = LTLocalization.GetText(paperText).Replace ("\\n", "\n");
        // The check reads the key passed in, not the translated text. Placeholders #SpeMagicText0#
        // to #SpeMagicText16# are then replaced with the matching GlobalData.SpeMagicText entries.
        if (paperText.Contains("#SpeMagicText")) {
            for (int i = 0; i <= 16;i++) {
                paperUI.transform.Find("Paper").Find("PaperText").GetComponent<UILabel>().text = paperUI.transform.Find("Paper").Find("PaperText").GetComponent<UILabel>().text.Replace("#SpeMagicText"+ i + "#", GlobalData.SpeMagicText[i]);
            }
        }

		paperUI.transform.Find ("Paper").Find ("Photo").gameObject.SetActive (false);

		// The mouse position is converted through the UI camera and becomes the tween's start
		// point.
		paperUI.transform.Find ("Paper").transform.position = UICamera.mainCamera.ScreenToWorldPoint(Input.mousePosition);


		paperUI.transform.Find ("Paper").GetComponent<TweenPosition> ().from = paperUI.transform.Find ("Paper").transform.localPosition;
		paperUI.transform.Find ("Paper").GetComponent<TweenPosition> ().PlayForward ();
		paperUI.transform.Find ("Paper").GetComponent<TweenRotation> ().PlayForward ();
		paperUI.transform.Find ("Paper").GetComponent<TweenScale> ().PlayForward ();
		paperUI.GetComponent<BoxCollider> ().enabled = true;
		paperUI.GetComponent<AudioSource> ().Play ();
		Time.timeScale = 0;
	}

	/// <summary>
	/// Shows a text entry by ID and grants its branch mission when readBranchMissionID is positive.
	/// It also marks the entry as collected in player prefs.
	/// </summary>
	public void ShowPaperInfo(int paperID)
    {
        ShowPaperInfo(ReGameDataController.Instance.reTextData[paperID].title, ReGameDataController.Instance.reTextData[paperID].describe);
        if (ReGameDataController.Instance.reTextData[paperID].readBranchMissionID > 0) {
            MissionController.Instance.GetBranchMission(ReGameDataController.Instance.reTextData[paperID].readBranchMissionID);
        }
		ReGameDataController.playerPrefData.playerPrefData.SetKey("PapertextCollection" + paperID.ToString(), 1);
    }

	public void StopPaperInfo () {
		Time.timeScale = nowTimeScale;
	}

	public void StopTimeScale () {
		Time.timeScale = 0;
	}

	/// <summary>
	/// WaitForSeconds counts scaled time, so waiting waitTime * timeScale lasts about waitTime real
	/// seconds. For example, a timeScale of 0.5 and a waitTime of 2 wait one scaled second, which
	/// is two real seconds. nowTimeScale is restored afterwards.
	/// </summary>
	IEnumerator ChangeTimeScale (float timeScale, float waitTime) {
		Time.timeScale = timeScale;
		yield return new WaitForSeconds (waitTime * timeScale);

		Time.timeScale = nowTimeScale;
	}

	/// <summary>
	/// Charges resource types 0 and 1 the retreat cost, then ends the exploration as a retreat.
	/// </summary>
	public void RetreatButtonSured () {
		RePlayer.Instance.CostItem (new GetResource (0, (float)RetreatButtonController.Instance.costMoneyAndSupply));
		RePlayer.Instance.CostItem (new GetResource (1, (float)RetreatButtonController.Instance.costMoneyAndSupply));
		WorldEnd ("retreat");
	}


	/// <summary>
	/// Accumulates seconds for the special local event effects in Update; it is reset in OnEnable.
	/// </summary>
	float mistBuffTime = 0;
	/// <summary>
	/// Cleared together with cityBuildingCount in WorldEnd.
	/// </summary>
	public List <string> cityBuildingCreated;
	public int cityBuildingCount = 0;


	/// <summary>
	/// Interval in seconds between two applications of a timed local effect.
	/// </summary>
	private static float mistBuffTimeFull = 15f;

	/// <summary>
	/// Set to 0, 1 or 2 in OnEnable, and only at point 0.
	/// </summary>
	public int startCarMoveDirection = 0;

}
