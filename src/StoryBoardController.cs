/*
 * Plays an intro comic made of Spine panels. Each click shows the next panel once the current one
 * has finished, and the Load scene loads after the last panel. Each shown panel's Spine events go
 * to ComicHandleEvent, which turns them into sound cues.
 */
using UnityEngine;
using System.Collections.Generic;
using Spine.Unity;

public class StoryBoardController : MonoBehaviour {

	public List <GameObject > animSprite ;
	public List <AudioClip > comicSound ;
	public List <float > comicSoundVolumn ;

	public int nowAnimCount ;
	public bool finished ;

	public GameObject skipButton ;
	public GameObject backgroundSound ;
	public GameObject fireSound ;

	// Use this for initialization
	void Start () {
		if (GameObject .Find ("NewStart")!=null ){
			NewGameData.Instance.StartAnimPlayed = true ;
		}
		// The skip button appears only after an earlier playthrough has saved StartAnimSeen.
		if (ReGameDataController.playerPrefData.playerPrefData.GetInt ("StartAnimSeen")==1){
			skipButton.SetActive (true);
		}else{
			skipButton.SetActive (false);
		}


		animSprite [0].SetActive (true);
		// Queuing an empty animation lets track 0 clear when the panel ends, which is what Update
		// waits for.
		animSprite [0].GetComponent <SkeletonAnimation >().AnimationState .AddEmptyAnimation (0,0,0);
		animSprite [0].GetComponent <SkeletonAnimation >().state.Event += ComicHandleEvent ;
	}
	
	void ComicHandleEvent(Spine.TrackEntry trackEntry, Spine.Event e) 
	{

		if ( e.data.name .Contains ("Comicsound")){
			// For names like Comicsound3, the number after the prefix is the index into both
			// comicSound and comicSoundVolumn; null clips are skipped.
			if (comicSound [int.Parse  ( e.data.name .Replace ("Comicsound","") )]!=null ){
				NGUITools.PlaySound (comicSound [int.Parse  ( e.data.name .Replace ("Comicsound","") )],comicSoundVolumn [int.Parse  ( e.data.name .Replace ("Comicsound","") )]);
			}

			if (e.data.name =="Comicsound3"){
				backgroundSound .GetComponent <AudioSource >().volume = 0.6f ;
			}
			if (e.data.name =="Comicsound9"){
				backgroundSound .GetComponent <AudioSource >().volume = 0.9f ;
			}
			if (e.data.name =="Comicsound17"){
				fireSound .GetComponent <AudioSource >().Play () ;
			}
			if (e.data.name =="Comicsound24"){
				fireSound .GetComponent <AudioSource >().volume = 0.4f ;
			}
		}else{
			NGUITools.PlaySound (Resources .Load ("Sound/WeaponBluntAtk_01")as AudioClip ,0.25f  );
		}

	}


	// Update is called once per frame
	void Update () {

		// Clicks are read only while track 0 is empty, so they are ignored during a panel's
		// animation.
		if (animSprite [nowAnimCount ].GetComponent <SkeletonAnimation >().AnimationState.GetCurrent (0)==null ){
			if (finished ){
				Skip () ;
			}


			else if( Input.GetMouseButtonDown(0  ))
			{
				// The last panel doesn't advance: the click sets finished, and on the next frame
				// Update calls Skip.
				if (nowAnimCount ==animSprite .Count  -1 ){
					finished = true  ;
					ReGameDataController.playerPrefData.playerPrefData.SetKey ("StartAnimSeen",1  );
					skipButton.SetActive (false);
				}else{
					animSprite [nowAnimCount ].SetActive (false );
					
					nowAnimCount ++ ;
					animSprite [nowAnimCount ].SetActive (true );
					
					animSprite [nowAnimCount ].GetComponent <SkeletonAnimation >().state.Event += ComicHandleEvent ;
					
					animSprite [nowAnimCount ].GetComponent <SkeletonAnimation >().AnimationState .AddEmptyAnimation (0,0,0);
					
				}
				
				NGUITools .PlaySound (Resources .Load ("Sound/Paper")as AudioClip );
				
			}
			
		}
			
	}

	

	public void Skip(){
		finished = true ;
		UnityEngine.SceneManagement .SceneManager .LoadScene ("Load");
	}
}
