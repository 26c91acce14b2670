/*
 * Top bar kept across scenes that shows the level, experience bar, coins, diamonds and war points,
 * with ten war-point cells built at start. It subscribes to the user's coin, diamond and war-point
 * change delegates to animate and redraw those values. Its buttons open the shop, player info and
 * war-point refill popups, except during battle. It also plays the war-point spending animation
 * that leads into the battle scene, and the experience animation that raises the level when the
 * bar fills.
 */
using System;
using System.Collections;
using com.lantevan.shop;
using UnityEngine;
using Random = UnityEngine.Random;
using com.lantevan.title;

public class TopBarView : MonoBehaviour
{
    public TextureRegion[] wpTextures = new TextureRegion[2];

    public GameObject starterPackButton;
    #region token

    public GameObject wpUnitPrefab;

    public GameObject wpWrapper;
    public GameObject wpTimeWrapper;

    public NativeTextSprite wpTime;
    public Sprite userImage;
    public Sprite wpIcon;


    public NativeTextSprite level;
    public NativeTextSprite gold;
    public NativeTextSprite diamond;
    public NativeTextSprite warPoint;
    public GameObject exp;

    public TouchableObject shopButton;
    public SettingController settingController;

    public GameObject wpAnimation;
    public Mask mask;

    #endregion

    private static TopBarView _instance;
    /// <summary>
    /// One cell per war point, up to ten; cells at indexes below the current count are active.
    /// </summary>
    private GameObject[] _wpCells = new GameObject[10];
    private bool _isLevelUp;

    /// <summary>
    /// On first access the prefab is instantiated; its Awake already sets _instance, and the
    /// assignment here yields the same component.
    /// </summary>
    public static TopBarView instance
    {
        get
        {
            if (_instance == null)
            {
                _instance =
                    ((GameObject)
                     Instantiate(PrefabAssetManager.Load("Local/CommonUI/TopBarView", typeof (GameObject), false)))
                        .GetComponent<TopBarView>();
            }
            return _instance;
        }
    }

    private void Awake()
    {
        // A second copy is destroyed before it touches any delegates, leaving the first bar's
        // subscriptions in place.
        if (_instance != null)
        {
            Destroy(gameObject);
            return;
        }

        _instance = this;
        DontDestroyOnLoad(gameObject);
        InitialWP();
        level.text = UserInformation.level + string.Empty;
        exp.transform.localScale = new Vector3(UserInformation.expPercent, 1f, 1f);
        gold.text = UtilForCaculation.GetNumberString(UserInformation.coins.ToString());
        diamond.text = UtilForCaculation.GetNumberString(UserInformation.diamond.ToString());
        // Coin changes animate the label toward n over 0.5 s, then a final callback writes n
        // exactly; diamonds below work the same way.
        UserInformation.delegateOnCoinsChange += (n) =>
        {
            StartCoroutine(AnimationForCoroutine.NumberChangeAnimation
                           (gold, n, 0.5f, obj => { gold.text = UtilForCaculation.GetNumberString(((int)obj).ToString()); },
                            () => { gold.text = UtilForCaculation.GetNumberString(n.ToString()); }));
        };
        UserInformation.delegateOnDiamondsChange += (n) =>
        {
            StartCoroutine(AnimationForCoroutine.NumberChangeAnimation
                           (diamond, n, 0.5f, obj => { diamond.text = UtilForCaculation.GetNumberString(((int)obj).ToString()); },
                            () => { diamond.text = UtilForCaculation.GetNumberString(n.ToString()); }));
        };
        UserInformation.delegateOnWarPointChange += (n) => { UpdateWp(n); };

        shopButton.SetClickEvent(
            () =>
            {
                // The shop, player info and refill buttons all do nothing during battle.
                if (LoadingView.currentScene == SceneType.Battle)
                {
                    return;
                }

				ShopWindowView.GetInstance().Show(GoodsType.Entrance, null); 
            });

        userImage.touchableObject.SetClickEvent(() =>
                                                {
                                                    if (LoadingView.currentScene == SceneType.Battle)
                                                    {
                                                        return;
                                                    }
                                                    GamerInfoUI.instance.Show();
                                                });


		wpIcon.gameObject.GetComponent<TouchableObject> ().SetClickEvent (() =>
			{
				if (LoadingView.currentScene == SceneType.Battle )
				{
					return;
				}
				AddPowerWindow.GetInstance().Show ();
			});


        CheckAchievement();
    }

    public void CheckAchievement()
    {
        // The red point on the player image follows whether UserInformation reports a finished
        // achievement.
        if (UserInformation.CheckHasFinishAchievement())
            userImage.gameObject.GetComponent<RedPointView>().Show(44f, 40f);
        else
            userImage.gameObject.GetComponent<RedPointView>().Hide();
    }

    public void ShowConsumeWp()
    {
        StartCoroutine(ShowWPAnimation());
    }


    /// <summary>
    /// Sequence before battle: show the cost, fade the mask in, float the label up 40, fade one
    /// war-point cell and the label out over 2 s, slide the whole bar up 140, then load the battle
    /// scene. All tweens ignore time scale.
    /// </summary>
    private IEnumerator ShowWPAnimation()
    {
        int cost = GamingLevelData.currentLevelData.wpCost;

        wpAnimation.GetComponent<NativeTextSprite>().text = "-" + cost;

        mask.FadeInAnimation(1.5f, 0f, 1f);

        wpAnimation.SetActive(true);
        SoundManager.GetInstance().Play("warpoint_consume", 1);
        wpAnimation.transform.localPosition = new Vector3(200f, 130f, -10f);

        iTween.MoveBy(wpAnimation.gameObject, iTween.Hash
            ("y", 40, "time", 1.5f, "ignoretimescale", true));

        yield return StartCoroutine(AnimationForCoroutine.RectMeshFadeIn(wpAnimation.transform, 0.1f, 0f, 1));

        // The cell at index warPoint is the first cell after the active ones, so it is shown again
        // only to fade out.
        _wpCells[UserInformation.warPoint].gameObject.SetActive(true);
        StartCoroutine(AnimationForCoroutine.RectMeshFadeOut(_wpCells[UserInformation.warPoint].transform, 2f, 1, 0));

        yield return
            StartCoroutine(AnimationForCoroutine.RectMeshFadeOut(wpAnimation.transform, 2f, 1, 0));

        iTween.MoveBy(gameObject, iTween.Hash
            ("y", 140, "time", 0.8f, "ignoretimescale", true));

        yield return new WaitForSeconds(0.8f);

        // After the load, the mask is hidden and its colour reset to clear black so the next fade
        // starts from transparent.
        LoadingView.LoadLevelAsync(SceneType.Battle, () =>
                                                     {
                                                         mask.gameObject.SetActive(false);
                                                         mask.GetComponent<RectMesh>().Color = new Color(0, 0, 0, 0);
                                                     });
    }

    /// <summary>
    /// The label uses n, while the icon colour, timer swap and cell textures below read
    /// UserInformation.warPoint.
    /// </summary>
    private void UpdateWp(int n)
    {
        warPoint.text = n.ToString();
        for (int i = 0; i < 10; i++)
        {
            _wpCells[i].SetActive(i < n);
        }

        // Index 0 (normal texture, white icon) with at least one point; index 1 and a red icon at
        // zero.
        int index = UserInformation.warPoint >= 1 ? 0 : 1;

        if (index == 0)
        {
            wpIcon.meshWrapper.Color = new Color(1f, 1f, 1f, 1f);
        }
        else
        {
            wpIcon.meshWrapper.Color = new Color(1f, 0, 0, 1f);
        }

        if (UserInformation.warPoint == 0)
        {
            wpTimeWrapper.SetActive(true);
            warPoint.gameObject.SetActive(false);
        }
        else
        {
            wpTimeWrapper.SetActive(false);
            warPoint.gameObject.SetActive(true);
        }

        for (int i = 0; i < UserInformation.warPoint; i++)
        {
            _wpCells[i].GetComponent<Sprite>().SetImageRegion(wpTextures[index]);
        }
    }

    private void InitialWP()
    {
        for (int i = 0; i < 10; i++)
        {
            GameObject wptemp = Instantiate(wpUnitPrefab) as GameObject;
            wptemp.transform.parent = wpWrapper.transform;

            // Cells are 12 units apart from x = -45, so the tenth cell sits at x = 63.
            wptemp.transform.localPosition = new Vector3(-45 + 12 * i, 0, -1);
            _wpCells[i] = wptemp;
        }

        warPoint.text = UserInformation.warPoint.ToString();

        for (int i = 0; i < 10; i++)
        {
            _wpCells[i].SetActive(i < UserInformation.warPoint);
        }
        UpdateWp(UserInformation.warPoint);
    }

    /// <summary>
    /// With isScale, the bar uses a lower position and the camera scale; otherwise it sits at y =
    /// 179 at unit scale.
    /// </summary>
    public void Show(bool isScale)
    {
        if (isScale)
        {
            gameObject.transform.position = new Vector3(0f, 120f, -300f);
            gameObject.transform.localScale = ConstantData.cameraScale;
        }
        else
        {
            gameObject.transform.position = new Vector3(0f, 179f, -300f);
            gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
        }
    }

    public bool ShowExpAddAnimation(Action levelUpCallback)
    {
        // Total exp in the current level after this stage; for example, 80 held plus 30 gained
        // against a requirement of 100 gives 110, a level-up.
        int gainExp = GamingLevelData.currentLevelData.exp + UserInformation.currLevelExp;

        int expRequired = PlayerLevelData.GetUserLevelData(UserInformation.level).exp;

        _isLevelUp = gainExp >= expRequired;

        // Exp is stored before any animation runs; on a level-up the coroutine then removes the
        // requirement, leaving 10 in the example, and raises the level.
        UserInformation.experience += GamingLevelData.currentLevelData.exp;
        UserInformation.currLevelExp = gainExp;

        if (_isLevelUp)
        {
            // Only the level-up path runs the coroutine, so only that path calls levelUpCallback;
            // otherwise the bar just tweens to the new fraction over 1 s.
            StartCoroutine(ExpBarAnimation(levelUpCallback));
        }
        else
        {
            iTween.ScaleTo(exp, iTween.Hash("scale", new Vector3(UserInformation.expPercent, 1f, 1f),
                                            "time", 1f, "easetype", iTween.EaseType.linear));
        }

        return _isLevelUp;
    }

    private IEnumerator ExpBarAnimation(Action callback)
    {
        if (_isLevelUp)
        {
            UserInformation.currLevelExp -= PlayerLevelData.GetUserLevelData(UserInformation.level).exp;

            // The requirement is subtracted before the increment, so it is the old level's amount.
            UserInformation.level++;

            // Fills the bar, waits past the 0.5 s tween, then resets the bar to empty and grows it
            // to the fraction within the new level.
            iTween.ScaleTo(exp, iTween.Hash
                ("scale", new Vector3(1f, 1f, 1f), "time", 0.5f, "easetype", iTween.EaseType.linear));

            yield return new WaitForSeconds(0.7f);

            level.text = UserInformation.level.ToString();

            exp.transform.localScale = new Vector3(0f, 1f, 1f);

            iTween.ScaleTo(exp, iTween.Hash
                ("scale", new Vector3(UserInformation.expPercent, 1f, 1f), "time", 0.5f, "easetype",
                 iTween.EaseType.linear));
        }
        else
        {
            iTween.ScaleTo(exp, iTween.Hash("scale", new Vector3(UserInformation.expPercent, 1f, 1f),
                                            "time", 1.3f, "easetype", iTween.EaseType.linear));
        }

        // Called after the last tween starts, not after it finishes.
        callback();
    }

    private void Update()
    {
        wpTime.text = TimeController.GetTimeTextBySeconds((int) UserInformation.wpRefreshTime, false);
    }

    private void OnDestroy()
    {
        // Only the registered instance clears the user data delegates; destroyed duplicates must
        // not drop the live bar's handlers.
        if (_instance != this)
        {
            return;
        }
        UserInformation.ResetDelegate();
    }
}
