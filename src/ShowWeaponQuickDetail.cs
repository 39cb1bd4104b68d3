/*
 * When pressed, finds the first hero in the player's hero list whose weapon is this weaponData.
 * Outside a started fight, it shows that hero's detail and equipment shine. If a fight has started
 * or no hero holds the weapon, it plays a wrong-click sound instead.
 */
using UnityEngine;

public class ShowWeaponQuickDetail : MonoBehaviour {
	public ReWeaponData weaponData;
	public bool suitPos;
	public void OnPress (bool bpress ){
		if (bpress) {
			HeroData chooseHeroData = null;
			for (int i = 0;i < RePlayer.Instance.PlayerData.heros.Count; i++) {
				if(RePlayer.Instance.PlayerData.heros[i].weapon == weaponData){
					chooseHeroData = RePlayer.Instance.PlayerData.heros[i];
					break;
				}				
			}
			if(FightController.Instance.fightState != FightState.fightStarted && chooseHeroData != null){
				// Detail and backup-grid handling run only when switching heroes, but the shine is
				// shown on every accepted press.
				if(RePlayer.Instance.nowShowHero != chooseHeroData){
					RePlayer.Instance.ShowHeroDetail(chooseHeroData);
					// The backup grid is opened only while it is hidden, so a second press never
					// toggles it back.
					if(!HeroList.Instance.backupGrid.activeInHierarchy  && RePlayer.Instance.PlayerData.backup.Contains(chooseHeroData)){
						HeroList.Instance.ShowBackupButtonClicked();
					}
				}
				RePlayer.Instance.ShowEquipmentShine(0);
			}else{
				NGUITools.PlaySound(Resources.Load("Sound/WrongClick") as AudioClip);
			}
		}

	}
}
