using UnityEngine;
using GameAnalyticsSDK;

/// <summary>
/// Bounces the arrow between minX and maxX, slowing down, and lands it on targetX when time runs
/// out or the last bounce reaches it.
/// </summary>
public class SuccessBarArrowController : MonoBehaviour {
	//arrowController for success bar
	public float bonceTime;//how many times should it bounce
	public float maxX;//edge and max score
	public float minX;//min score
	public float targetX;//target score

	public float leftTime;//left Time
	public float moveSpeed;//the speed it moves
	public float moveSlowSpeed;//moveSpeed for each Second
	public int moveDir ;//moving direction

	// Use this for initialization
	void Start () {

	}
	
	void FixedUpdate () {
		if (leftTime>0){
			
			leftTime -= RealTime.deltaTime;


			Vector3 targetPos = transform.localPosition + new Vector3(moveSpeed * RealTime.deltaTime*moveDir,0,0);
			
			//move To targetX if bonceTime is 0
			if(bonceTime ==0){
				// A sign change means this step would cross targetX, so the arrow snaps there and
				// stops.
				if ((targetPos.x-targetX)*(transform.localPosition.x-targetX ) <0){
					transform.localPosition  = new Vector3(targetX,transform.localPosition.y,0);
					leftTime = -1 ;
					transform.parent.GetComponent <AudioSource >().Stop ();
					return;
				}
			}
						
			transform.localPosition = targetPos;
			
			
			// Speed falls linearly to zero over the run, so the average speed is half the start
			// speed.
			moveSpeed -= RealTime.deltaTime*moveSlowSpeed;
			
			if (transform.localPosition.x >=maxX ){
				
				// Reflects the overshoot past the edge, so a step to maxX+3 ends at maxX-3.
				transform.localPosition = new Vector3(2*maxX-transform.localPosition.x,transform.localPosition.y,0);
				moveDir = -moveDir ;
				bonceTime-- ;
			}
			else 
				if (transform.localPosition.x <=minX ){
				
				transform.localPosition = new Vector3(2*minX-transform.localPosition.x,transform.localPosition.y,0);
				moveDir = -moveDir ;
				bonceTime-- ;
			}

			
			// Guarantees the final position is targetX even if the distance estimate was off.
			if (leftTime <=0 ){
				transform.localPosition = new Vector3(targetX,transform.localPosition.y,0);
			}
		}
	}

	public void StartMove(){
		//we tell it how many times shoud it bounce
		bonceTime = UnityEngine.Random .Range (2,4);

		//random direction it should move
		moveDir = UnityEngine.Random .Range (0,2)==0?-1:1 ;

		// The path assumes edges at -maxX and maxX, so minX should equal -maxX.
		float xLength = 0 ;

		//calc how far it will move
		if (moveDir ==1&& bonceTime %2==0 || moveDir ==-1&& bonceTime %2==1){
			xLength = (bonceTime -1)*2*maxX +maxX +(maxX +targetX);
		}else {
			xLength = (bonceTime -1)*2*maxX +maxX +(maxX -targetX);
		}

		//moveSpeed = (LongDis/leftTime)*2
		moveSpeed = xLength*2.0f/GlobalData.DoingStuffBounceTime;

		moveSlowSpeed = moveSpeed /GlobalData.DoingStuffBounceTime;

		//how Long it should last
		leftTime = GlobalData.DoingStuffBounceTime;


	}
}
