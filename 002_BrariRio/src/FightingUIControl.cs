/*
 * Battle HUD that slides its panels in from off screen when shown and slides the level name away
 * when a boss or reward wave appears. Child panels are found by name on first use and cached.
 */
using UnityEngine;

public class FightingUIControl : MonoBehaviour {

	GameObject _bottom;
	GameObject bottom{
		get{
			if(_bottom == null){
				_bottom = transform.Find ("Bottom").gameObject;
			}
			return _bottom;
		}
	}

	GameObject _gunBulletEnery;
	GameObject gunBulletEnery{
		get{
			if(_gunBulletEnery == null){
				_gunBulletEnery = transform.Find ("GunBulletEnergy").gameObject;
			}
			return _gunBulletEnery;
		}
	}
	
	GameObject _heroBoard;
	GameObject heroBoard{
		get{
			if(_heroBoard == null){
				_heroBoard = transform.Find ("HeroBoard").gameObject;
			}
			return _heroBoard;
		}
	}

	GameObject _resourceBar;
	GameObject resourceBar{
		get{
			if(_resourceBar == null){
				_resourceBar = transform.Find ("TopBar").gameObject;
			}
			return _resourceBar;
		}
	}

	GameObject _levelName;
	GameObject levelName{
		get{
			if(_levelName == null){
				_levelName = transform.Find ("LevelName").gameObject;
			}
			return _levelName;
		}
	}

	/// <summary>
	/// MoveBy is relative, so each call lifts the label another 56 units; after Show it goes from y
	/// 228 to 284.
	/// </summary>
	public void HideLevelName(){
		iTween.MoveBy(levelName,iTween.Hash("y",56,"easetype",iTween.EaseType.easeOutCubic,"time",0.7f));
	}


	/// <summary>
	/// Each panel is first put at a fixed off-screen spot, then moved by a relative offset over 0.7
	/// s, so the end points are: bottom y 0, energy x 395, hero board x -263, top bar x 0, level
	/// name y 228. Without the reset, repeated calls would drift.
	/// </summary>
	public void Show(){
		gameObject.SetActive(true);
		bottom.transform.localPosition = new Vector3(0,-200,0);
		gunBulletEnery.transform.localPosition = new Vector3(600,100,0);
		heroBoard.transform.localPosition = new Vector3(-600,204,0);
		resourceBar.transform.localPosition = new Vector3(300,0,-3);
		levelName.transform.localPosition = new Vector3(0,290,0);
		iTween.MoveBy(bottom,iTween.Hash("y",200,"easetype",iTween.EaseType.easeOutCubic,"time",0.7f));
		iTween.MoveBy(gunBulletEnery,iTween.Hash("x",-205,"easetype",iTween.EaseType.easeOutCubic,"time",0.7f));
		iTween.MoveBy(heroBoard,iTween.Hash("x",337,"easetype",iTween.EaseType.easeOutCubic,"time",0.7f));
		iTween.MoveBy(resourceBar,iTween.Hash("x",-300,"easetype",iTween.EaseType.easeOutCubic,"time",0.7f));
		iTween.MoveBy(levelName,iTween.Hash("y",-62,"easetype",iTween.EaseType.easeOutCubic,"time",0.7f));
	}
	
	void Awake(){
		BossControl.delegateShowBoss += HideLevelName;
		WaveTipsControl.delegateShowRewardZombieWave += HideLevelName;
	}
	
	void OnDestroy(){
		BossControl.delegateShowBoss -= HideLevelName;
		WaveTipsControl.delegateShowRewardZombieWave -= HideLevelName;
	}	
}
