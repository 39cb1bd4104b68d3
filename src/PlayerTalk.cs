/*
 * Holds one inspector-set text string on a GameObject and has no behaviour.
 */
using UnityEngine;

public class PlayerTalk : MonoBehaviour {
	
	public string playerTalkText;
}
