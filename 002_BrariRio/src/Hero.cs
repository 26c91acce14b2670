/*
 * Drives the player's hero: it builds the main and sub guns from the user's saved gun ids, tracks
 * life, and shows damage feedback such as the blood overlay, the damage layers and hit flashes. It
 * also plays the car's skill sequence. Awake subscribes `GetHurt`, `ChangeGun`, `Reload` and
 * `SetBulletShells` to static `GamingUIControler` delegates, and `OnDestroy` unsubscribes them.
 * Several coroutines started in Awake and Start run for the object's whole life and poll `life` to
 * switch effects on and off. `_usingGunPosition` selects which of the two guns `currentGun`
 * returns, so every gun call follows the current choice.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GAF.Core;
using Random = UnityEngine.Random;

public class Hero : MonoBehaviour {

    public SkillsControler skillsWrapper;

    public GameObject bodyImage;
    public GameObject carWrapper;
    public GameObject carSkillHead;
    public Sprite gunStrengthenBar;
    public GameObject changeGunAnimation;
    public GameObject[] beAttackedAnimation;
    public GameObject bodyWrapper;
    public GameObject beHurtEffect;

    public SpriteAnimation[] beAttackedLight = new SpriteAnimation[6];
    public SpriteAnimation heroAppearParticle;
    public ParticleSystem bulletShells;
    public GameObject beamGunAnimation;

    public Mask blackMask;
    
    private Gun mainGun;
    private Gun subGun;

    public float lifeMax = 100;
    public float life = 100;

    private GAFMovieClip _body;
    private GAFMovieClip _car;
    /// <summary>
    /// Resolves the GAF clip from `bodyImage` on first access and caches it, so Awake can use it
    /// before any other setup.
    /// </summary>
    public GAFMovieClip body
    {
        get
        {
            if (_body == null)
            {
                _body = bodyImage.GetComponent<ZEOGAFCreator>().clip;
            }
            return _body;
        }
    }
    public GAFMovieClip car
    {
        get
        {
            if (_car == null)
            {
                _car = carWrapper.GetComponent<ZEOGAFCreator>().clip;              
            }
            return _car;
        }
    }

    /// <summary>
    /// Static, so it is shared by every Hero; while true, `GetHurt` ignores positive damage.
    /// `SkillFire` sets it during the skill intro and Awake resets it.
    /// </summary>
    public static bool isProtected = false;

    private GunPosition _usingGunPosition;
    /// <summary>
    /// Returns `mainGun` only when the position is Main; any other value yields `subGun`, which may
    /// be null if its prefab was missing.
    /// </summary>
    private Gun _usingGun {
        get {
            if (_usingGunPosition == GunPosition.Main) {
                return mainGun;
            } 
            return subGun;
        }
    }
    /// <summary>
    /// Time of the last hit-flash check in `Update`, used to space flashes at least 0.41 s apart.
    /// </summary>
    private float _t;
    /// <summary>
    /// Static flag that `GetHurt` sets and `Update` consumes, so several hits inside one 0.41 s
    /// window produce a single flash.
    /// </summary>
    private static bool _beAttack;

    void Awake()
    {
        body.settings.wrapMode = GAFWrapMode.Loop;
        car.settings.wrapMode = GAFWrapMode.Loop;
        car.settings.targetFPS = 25;
        car.setSequence("idle", true);
        // When a non-looping car sequence whose name contains "recover" ends, the car goes back to
        // the looping idle sequence; this closes the skill animation that `SkillFire` ends with
        // "recover".
        car.delegateOnceEnd = (name) =>
        {
            if (name.Contains("recover"))
            {
                car.setSequence("idle", true);
                car.settings.wrapMode = GAFWrapMode.Loop;
            }
        };

        _beAttack = false;
        _usingGunPosition = GunPosition.Main;
        Hero.isProtected = false;

        _t = Time.time;
        StartCoroutine(ShowBeHurtBlood());

        for (int i=0; i<beAttackedLight.Length; i++)
        {
            // Copies the loop counter so each lambda captures its own slot; capturing `i` directly
            // would make every callback use the final value, which is out of range.
            int index = i;
            beAttackedLight[index].delegateSequenceEnd = (a) =>
            {
                beAttackedLight[index].ToNextFrame();
                beAttackedLight[index].gameObject.SetActive(false);
            };
        }

        // These static subscriptions must be removed in `OnDestroy`; otherwise the delegates keep
        // calling into a destroyed hero.
        GamingUIControler.delegateOnShowShell += SetBulletShells;
        GamingUIControler.delegateOnHeroHurt += GetHurt;
        GamingUIControler.delegateOnChangeGun += ChangeGun;
        GamingUIControler.delegateOnReload += Reload;
    }

    void Start()
    {
        // Runs in Start, after Awake has already started `ShowBeHurtBlood`, so the field defaults
        // of 100 apply until this point.
        lifeMax = UserInformation.life;
        life = lifeMax;

        initialGuns();

        StartCoroutine(PlayAnimationBeAttack());
    }
    
    void initialGuns() {
        mainGun = CreateGun(UserInformation.mainGunId);
        subGun = CreateGun(UserInformation.secondaryGunId);

        // Passing false short-circuits before `currentGun` is read, so this is safe even when a
        // gun failed to load.
        SetBulletShells(false);
        if (subGun != null) {
            subGun.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Raises the head one unit every 0.015 s from y -80 to -58, which is 22 steps or about 0.33 s,
    /// then snaps it to the exact end position.
    /// </summary>
    private IEnumerator HeadAppear()
    {
        carSkillHead.SetActive(true);
        carSkillHead.transform.localPosition = new Vector3(0, -80, -120);

        while (carSkillHead.transform.localPosition.y < -58)
        {
            carSkillHead.transform.localPosition += new Vector3(0, 1, 0);
            yield return new WaitForSeconds(0.015f);
        }
        carSkillHead.transform.localPosition = new Vector3(0, -58, -120);
    }

    /// <summary>
    /// Reverse of `HeadAppear`: it lowers the head back to -80 and then hides it.
    /// </summary>
    private IEnumerator HeadDisappear()
    {
        while (carSkillHead.transform.localPosition.y > -80)
        {
            carSkillHead.transform.localPosition += new Vector3(0, -1, 0);
            yield return new WaitForSeconds(0.015f);
        }
        carSkillHead.transform.localPosition = new Vector3(0, -80, -120);
        carSkillHead.SetActive(false);
    }
    
    /// <summary>
    /// Returns null and logs an error when no prefab exists for the id. Otherwise it parents the
    /// gun under `bodyWrapper`, 50 units up, and initialises its data.
    /// </summary>
    Gun CreateGun(int gunID) {
        Object tempObject = GunDataSettings.GetGunPrefab(gunID);

        if (tempObject == null) {
            Debug.LogError("Gun not exist:" + gunID);
            return null;
        }
        GameObject tempGun = Instantiate(tempObject) as GameObject;

        tempGun.transform.parent = bodyWrapper.transform;
        tempGun.transform.localPosition = new Vector3(0, 50, 0);

        Gun g = tempGun.GetComponent<Gun>();
        g.InitialData();

        return g;
    }

    /// <summary>
    /// Skill sequence: the hero is protected and zombies are slowed while the screen darkens and
    /// the car changes form. Protection ends before the bullet phase. Bullets fire every 0.34 s
    /// while 5 s of budget lasts: t runs 5, 4.66 … 0.24, −0.1, which gives 15 bullets. The car then
    /// plays "recover" and the gun and body come back.
    /// </summary>
    public IEnumerator SkillFire() {
        SoundManager.GetInstance().Play("skill_begin");

        Hero.isProtected = true;
        blackMask.transform.localPosition = new Vector3(0, 0, -90);
        blackMask.FadeInAnimation(0.5f, 0, 0.7f);

        StartCoroutine(ZombieSystemManager.instance.SlowAllZombies(2));

        bodyWrapper.transform.eulerAngles = new Vector3(0,0,0);

        heroAppearParticle.gameObject.SetActive(true);
        heroAppearParticle.Play();

        // The gun is hidden for the whole skill and shown again at the end; `SetBulletShells`
        // checks this visibility.
        currentGun.gameObject.SetActive(false);

        car.setSequence("variant", true);
        car.settings.wrapMode = GAFWrapMode.Once;
        yield return new WaitForSeconds(0.5f);

        body.gameObject.SetActive(false);

        yield return StartCoroutine(HeadAppear());

        yield return new WaitForSeconds(0.5f);

        Hero.isProtected = false;

        StartCoroutine(skillsWrapper.SkillFire());

        blackMask.FadeInAnimation(0.5f, 0.1f, 0.3f);
        blackMask.transform.localPosition = new Vector3(0, 0, 50);


        BulletCreater _bulletCreater = skillsWrapper.GetComponent<BulletCreater>();
        float t = 5f;

        SoundManager.GetInstance().Play("skill_bullet");
        while (t > 0) {
            t -= 0.34f;
            _bulletCreater.CreateBullet().GetComponent<Bullet>().InitialBulletData(0, 0);
            yield return new WaitForSeconds(0.34f);
        }

        StartCoroutine(HeadDisappear());
        car.setSequence("recover", true);
        SoundManager.GetInstance().Play("skill_end");
        car.settings.wrapMode = GAFWrapMode.Once;
        
        blackMask.FadeOutAnimation(0.5f);
        yield return new WaitForSeconds(0.5f);

        currentGun.gameObject.SetActive(true);

        body.gameObject.SetActive(true);
        blackMask.gameObject.SetActive(false);
    }

    /// <summary>
    /// 打击弹药增强
    /// </summary>
	public void StrenthenGun() {
        changeGunAnimation.transform.parent = currentGun.transform;
        StartCoroutine(GunStrengthenCorutine());
    }

    /// <summary>
    /// Adds 1 life every 3 s while below `lifeMax` and clamps at `lifeMax`.
    /// </summary>
    private IEnumerator RecoverLifeCorutine() {
        while(true) {
            if (life < lifeMax) {
                life += 1;
                if (life >= lifeMax) {
                    life = lifeMax;
                }
            }
            yield return new WaitForSeconds(3);
        }
    }

    private void Reload(float t)
    {
        StartCoroutine(mainGun.ReloadMachineGun());
    }

    /// <summary>
    /// Shells appear only when asked for and the current gun is active in the hierarchy, so they
    /// stay hidden while `SkillFire` has the gun disabled.
    /// </summary>
    private void SetBulletShells(bool isVisible) {
        if (isVisible && currentGun.gameObject.activeInHierarchy) {
            bulletShells.gameObject.SetActive(true);
        } else {
            bulletShells.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Positive damage can play a hit sound 30% of the time, even while protected. It then reduces
    /// life, clamps it at 0 and flags game over. Zero or negative damage heals instead: −10 at
    /// 95/100 gives 105, which is clamped to 100. In both cases the bar is set to `life / lifeMax`,
    /// for example 80/100 → 0.8.
    /// </summary>
    private void GetHurt(float damage)
    {
        if (damage > 0)
        {
            if (Random.Range(0f, 1f) < 0.3f && !GameFlag.isGameOver)
            {
                SoundManager.GetInstance().Play("hit_hero", 0.5f);
            }
            if (Hero.isProtected)
                return;

            _beAttack = true;

            life -= damage;
            if (life <= 0)
            {
                life = 0;
                GameFlag.gameOverByLife = true;
            }
        }
        else
        {
            life -= damage;
            if (life > lifeMax)
            {
                life = lifeMax;
            }
        }

        HeroBloodControl.SetBloodBar(life / lifeMax);
    }

    /// <summary>
    /// Restores full life, clears the life-based game-over flag and resumes time. It also opens the
    /// skill protection and refills the energy of the gun in use.
    /// </summary>
    public void Revive()
    {
        GameGlobal.SetTimeScale(true);
        skillsWrapper.ProtectOpen();

        life = lifeMax;
        HeroBloodControl.SetBloodBar(life / lifeMax);
        GameFlag.gameOverByLife = false;

        _usingGun.FullEnergy();
    }

    /// <summary>
    /// Does nothing without a sub gun. `_usingGun` follows `_usingGunPosition`, so the gun hidden
    /// before the flip is the old one and the gun shown after it is the new one.
    /// </summary>
    public void ChangeGun() { 
        if (subGun == null) {
            return;
        }

        changeGunAnimation.gameObject.SetActive(true);
        changeGunAnimation.particleSystem.Emit(3);

        _usingGun.StopFire(false);

        _usingGun.gameObject.SetActive(false);

        if (_usingGunPosition == GunPosition.Main) {
            _usingGunPosition = GunPosition.Second;
        } else {
            _usingGunPosition = GunPosition.Main;
        }

        _usingGun.gameObject.SetActive(true);

        _usingGun.PlayEquipSound();
    }

    /// <summary>
    /// Shrinks the bar's visible part from full width to nothing over about 5 s in 0.1 s steps. For
    /// example, 2.5 s left gives `Part` width 0.5.
    /// </summary>
    private IEnumerator GunStrengthenCorutine() {
        gunStrengthenBar.gameObject.SetActive(true);
        gunStrengthenBar.transform.localPosition = new Vector3(0, 60, -3);
        float time = 5;
        float leftTime = time;
        while (leftTime > 0) {
            gunStrengthenBar.meshWrapper.Part = new Rect(0, 0, leftTime/time, 1);
            leftTime -= 0.1f;
            yield return new WaitForSeconds(0.1f);
        }
        gunStrengthenBar.gameObject.SetActive(false);
    }

    public Gun currentGun
    {
        get { return _usingGun; }
    }
    
    /// <summary>
    /// Flashes one random light from slots 0–5, which needs `beAttackedLight` to have at least 6
    /// entries. Below 40% life the car blinks red; otherwise it turns slightly transparent for 0.2
    /// s.
    /// </summary>
    private IEnumerator BeAttackAnimation() {
        int index = Random.Range(0, 6);
        beAttackedLight[index].gameObject.SetActive(true);
        if (life < 0.4 * lifeMax) {
            car.SetRedColor(true);
            yield return new WaitForSeconds(0.2f);
            car.SetRedColor(false);
            yield return new WaitForSeconds(0.2f);
        } else {
            StartCoroutine(PlayWhiteLight());
            car.SetColor(new Color(1f, 1f, 1f, 0.8f));
            yield return new WaitForSeconds(0.2f);
            car.SetColor(new Color(1f, 1f, 1f, 1f));
            yield return new WaitForSeconds(0.2f);
        }
    }

    public IEnumerator PlayWhiteLight() {
        yield return 0;
    }

    public IEnumerator PlayGoldenLight() {
        yield return 0;
    }

    /// <summary>
    /// Checked every frame: at or below 30% life it plays the audio, unless sound is closed, and
    /// pulses the hurt overlay in and out for 0.6 s per cycle. Above 30% it stops both.
    /// </summary>
    private IEnumerator ShowBeHurtBlood() {
        while (true)
        {
            if (life <= lifeMax * 0.3f)
            {
                if (!SoundManager.closeSound)
                {
                    audio.Play();
                }
                beHurtEffect.SetActive(true);
                yield return StartCoroutine(AnimationForCoroutine.RectMeshFadeIn(beHurtEffect.transform, 0.3f, 0.1f, 1f));
                yield return StartCoroutine(AnimationForCoroutine.RectMeshFadeOut(beHurtEffect.transform, 0.3f, 1f, 0.1f));
            }
            else
            {
                audio.Stop();
                beHurtEffect.SetActive(false);
            }
            
            yield return 0;
        }
    }
    /// <summary>
    /// Every 0.5 s it shows the first damage layer below 80% life and the second below 60%. At 50%
    /// both are on; at 70% only the first.
    /// </summary>
    private IEnumerator PlayAnimationBeAttack()    {
        while(true)    {
            if (life < lifeMax*0.8f){
                beAttackedAnimation[0].SetActive(true);
            } else {
                beAttackedAnimation[0].SetActive(false);
            }
            if (life < lifeMax*0.6f){
                beAttackedAnimation[1].SetActive(true);
            } else {
                beAttackedAnimation[1].SetActive(false);
            }
            yield return new WaitForSeconds(0.5f);
        }
    }

    void GunsReload() {
        if (subGun != null) {
            subGun.Reload();
        }
    }

    void Update()
    {
        // Calls the sub gun's `Reload` every frame whether or not that gun is selected.
        GunsReload();

        // Limits hit flashes to at most one per 0.41 s, started only if a hit was recorded since
        // the last check.
        if (Time.time - _t > 0.41f)
        {
            _t = Time.time;
            if (_beAttack)
            {
                _beAttack = false;
                StartCoroutine(BeAttackAnimation());
            }
        }
    }

    private void OnDestroy() {
        life = lifeMax;

        GamingUIControler.delegateOnShowShell -= SetBulletShells;
        GamingUIControler.delegateOnHeroHurt -= GetHurt;
        GamingUIControler.delegateOnChangeGun -= ChangeGun;
        GamingUIControler.delegateOnReload -= Reload;

    }
}
