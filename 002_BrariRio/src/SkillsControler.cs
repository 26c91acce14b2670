/*
 * Skill button and energy bar for the hero's special skill. Energy is a static pool capped at the
 * level's maximum; Update shows the button once it is full. A click fires the hero's skill,
 * empties the pool and hides the button. The class also runs timed buffs: a gun boost, and a
 * protection cover counted so overlapping covers stack.
 */
using UnityEngine;
using System.Collections;

public class SkillsControler : MonoBehaviour
{
	public static int FullEnergy = 100;
	private static float _energyAmount;

	public static float energyAmount
	{
		get
		{
			return _energyAmount;
		}
		set
		{
			// Values at or above the cap are stored as the cap: with FullEnergy 100, setting 130
			// stores 100.
			_energyAmount = value>=FullEnergy? FullEnergy:value;
		}
	}

	public Hero hero;
	public TouchableObject skillButton;
	public GameObject skillButtonWrapper;
	public GameObject skillButtonCenter;
	public GameObject fullLight;
	public SpriteAnimation lightAnimation;
	public SpriteAnimation smokeAnimation;
	[HideInInspector]
	public GameObject prefabRocket;
	[HideInInspector]
	public GameObject addLifeAnimation;
	[HideInInspector]
	public GameObject helicopters;
	[HideInInspector]
	public SpriteAnimation protectAnimation;
	
	public GameObject gunStrengthenAnimation2;

	void Awake()
	{
		// The cap is set from the level before energy is reset, as the setter clamps against it.
		FullEnergy = GamingLevelData.currentLevelData.energyMax;

		energyAmount = 0;
		skillButton.SetClickEvent(()=>{
			StartCoroutine(hero.SkillFire());
			energyAmount = 0;
			StartCoroutine(HideButton());
			fullLight.SetActive(false);
			_isFull = false;
		});

		// "begin" chains into "fire"; "end" hides the light.
		lightAnimation.delegateSequenceEnd = (string obj) =>
		{
			if(obj == "begin")
			{
				lightAnimation.Play("fire");
			}
			else if(obj == "end")
			{
				lightAnimation.gameObject.SetActive(false);
			}
		};
		
		smokeAnimation.delegateSequenceEnd = (string obj) =>
		{
			smokeAnimation.gameObject.SetActive(false);
		};
	}

	bool _isFull = false;
	float _percent;

	void Update()
	{
		_percent = energyAmount / FullEnergy;
		if(_percent > 1)
		{
			_percent = 1;
		}
		// _isFull makes this run once per fill; the click handler clears it.
		if(_percent == 1 && !_isFull)
		{
			_isFull = true;
			fullLight.SetActive(true);
			StartCoroutine(ShowButton());
		}
	}

	IEnumerator ShowButton()
	{
		// Skipped if the centre is already visible.
		if(!skillButtonCenter.gameObject.activeSelf)
		{
			SoundManager.GetInstance().Play("elec", 1);
			
			skillButtonCenter.gameObject.SetActive(true);
			skillButton.isTouchAble = true;
			
			skillButtonCenter.transform.localRotation = Quaternion.Euler(new Vector3(90,0,0));
			skillButtonCenter.transform.localRotation = Quaternion.Euler(new Vector3(0,0,20));
			iTween.RotateTo(skillButtonCenter, iTween.Hash("rotation",new Vector3(0,0,0),"time",0.5f,"easetype",iTween.EaseType.easeOutBack));
			yield return new WaitForSeconds(0.6f);
			
			// tutorial
			if(TutorialsControler.GetCurrentStep() == 5)
			{
				// Step 5 of the tutorial pauses time until its small tutorial is closed.
				GameGlobal.SetTimeScale(false);

				TutorialsControler.ShowSmallTutorial(5, 2, PersonType.COMMANDER, skillButton.rectangle, () =>
				{
					GameGlobal.SetTimeScale(true);
				}, false);
			}
			
			iTween.ShakePosition(skillButton.gameObject,iTween.Hash("x",2,"y",2,"looptype",iTween.LoopType.pingPong));
			iTween.ShakePosition(skillButtonWrapper.gameObject , iTween.Hash("x",-2, "y",-2,"looptype",iTween.LoopType.pingPong));
			yield return 0;
		}
	}
	
	IEnumerator HideButton()
	{
		// Stops the endless shake tweens started in ShowButton before rotating the centre away.
		iTween.Stop(skillButton.gameObject);
		iTween.Stop(skillButtonWrapper.gameObject);
		skillButton.isTouchAble = false;
		iTween.RotateTo(skillButtonCenter,iTween.Hash("rotation",new Vector3(0,0,20),"time",0.5f,"easetype",iTween.EaseType.easeOutBack));
		yield return new WaitForSeconds(0.5f);
		skillButtonCenter.SetActive(false);
	}
	
	public IEnumerator SkillFire()
	{
		//analysis
		DataAnalysis.UseSkill();
		UserInformation.AddAchievement(AchievementType.SkillCount,1);
		ComboViewer.GetInstance().EnergyConsume(5);

		//fire
		lightAnimation.gameObject.SetActive(true);
		smokeAnimation.gameObject.SetActive(true);
		lightAnimation.Play("begin");
		BackgroundController.Shake();
		smokeAnimation.Play();
		yield return new WaitForSeconds(5);
		lightAnimation.Play("end");
	}
	
	public void ProtectOpen()
	{
		StartCoroutine(ProtectiveCover(3));
	}

	IEnumerator SkillOfGunMan()
	{
		SoundManager.GetInstance().Play("title_skill_gun", 1);
		hero.StrenthenGun();
		gunStrengthenAnimation2.SetActive(true);
		gunStrengthenAnimation2.particleSystem.Play();
		// Damage is set to 10 and fire rate multiplied by 10 for 5 s with no ammo cost; afterwards
		// both are divided by 10, so damage ends at 1.
		GamingEffectData.damagePercent = 10;
		GamingEffectData.ammoCostPercent = 0;
		GamingEffectData.fireRatePercent *= 10;
		yield return new WaitForSeconds(5);
		GamingEffectData.ammoCostPercent = 1;
		GamingEffectData.damagePercent /= 10;
		GamingEffectData.fireRatePercent /=10;
		gunStrengthenAnimation2.SetActive(false);
	}
	
	int _protectCount;

	/// <summary>
	/// Counter example: covers at 0 s and 2 s, each 3 s, leave the count at 1 at 3 s, so protection
	/// lasts until 5 s.
	/// </summary>
	public IEnumerator ProtectiveCover(float time = 3)
	{
		_protectCount ++;
		Hero.isProtected = true;
		yield return new WaitForSeconds(time);
		_protectCount --;
		if(_protectCount <= 0)
		{
			Hero.isProtected = false;
		}
	}

}
