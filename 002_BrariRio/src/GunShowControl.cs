/*
 * Runs the in-battle weapon HUD. It shows either the main or the secondary weapon card, and the
 * switch button shows the art of the weapon you would switch to. Awake subscribes the two cards
 * and Reload to GamingUIControler's static events, and OnDestroy removes the same handlers. Start
 * calls Init, which picks the secondary gun's textures, initializes both cards, binds the switch
 * inputs, builds ten reload bullets and starts the tutorial watcher. A reload plays a bullet-fill
 * animation while both cards run their own reload coroutines.
 */
using UnityEngine;
using System.Collections;

public class GunShowControl : MonoBehaviour {
    /// <summary>
    /// Each texture pair holds the normal image at index 0 and the pressed image at index 1.
    /// </summary>
    public TextureRegion[] fireMachineTextures = new TextureRegion[2];
    public TextureRegion[] fireFlameTextures = new TextureRegion[2];
    public TextureRegion[] fireLaserTextures = new TextureRegion[2];

    public TouchableObject changeTouchPlace;

    private GunShowItemInGame _mainGun;
    private GunShowItemInGame _subGun;
    private BaseButton _switchButton;
    private bool _showMain = true;
    public GameObject reloadUI;
    public GameObject bulletUnit;
    public GameObject reloadLight;

    /// <summary>
    /// Filled by InitialReloadBullets during Init. ReloadAnimation indexes all ten, so a reload
    /// before Start has run would find empty slots.
    /// </summary>
    private GameObject[] _bullets = new GameObject[10];
    private TextureRegion[] _subGunTex = new TextureRegion[2];

    private GunShowItemInGame mainGun
    {
        get
        {
            if (_mainGun == null)
            {
                _mainGun = transform.Find("MainGunShow").GetComponent<GunShowItemInGame>();
            }
            return _mainGun;
        }
    }
    private GunShowItemInGame subGun
    {
        get
        {
            if (_subGun == null)
            {
                _subGun = transform.Find("SubGunShow").GetComponent<GunShowItemInGame>();
            }
            return _subGun;
        }
    }

    private BaseButton switchButton
    {
        get
        {
            if (_switchButton == null)
            {
                _switchButton = transform.Find("SwitchButton").GetComponent<BaseButton>();
            }
            return _switchButton;
        }
    }

    void Awake()
    {
        switchButton.transform.localPosition = new Vector3(1000, 0, 0);
        reloadUI.transform.position = new Vector3(0, 0, -160);

        GamingUIControler.delegateOnEnergyChange += mainGun.SetGunEnergy;
        GamingUIControler.delegateOnEnergyChange += subGun.SetGunEnergy;
        GamingUIControler.delegateOnReload += Reload;
    }

    void Start()
    {
        Init();
    }

    /// <summary>
    /// The bullet animation and both card coroutines start together and run with the same duration
    /// t.
    /// </summary>
    void Reload(float t)
    {
        StartCoroutine(ReloadAnimation(t));
        StartCoroutine(mainGun.ReloadCoroutine(t));
        StartCoroutine(subGun.ReloadCoroutine(t));
    }

    IEnumerator ReloadAnimation(float t)
    {
        reloadUI.SetActive(true);
        StartCoroutine(AnimationForCoroutine.RectMeshFadeOut(reloadUI.transform, 0, 0, 1));
        SoundManager.GetInstance().PlayLoop("bullet_reloading");
       
        for (int i = 0; i < 10; i++)
        {
            _bullets[i].SetActive(true);
            if (i == 9)
            {
                StartCoroutine(AnimationForCoroutine.RectMeshFadeIn(reloadLight.transform, 0.1f, 0, 1));
            }
            // Ten steps of 0.1 * t each fill the bullets in about t seconds. For example, t = 2
            // gives 0.2 s per bullet.
            yield return new WaitForSeconds(0.1f * t);
        }
        // Waits for the 0.3 s fade-out before hiding the reload UI and the bullets.
        yield return StartCoroutine(AnimationForCoroutine.RectMeshFadeOut(reloadUI.transform, 0.3f, 1, 0));
        reloadLight.SetActive(true);
        reloadLight.SetActive(false);
        StartCoroutine(mainGun.ShowWhiteLight());
        reloadUI.SetActive(false);
        for (int i = 0; i < 10; i++)
        {
            _bullets[i].SetActive(false);
        }
    }

    public void Init()
    {
        // Picks the secondary texture from the hundreds digit of the id. For example, 1201 % 1000
        // = 201, and 201 / 100 = 2 selects the flame set. Any other digit, including id 0, selects
        // the laser set.
        if (UserInformation.secondaryGunId % 1000 / 100 == 2)
        {
            _subGunTex = fireFlameTextures;
        }
        else
        {
            _subGunTex = fireLaserTextures;
        }
        ChangeFireTexture();
        mainGun.Init(true);
        subGun.Init(false);
        mainGun.gameObject.SetActive(_showMain);
        subGun.gameObject.SetActive(!_showMain);
        switchButton.touchableObject.SetClickEvent(() =>
            {
                ChangeGun();
            });
        changeTouchPlace.SetClickEvent(() =>
            {
                SoundManager.GetInstance().Play("button", 1.0f);
                ChangeGun(); 
            });

        // With no secondary gun, the touch area ignores input and the switch button is hidden, so
        // ChangeGun cannot be triggered.
        if (UserInformation.secondaryGunId == 0)
        {
            changeTouchPlace.isTouchAble = false;
            switchButton.gameObject.SetActive(false);
        }
        else
        {
            switchButton.gameObject.SetActive(true);
        }

        InitialReloadBullets();
        StartCoroutine(ShowTutorial());
    }

    void InitialReloadBullets()
    {
        for (int i = 0; i < 10; i++)
        {
            GameObject bullet = Instantiate(bulletUnit) as GameObject;
            bullet.transform.parent = reloadUI.transform;
            bullet.transform.localScale = Vector3.one;
            // Lays the ten bullets 10 units apart, from x -45 to x 45.
            bullet.transform.localPosition = new Vector3(-45 + 10 * i, 1, -1);
            _bullets[i] = bullet;
            bullet.SetActive(false);
        }
    }

    IEnumerator ShowTutorial()
    {
        // Polls once per frame until zombie creation begins.
        while (!ZombieSystemManager.instance.isZombieCreateing)
        {
            yield return 0;
        }
        // Runs only at tutorial step 3, 4 s after zombies start, and only if the main gun is still
        // shown. It pauses the time scale until the tutorial's callback restores it.
        if (TutorialsControler.GetCurrentStep() == 3)
        {
            yield return new WaitForSeconds(4);
            if (_showMain)
            {
                GameGlobal.SetTimeScale(false);
                TutorialsControler.ShowSmallTutorial(3, 2, 
                    PersonType.COMMANDER, 
                    switchButton.rectangle, 
                    () =>
                    {
                        GameGlobal.SetTimeScale(true);
                    });
            }
        }
    }

    void ChangeGun()
    {
        // Switching is ignored during skill time, so the local state and GamingUIControler stay in
        // step.
        if (ComboViewer.duringSkillTime)
        {
            return;
        }
        _showMain = !_showMain;
        ChangeFireTexture();
        mainGun.gameObject.SetActive(_showMain);
        subGun.gameObject.SetActive(!_showMain);
        if (_showMain)
        {
            StartCoroutine(mainGun.ShowWhiteLight());
        }
        else
        {
            StartCoroutine(subGun.ShowWhiteLight());
        }
        GamingUIControler.ChangeGun();
    }

    void ChangeFireTexture()
    {
        // While the main card is shown, the button shows the secondary weapon's art. While the
        // secondary card is shown, it shows the machine-gun set.
        if (_showMain)
        {
            switchButton.normal = _subGunTex[0];
            switchButton.press = _subGunTex[1];
            switchButton.sprite.SetImageRegion(_subGunTex[0]);
        }
        else
        {
            switchButton.normal = fireMachineTextures[0];
            switchButton.press = fireMachineTextures[1];
            switchButton.sprite.SetImageRegion(fireMachineTextures[0]);
        }
    }

    void OnDestroy()
    {
        // Removes the same method groups that Awake added, so the static events no longer
        // reference these destroyed objects.
        GamingUIControler.delegateOnEnergyChange -= mainGun.SetGunEnergy;
        GamingUIControler.delegateOnEnergyChange -= subGun.SetGunEnergy;
        GamingUIControler.delegateOnReload -= Reload;
    }
}
