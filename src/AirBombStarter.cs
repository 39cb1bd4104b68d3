/*
 * Component holding a single quickBomb flag and no behaviour.
 */
using UnityEngine;

public class AirBombStarter : MonoBehaviour {
    public bool quickBomb = false;
}
