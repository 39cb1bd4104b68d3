/*
 * Component that carries one mission record on its game object.
 */
using UnityEngine;

public class MissionBag : MonoBehaviour
{
    public ReMissionData missionData;
}
