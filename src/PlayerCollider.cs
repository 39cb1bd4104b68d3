/*
 * Forwards each collider that stays inside this trigger to PlayerArmy.Instance.MeetEvent.
 */
using UnityEngine;

public class PlayerCollider : MonoBehaviour {
	private void OnTriggerStay(Collider other) {
		PlayerArmy.Instance.MeetEvent(other);
    }
}
