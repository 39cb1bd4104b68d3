/*
 * Drops air bombs at random intervals while either bomb flag is set and the player is not indoors.
 * A single timer counts down each frame; when it reaches zero it is re-rolled and a shadow prefab
 * is spawned under the first next-background object. Quick mode shortens waits to a tenth, narrows
 * spawn x to the right half and doubles damage.
 */
using UnityEngine;

public class AirBombController : MonoBehaviour {
    public bool startBomb = false;
    public bool quickBomb = false;

    public GameObject shadowPrefab;
    /// <summary>
    /// Starts at zero, so the first bomb spawns on the first eligible frame.
    /// </summary>
    private float nextBombTime = 0;
    public float[] timeSpan;

    private static AirBombController _instance;
    public static AirBombController Instance
    {
        get
        {
            return _instance;
        }
    }
    void Awake()
    {
        _instance = this;
    }
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (startBomb || quickBomb)
        {
            if (!LocalEventController.Instance.isIndoor)
            {
                // The countdown only advances outdoors, so time spent indoors pauses it.
                nextBombTime -= Time.deltaTime;
                if (nextBombTime <= 0)
                {
                    ResetNextBombTime();
                    GameObject go = NGUITools.AddChild(AreaGameController.Instance.backGroundNext[0], shadowPrefab);
                    go.transform.position = new Vector3(Random.Range(quickBomb ? 0 : -1.7f, 1.7f), -0.454f, 0);
                    // World position is set first, then only the local z is forced to -0.1.
                    go.transform.localPosition = new Vector3(go.transform.localPosition.x, go.transform.localPosition.y, -0.1f);
                    go.GetComponent<TweenScale>().duration = 3;
                    go.GetComponent<SingleAirBomb>().damageRate = quickBomb ? 2 : 1;
                }
            }
        }
	}

    public void ResetNextBombTime()
    {
        // With timeSpan {2, 4}, normal waits are 2–4 seconds and quick waits are 0.2–0.4 seconds;
        // timeSpan needs at least two entries.
        nextBombTime = Random.Range(timeSpan[0], timeSpan[1]) * (quickBomb ? 0.1f : 1);
    }
}
