/*
 * Fills the numbered child sprites of a face prefab from a hero's face IDs and tints them all by
 * whether the hero is dead.
 */
using UnityEngine;

public class HeroFaceController : MonoBehaviour {

	public HeroData nowshowHeroData; 

	/// <summary>
	/// Child i gets the sprite sex prefix + FaceTypeName[i] + faceID[i], and part 6 has no sex
	/// prefix. Hidden parts are switched back on. The child named -1 takes part 7's name plus "-1"
	/// if the face atlas has that sprite, and other indices clear it.
	/// </summary>
	public void GenerateHeroFace(HeroData heroData){
		nowshowHeroData = heroData;
		for (int i = 0; i < heroData.heroFaceData.faceID.Count; i++) {
						string sexStr = (i == 6 ? string.Empty : heroData.sex == 0 ? "男" : "女");
						string spriteStr = sexStr + GlobalData.FaceTypeName [i] + heroData.heroFaceData.faceID [i];
						if (!transform.Find ("" + i).gameObject.activeInHierarchy) {
								transform.Find ("" + i).gameObject.SetActive (true);
						}
						transform.Find ("" + i).GetComponent<UISprite> ().spriteName = spriteStr;
						if (i == 7 && RePrefabController.Instance.faceAtlas.GetSprite (spriteStr + "-1") != null) {
								transform.Find ("-1").GetComponent<UISprite> ().spriteName = spriteStr + "-1";
						} else {
								transform.Find ("-1").GetComponent<UISprite> ().spriteName = string.Empty;
						}
				}
		// Dead heroes are tinted fully black, overlay included. Living heroes get white restored, so a
		// reused face drops any earlier black tint.
		Color tint = nowshowHeroData.dead ? Color.black : Color.white;
		for(int i=0;i<heroData.heroFaceData.faceID.Count;i++){
			transform.Find(""+i).GetComponent<UISprite>().color = tint;
		}
		transform.Find("-1").GetComponent<UISprite>().color = tint;
	}
}
