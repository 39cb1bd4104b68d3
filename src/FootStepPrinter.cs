/*
 * Spawns a footprint sprite under the active background or the room and mirrors it by facing and
 * foot. It then plays a random step clip and, outdoors, adds a sand puff. Start must have loaded
 * stepSandPrefab before any sand is created.
 */
using UnityEngine;

public class FootStepPrinter : MonoBehaviour
{
	public GameObject footstepPrefab;
	public bool isAnimal;

	public GameObject[] rightFootstepPoint;
	public GameObject[] leftFootstepPoint;
	public float yPosShift;
	private GameObject stepSandPrefab;

	public AudioSource footstepSource;
	[Header("Audio")]
	public float footstepPitchOffset = 0.2f;

	void Start()
	{
		stepSandPrefab = Resources.Load("StepSand") as GameObject;
	}
	
	private void PrintFootstep(bool isRightFootstep)
	{
		// The parent is AreaGameController's first background when that is active, otherwise the
		// RoomController object.
		GameObject parentObj = AreaGameController.Instance.backGroundNext[0].activeInHierarchy?
			AreaGameController.Instance.backGroundNext[0]:RoomController.Instance.gameObject;
		GameObject newFootstep = NGUITools.AddChild(parentObj, footstepPrefab);
		if(isAnimal)
		{
			newFootstep.GetComponent<UISprite>().spriteName = "FootStepAnimal";
		}
		
		newFootstep.transform.position = transform.position + new Vector3(0, yPosShift, 0);
		if(GetComponent<Hero>()!=null)
		{
			bool flip = GetComponent<Hero>().heroSkeleton.transform.localRotation == Quaternion.Euler(0, 180, 0);
			// X flips with facing. Y flips for a right foot when facing is flipped, or for a left
			// foot when it is not. Example: an unflipped left foot gives scale (1,-1,1), and a
			// flipped right foot gives (-1,-1,1).
			newFootstep.transform.localScale = new Vector3(flip?-1:1, (flip&&isRightFootstep ||
				!flip&&!isRightFootstep)? -1:1, 1);
		}
		else if(GetComponent<NPCNormal>()!=null)
		{
			bool flip = transform.localRotation == Quaternion.Euler(0, 180, 0);
			newFootstep.transform.localScale = new Vector3(flip?-1:1, ((flip && isRightFootstep) ||
				!flip&&!isRightFootstep)? -1:1, 1);
		}

		// Random.Range(1,7) on ints yields 1 to 6, so the clip is one of foot_01 to foot_06.
		footstepSource.clip = Resources.Load("Sound/FootStep/foot_0" + Random.Range(1,7)) as AudioClip;
		footstepSource.Play();
		
		if(!LocalEventController.Instance.isIndoor)
		{
			CreateStepSand();
		}
	}

	private void CreateStepSand()
	{
		GameObject stepSand = NGUITools.AddChild(ReGameController.Instance.backGroundNext[0],stepSandPrefab);
		stepSand.transform.position = transform.position + new Vector3(0, yPosShift,-0.001f);
		// An unrotated printer gives the sand NpcArmy.leftRotation; a rotated one gives identity.
		stepSand.transform.localRotation = transform.localRotation == Quaternion.identity?
			NpcArmy.leftRotation:Quaternion.identity;
	}
}
