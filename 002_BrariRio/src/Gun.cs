/*
 * A gun takes its stats from GunDataSettings for its type, indexed by upgrade levels, then applies
 * weather and event bonuses. InitialData must run first, because it sets the category and bullet
 * prefab that firing depends on. Fire and StopFire switch effects, sounds and the _isFiring
 * intent. Update then spends energy at the fire rate and creates bullets by category: a burst of
 * spread bullets for a machine gun, one flame bullet, or a fresh laser hit. Energy refills through
 * Reload or, for machine guns, through ReloadMachineGun.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(Sprite))]
public class Gun : BaseMonoBehaviour
{
    public GunType type;

    public BulletCreater bulletCreater;

    public GameObject fireBullet;

    private GunCategory category;

    public GunBaseData gunPropertyData;

    public float fireRate = 5f;
    public float clipSize = 120f;
    public float reloadRate = 1f;
    public float ammoCost = 2f;
    public float damage = 5f;
    public float powerValue;

    public float range;

    [HideInInspector]

    private float _energy = 120f;
    /// <summary>
    /// Energy is the ammo pool. It starts equal to clipSize, and each shot removes ammoCost scaled
    /// by GamingEffectData.ammoCostPercent.
    /// </summary>
    public float energy
    {
        get { return _energy; }
        set { _energy = value; }
    }


    private bool _isReloading;
    private float _lastFireTime;

    private bool _hasStrengthen;

    private bool _isUsingTitle;


    private bool _isFiring;
    private float _offset = 5f;

    private float _fireBeginTime;

    private float _lastBulletTime;


    /// <summary>
    /// Upgrade levels by index: 0 damage, 1 fire rate, 2 reload, 3 clip size, 4 range.
    /// </summary>
    private int[] _level = new int[5];

    /// <summary>
    /// Firing is refused below this energy; SetGundata lowers it to 0 for machine guns.
    /// </summary>
    private float _minFireEnergy = 20f;

    void Awake()
    {
        _isFiring = false;
    }

    void Start()
    {

    }

    void SetGundata()
    {
        gunPropertyData = GunDataSettings.gunsData[type];

        if (GameGlobal.isTest)
        {
            // Test mode uses fixed levels: the main-gun set when position is 1, otherwise the
            // sub-gun set.
            if (gunPropertyData.position == 1)
            {
                _level = DataForTest.mainGunTestLevels;
            }
            else
            {
                _level = DataForTest.subGunTestLevels;
            }

         
         
        }
        else
        {
            _level = UserInformation.GetGunLevel((int)type);
        }

        category = gunPropertyData.category;

        damage = gunPropertyData.upgradePropertyValue[GunProperty.Damage][_level[0]];
        fireRate = gunPropertyData.upgradePropertyValue[GunProperty.Fire_Rate][_level[1]];
        clipSize = gunPropertyData.upgradePropertyValue[GunProperty.ClipSize][_level[3]];
        reloadRate = gunPropertyData.upgradePropertyValue[GunProperty.Reload][_level[2]];
        range = gunPropertyData.upgradePropertyValue[GunProperty.Range][_level[4]];
        ammoCost = gunPropertyData.ammoCost;
        _offset = gunPropertyData.offset;
        // The gun starts each battle with full energy.
        energy = clipSize;

        if (gunPropertyData.position == 1)
        {
            GunShowItemInGame.clipSize = (int)clipSize;
        }

        GamingUIControler.ShowGunEnergy(1, energy);

        if (category == GunCategory.Machine_Gun)
        {
            _minFireEnergy = 0;
        }
        else
        {
            _minFireEnergy = 20;
        }
    }
    

    public void InitialData()
    {
        SetGundata();
		bulletCreater.GetBulletPrefab(category);

        switch (category)
        {
            case GunCategory.Laser_Gun:
                damage *= GameGlobal.weatherAddition[0];
                break;
            case GunCategory.Flame_Gun:
                // Only the range above 170 is scaled: range 370 with a factor of 1.5 gives
                // 200*1.5+170 = 470.
                range = (range - 170) * GameGlobal.weatherAddition[1] + 170;
                break;
            case GunCategory.Machine_Gun:
                _offset *= GameGlobal.weatherAddition[2];
                break;
        }

        // Task 101100 gets no event damage bonus.
        if (GameGlobal.currentTaskID != 101100)
        {
            damage *= NoticeAndActivityData.damageAddPercent;
        }
        
        if (category == GunCategory.Flame_Gun)
        {
            ParticleSystem fire = fireBullet.GetComponent<ParticleSystem>();
            // The lifetime is set so particles travel about range-50 before dying. With range 470
            // and a start speed of 300, that is 1.4 s and 126 particles.
            fire.startLifetime = (range - 50) / fire.startSpeed;
            fire.maxParticles = (int)(fire.startLifetime * 90);
        }

        if (category == GunCategory.Laser_Gun)
        {
            BeamGunAnimation.instance.transform.parent = transform;
            BeamGunAnimation.instance.SetGunData(type, range);
        }

      

    }

    public void FullEnergy()
    {
        energy = clipSize;
    }

    public void Fire()
    {
        if (energy < _minFireEnergy)
        {
            SoundManager.GetInstance().Play("energy_lack");
            return;
        }

        _fireBeginTime = Time.time;

        _isFiring = true;
		// _isFiring is set before the reloading check, so a press during a reload is remembered,
		// and ReloadMachineGun resumes firing when it ends.
		if(_isReloading)
		{

            GamingUIControler.ShowReloadTips(true);

            GamingFiringControler.SetHeroAnimation(false);
			return;
		}

        GamingFiringControler.SetHeroAnimation(true);

        if (fireBullet != null)
        {
           
            fireBullet.SetActive(true);

            if (audio != null && !SoundManager.closeSound)
            {

                audio.Play();
                audio.loop = true;
         
            }

            if (fireBullet.audio != null)
            {
                
                fireBullet.audio.mute = SoundManager.closeSound;
            }
        }
        if (category == GunCategory.Machine_Gun)
        {
            GamingUIControler.ShowGunShell(true);
        }

        if (category == GunCategory.Laser_Gun)
        {
            BeamGunAnimation.instance.gameObject.SetActive(true);
        }

        // Music is lowered while firing; StopFire brings it back.
        MusicManager.GetInstance().SetMusicVolume(0.7f);
    }

    public void StopFire(bool isFiring = false)
    {
		GamingUIControler.ShowReloadTips (false);
		GamingFiringControler.SetHeroAnimation(false);
        if (fireBullet != null)
        {
            fireBullet.SetActive(false);

          

           
        }

        if (audio != null)
        {     
            audio.loop = false;
        }

        GamingUIControler.ShowGunShell(false);

        if (category == GunCategory.Laser_Gun)
        {
            BeamGunAnimation.instance.gameObject.SetActive(false);
        }

        if (category == GunCategory.Flame_Gun)
        {
            ParticleSystem fire = fireBullet.GetComponent<ParticleSystem>();
            fire.Clear();
        }

        if (category == GunCategory.Machine_Gun && energy != 0)
        {
            SoundManager.GetInstance().Play("bullet_consume");
        }

        // For machine and ground guns the caller decides whether the firing intent survives.
        // StopFire(true) hides the effects but keeps firing pending for after a reload.
        if (category == GunCategory.Machine_Gun || category == GunCategory.Ground_Gun)
        {
            _isFiring = isFiring;
        }
        else
        {
            _isFiring = false;
        }

        // Unity cannot start a coroutine on an inactive object, so the music restore is skipped
        // then.
        if (gameObject.activeInHierarchy)
        {
            StartCoroutine(MusicManager.GetInstance().MusicAppear(0.8f, 1.0f));
        }
    }


    public void Reload()
    {
        // Each call adds reloadRate*Time.deltaTime, so one call per frame regains reloadRate
        // energy per second. Energy is capped at clipSize, with a sound when the cap is reached.
        // Only the gun in position 2 shows its fill ratio here.
        if (energy < clipSize)
        {
            energy += reloadRate * Time.deltaTime;

            if (energy >= clipSize)
            {
                SoundManager.GetInstance().Play("energy_full");
                energy = clipSize;
            }

            if (gunPropertyData.position == 2)
            {
                GamingUIControler.ShowGunEnergy(2, energy / clipSize);
            }
        }	
    }

    public void PlayEquipSound()
    {
        switch (category)
        {
            case GunCategory.Machine_Gun:
                SoundManager.GetInstance().Play("equip_mg");
                break;
            case GunCategory.Flame_Gun:
                SoundManager.GetInstance().Play("equip_fg");
                break;
            case GunCategory.Laser_Gun:
                SoundManager.GetInstance().Play("equip_lg");
                break;
        }
    }
    
    void Update()
    {
        // Not enough energy for one more shot.
        if (energy < ammoCost && !_isReloading)
        {
           
            if(category ==  GunCategory.Machine_Gun)
            {
                SoundManager.GetInstance().Play("gun_reload");
                GamingUIControler.ShowGunReload(reloadRate);
            }

            if (category == GunCategory.Flame_Gun)
            {
                // The flame is stopped only after its last particles have outlived their lifetime
                // since the last shot.
                if (Time.time - _lastFireTime > fireBullet.GetComponent<ParticleSystem>().startLifetime)
				{
					StopFire();
				}
            }
            else if (category == GunCategory.Laser_Gun)
            {
                StopFire();
            }
            else
            {
                // Other categories keep their firing intent.
                StopFire(true);
            }                       
        }

		// Shots are spaced 1/(fireRate*fireRatePercent) seconds apart: fireRate 5 with a percent
		// of 1 gives a shot every 0.2 s.
		if(_isFiring && energy >= ammoCost && Time.time - _lastFireTime > 1.0f / (fireRate * GamingEffectData.fireRatePercent))
		{        
			energy -= ammoCost * GamingEffectData.ammoCostPercent;

			bulletCreater.V = transform.up;
            
            if (category == GunCategory.Machine_Gun)
            {
                GamingUIControler.ShowGunEnergy(1, energy);
                // A machine-gun shot becomes ammoCost bullets fired 0.05 s apart.
                StartCoroutine(CoroutineOnMulShot());			
            }
            else if (category == GunCategory.Flame_Gun)
            {
                // Range is passed as the flame's reach (specialValue).
                bulletCreater.CreateBullet().GetComponent<Bullet>().InitialBulletData(damage, range);
                GameGlobal.bulletAmount++;
            }
            else if (category == GunCategory.Laser_Gun)
            {
                // The laser reuses the beam's single bullet; re-initialising it allows one more
                // hit.
                BeamGunAnimation.instance.bullet.InitialBulletData(damage, range);

                GameGlobal.bulletAmount++;
                
                SoundManager.GetInstance().Play("bullet_lg");
            }


            _lastFireTime = Time.time;
		}		
    }

    public IEnumerator ReloadMachineGun()
    {
        if(category == GunCategory.Machine_Gun)
        {
            _isReloading = true;
            StopFire(true);
            // Here reloadRate is a wait in seconds, while Reload treats it as energy per second.
            yield return new WaitForSeconds(reloadRate);
            _isReloading = false;
            energy = clipSize;
            GamingUIControler.ShowGunEnergy(1, clipSize);

            if (_isFiring)
            {
                GamingFiringControler.SetHeroAnimation(true);
                Fire();
            }
        }
    }


    private void CreateOneBullet()
    {
        // Fast guns play a gatling sound per bullet. PlaySound skips the same guns, so each shot
        // gets only one of the two sounds.
        if (type == GunType.Salvation || fireRate > 5.0f)
        {
            SoundManager.GetInstance().Play("bullet_gatling", 0.8f);
        }

        // Random spread in degrees, applied as a rotation about z after the creator is aligned
        // with the gun.
        float offset = Random.Range(-_offset, _offset);

        bulletCreater.V = transform.up;
        bulletCreater.transform.up = transform.up;
        
        bulletCreater.transform.Rotate(new Vector3(0, 0, offset));
        
        bulletCreater.CreateBullet().GetComponent<Bullet>().InitialBulletData(damage, range, type);
        GameGlobal.bulletAmount++;
    }

    IEnumerator CoroutineOnMulShot()
    {
       PlaySound();

        if (Time.time - _lastBulletTime > 0.3f)
        {
            _lastBulletTime = Time.time;
        }
        
        StartCoroutine(MoveGun());

        int cnt = 0;
		// ammoCost is a float, so a fractional cost rounds the bullet count up: 2.5 fires 3
		// bullets.
		while ( cnt < ammoCost )
        {
            CreateOneBullet();
            yield return new WaitForSeconds(0.05f);
            cnt++;			
        }        
    }

    private void PlaySound()
    {
        if (type == GunType.Salvation || fireRate > 5.0f)
            return;

        // Only costs of 1, 2 and 3 have a shot sound.
        if (ammoCost == 1)
        {
            SoundManager.GetInstance().Play("bullet_1", 0.8f);
        }
        else if (ammoCost == 2)
        {
            SoundManager.GetInstance().Play("bullet_2", 0.8f);
        }
        else if (ammoCost == 3)
        {
            SoundManager.GetInstance().Play("bullet_3", 0.8f);
        }
    }

    /// <summary>
    /// Recoil: the gun steps back 4 units along up for two frames. Each forward step is then
    /// followed by two frames and a snap to local (0, 50, 0).
    /// </summary>
    IEnumerator MoveGun()
    {
        for (int i = 0; i < 2; i++)
        {
            transform.position -= 4 * transform.up;

            yield return 0;
        }

        for (int i = 0; i < 2; i++)
        {
            transform.position += 4 * transform.up;

            yield return 0;
            yield return 0;

            transform.localPosition = new Vector3(0, 50, 0);
        }
    }

    public static int GetGunCategoryByID(int id)
    {
        // Integer math takes the hundreds digit minus one: id 1203 gives 203/100 = 2, minus 1 = 1.
        return id % 1000 / 100 - 1;
    }
}
