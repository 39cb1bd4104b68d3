/*
 * When clicked and available, adds talentChoiceID to the hero currently shown, replays the scale
 * tween and plays a success sound; otherwise it plays an error sound.
 */
using UnityEngine;

public class TalentStarController : MonoBehaviour {

	public int talentID = 0 ;
	public int talentChoiceID = 0 ;
	public bool available = false ;


	public void TalentStarClicked(){
		if (available ){

			RePlayer .Instance .nowShowHero .AddTalent (talentChoiceID  );

			GetComponent <TweenScale >().ResetToBeginning ();
			GetComponent <TweenScale >().Play ();

			NGUITools .PlaySound (Resources .Load ("Sound/BigSuccess")as AudioClip );
		}else {
			NGUITools .PlaySound (Resources .Load ("Sound/WrongClick")as AudioClip );
		}
	}
}
