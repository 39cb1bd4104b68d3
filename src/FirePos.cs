/*
 * Holds a GameObject reference in FirePosObj and has no behaviour of its own.
 */
using UnityEngine;

public class FirePos : MonoBehaviour {

	public GameObject FirePosObj;
}
