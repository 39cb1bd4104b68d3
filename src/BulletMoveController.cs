/*
 * Flies a bullet from its start point to targetPos over a set time under constant gravity, then
 * reports arrival to BulletController or CarBulletController. Start chooses that time: direct
 * shots use a randomized speed with no gravity, and curved shots use a per-type time with g of -5.
 * The starting velocity is then solved so that the path reaches the target exactly at totalTime.
 * Update advances moveTime, clamped so the last step lands on totalTime, and setting stop freezes
 * all movement.
 */
using UnityEngine;

public class BulletMoveController : MonoBehaviour {

	public bool stop;
	public BulletMoveType bulletMoveType;
	public BulletRotateType bulletRotateType;
	public Vector3 startPos,targetPos;
	public float ShotSpeed;
	public float totalTime;
	Vector3 startSpeed;
	Vector3 Gravity;
	Vector3 currentAngle;
	public float moveTime;
	float updateDeltaTime;
	float g = -10;
	float speedScale = 1;

	void Start()
	{
		if (bulletRotateType == BulletRotateType.autoRotate) {
			GetComponent<TweenRotation> ().enabled = true;
		}
		// Both ends are flattened to z 0, so the distance and velocity are computed in the plane.
		startPos = new Vector3 (transform.position.x,transform.position.y,0);
		targetPos = new Vector3 (targetPos.x, targetPos.y, 0);
		if (GetComponent<BulletController>() != null && GetComponent<BulletController>().bulletObjName == "无")
		{
			transform.position = targetPos;
			GetComponent<BulletController>().BulletArrive();
		}
		if (bulletMoveType == BulletMoveType.direct) {
			g = 0;
			// The speed is 2.52–3.08 units per second, scaled by 0.7 for skill bullets; the time
			// is distance over speed.
			ShotSpeed = UnityEngine.Random.Range (0.9f, 1.1f) * 2.8f * (GetComponent<BulletController> () != null && GetComponent<BulletController>().bulletGenerateType != -1? 0.7f : 1);
			totalTime = (Vector3.Distance (startPos, targetPos)) / ShotSpeed;
		} else {
			g = -5;
			totalTime = 1f;
			switch (bulletMoveType) {
			case BulletMoveType.longCurve:
				totalTime = 1.2f;
				break;
			case BulletMoveType.middleCurve:
				totalTime = 1f;
				break;
			case BulletMoveType.shortCurve:
				totalTime = 0.8f;
				break;
			case BulletMoveType.veryShortCurve:
				totalTime = 0.6f;
				break;
			}
			// Curve times vary by ±5%, e.g. a middleCurve lasts between 0.95 s and 1.05 s.
			totalTime *= UnityEngine.Random.Range (0.95f, 1.05f);
		}
		// The vertical speed dy/T − 0.5·g·T makes the gravity arc end on the target: with dy 0, T
		// 1 and g −5 the bullet launches upward at 2.5.
		startSpeed = new Vector3((targetPos.x - startPos.x)/totalTime,(targetPos.y - startPos.y)/totalTime - 0.5f*g*totalTime,(targetPos.z-startPos.z)/totalTime);
		Gravity = Vector3.zero;
		if (bulletRotateType == BulletRotateType.faceTarget) {
			SetFaceAngle ();
		}
	}

	void Update()
	{
		if (stop == false) {
			speedScale = 1;
			// When global timeScale is exactly 0.01 and the source hero's skeleton runs faster
			// than 1, the bullet moves at 0.2 times that skeleton's speed.
			if (Time.timeScale == 0.01f && GetComponent<BulletController> () != null 
				&& GetComponent<BulletController>().source != null
				&& GetComponent<BulletController>().source.heroSkeleton.timeScale > 1)
			{
				speedScale = GetComponent<BulletController>().source.heroSkeleton.timeScale * 0.2f;
			}
			if (moveTime + Time.deltaTime * speedScale >= totalTime) {
				if (GetComponent<BulletController> () != null && GetComponent<BulletController> ().bulletArrived == false)
				{
					GetComponent<BulletController>().BulletArrive();
					if (GetComponent<BulletController>().bulletHitted == false)
					{
						// If nothing was hit, raising totalTime to 999 lets the bullet keep flying
						// along its path until BulletController catches it at ground height.
						totalTime = 999;
					}
				}
				else if (GetComponent<CarBulletController>() != null && GetComponent<CarBulletController>().bulletArrived == false)
				{
					GetComponent<CarBulletController>().BulletArrive();
					if (GetComponent<CarBulletController>().bulletHitted == false)
					{
						totalTime = 999;
					}
				}
			}
			// The last step is cut to the time that remains, so moveTime never passes totalTime.
			updateDeltaTime = moveTime + Time.deltaTime * speedScale <= totalTime? Time.deltaTime * speedScale : totalTime - moveTime;
			moveTime += updateDeltaTime;
			Gravity.y = g * moveTime;
			transform.position += (startSpeed + Gravity) * updateDeltaTime;
			if (bulletRotateType == BulletRotateType.faceTarget) {
				SetFaceAngle ();
			}
		}
	}

	void SetFaceAngle()
	{
		// The angle comes from the current velocity and is converted from radians to degrees;
		// adding or subtracting 180 keeps the sprite facing its travel direction on left and right
		// shots.
		currentAngle.z = -Mathf.Atan(startSpeed.x/(startSpeed.y + Gravity.y)) * 57.29578f;
		if (targetPos.x < startPos.x && currentAngle.z <= 0) {
			currentAngle.z = 180 + currentAngle.z;
		} else if (targetPos.x > startPos.x && currentAngle.z >= 0) {
			currentAngle.z = currentAngle.z - 180;
		}
		// The "突袭狼头" visual is also flipped on x for leftward shots.
		if (targetPos.x < startPos.x && GetComponent<BulletController>() != null && GetComponent<BulletController>().bulletObjName == "突袭狼头")
		{
			currentAngle.x = 180;
		}
		transform.eulerAngles = currentAngle;
	}
}
