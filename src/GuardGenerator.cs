/*
 * Spawns guard objects once, at Start, from a list of serialized GuardEvent settings. For each
 * event it draws a guard count between minNum and maxNum, picks one army type shared by the whole
 * group, and places each guard inside the event's position rectangle, either anywhere or in its
 * own equal x slice. Guards are added as siblings of this generator, with x offset by the
 * generator's own local x.
 */
using UnityEngine;

using System.Collections.Generic;

[System.Serializable]
public class GuardEvent {
	/// <summary>
	/// Two corners of the spawn area; x is relative to the generator's local x, and y is used as
	/// is.
	/// </summary>
	public Vector2[] posRange = new Vector2[2];
	public int minNum;
	public int maxNum;
	public List<GameObject> guardPrefab;
	public List<int> armyTypeID;
	public bool balanceGenerate;
	public int setBossLv;
}

public class GuardGenerator : MonoBehaviour {

	public List<GuardEvent> guardEvent;
	// Use this for initialization
	void Start () {
		int groupTypeID = -1;
		for (int i = 0; i < guardEvent.Count; i++) {

			if (guardEvent [i].armyTypeID.Count > 0) {
				// One type ID is drawn per event, and every guard spawned for that event gets it.
				groupTypeID = guardEvent [i].armyTypeID [Random.Range (0, guardEvent [i].armyTypeID.Count)];
			} else {
				groupTypeID = Random.Range (0, ReGameDataController.Instance.reEnemyArmyData.Count);
			}

			// The int Random.Range excludes its upper bound, so the +1 makes maxNum reachable.
			// When the count is 0, no guard is spawned.
			int generateNumber = Random.Range (guardEvent [i].minNum, guardEvent [i].maxNum + 1);
			float posXRange = (guardEvent [i].posRange [1].x - guardEvent [i].posRange [0].x);
			// In balanced mode, guard j gets the slice [start + w*j, start + w*(j+1)). For
			// example, x from 0 to 300 with 3 guards gives slices 100 wide, and guard 1 lands in
			// 100–200.
			float posOneNumberRange = posXRange / generateNumber;

			for (int j = 0; j < generateNumber; j++) {
				int randomPrefabIndex = Random.Range (0, guardEvent [i].guardPrefab.Count);

				GameObject newGuard = NGUITools.AddChild (transform.parent.gameObject, guardEvent [i].guardPrefab [randomPrefabIndex]);
				float yNumber = Random.Range (guardEvent [i].posRange [0].y, guardEvent [i].posRange [1].y);
				if (!guardEvent [i].balanceGenerate) {
					// The z coordinate is given the same value as y.
					newGuard.transform.localPosition = new Vector3 (transform.localPosition.x + Random.Range (guardEvent [i].posRange [0].x, guardEvent [i].posRange [1].x),
						yNumber, yNumber);
				} else {
					newGuard.transform.localPosition = new Vector3 (transform.localPosition.x + Random.Range (guardEvent [i].posRange [0].x + posOneNumberRange * j, guardEvent [i].posRange [0].x + posOneNumberRange * (j + 1)),
						yNumber, yNumber);
				}
				if (newGuard.GetComponent<NpcArmy> () != null) {
					// A level above 0 overrides the boss level; 0 or less leaves the prefab's
					// value.
					if (guardEvent [i].setBossLv > 0) {
						newGuard.GetComponent<NpcArmy> ().bossLv = guardEvent [i].setBossLv;
					}
					newGuard.GetComponent<NpcArmy> ().armyTypeID = groupTypeID;
				}
			}
		}
	}
}
