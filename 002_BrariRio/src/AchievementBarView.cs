/*
 * Shows a sliding achievement banner with up to three stars and a claim button. Show reads the
 * achievement's saved progress and static data, lights the stars already earned, slides the bar
 * in, and starts an auto-hide timer and a pulse on the next star. Each claim grants that star's
 * reward and lights the star. The button then stays open if progress already meets the next
 * target; otherwise the bar slides away. The fields _level and _hasGet connect the click handler
 * to the pulse coroutine.
 */
using System.Collections;
using com.lantevan.title;
using UnityEngine;
using com.lantevan.shop;

public class AchievementBarView : MonoBehaviour
{
    public NativeTextSprite title;
    public TouchableObject claimButton;
	public GameObject[] stars = new GameObject[3];

	private AchievementDataUnit _data;
	private com.lantevan.title.AchievementInfo _info;
    private bool _hasGet  = false;
    private static AchievementBarView _instance;
    private int _level;
    
    private float _scale = 1f;

    public static AchievementBarView GetInstance()
    {
        if (_instance == null)
        {
            _instance = (Instantiate(PrefabAssetManager.Load("Local/CommonUI/AchievementBarView", typeof(GameObject))) as
                GameObject).GetComponent<AchievementBarView>();
        }
        return _instance;
    }

    private void Awake()
	{
        claimButton.SetClickEvent(() =>
        {
			// Set true first so the pulse loop in StarAnimaiton stops. When another star is
			// claimable, the branch below sets it back to false within the same call. The loop
			// only checks between fades, so it then carries on with the next star.
			_hasGet = true;

            SoundManager.GetInstance().Play("button", 1f);
            if (_level >= 3)
            {
                return;
            }
            claimButton.isTouchAble = false;
            UserInformation.AddResource((CommodityType)_data.rewardId[_level], _data.rewardAmount[_level]);
            UserInformation.ClaimAchievement((AchievementType)_data.id);
			stars[_level].SetActive (true);
			StartCoroutine(AnimationForCoroutine.StarFlashIn(stars[_level], 6, 0.3f));
            _level++;
            if (_level == 3)
            {
                StartCoroutine(Hide());
                return;
            }
            // _level now points at the next star. For example, with a second-star target of 50 and
            // CurrValue 60, the button re-enables for another claim.
            if (_info.CurrValue >= _data.targetValue[_level])
            {
                _hasGet = false;
                claimButton.isTouchAble = true;
            }
            else
            {
                StartCoroutine(Hide());
            }
        });
        claimButton.transform.FindChild("Text").GetComponent<NativeTextSprite>().text = StaticData.textSettings.TEXT_CLAIM;
    }

    public void Show(AchievementType type)
	{
		SoundManager.GetInstance ().Play ("shop", 1f);
		gameObject.SetActive (true);
        _hasGet = false;
        claimButton.isTouchAble = true;
		_info = UserInformation.achievementList[(int)type];
		title.text = StaticData.textSettings.ACHEIVEMENT_NAME[_info.Id - 1];
		_data = AchievementData.GetAchievementData(_info.Id);
        _level = _info.StarLevel;
		for (int i = 0; i < 3; i++)
		{
			stars[i].SetActive(false);
		}
		for (int i = 0; i < _info.StarLevel; i++)
		{
			stars[i].SetActive(true);
		}

        // Scales against a 720-pixel design height. A camera 1080 high gives 1.5, so the bar
        // starts at y 750 and eases down to y 390.
        _scale = Camera2D.instance.height / 720f;
	    gameObject.transform.localScale = new Vector3(_scale, _scale, 1f);
        transform.position = new Vector3(0, 500 * _scale, -380);
        iTween.MoveTo(gameObject,
            iTween.Hash("position", new Vector3(0, 260 * _scale, -380), "easetype", iTween.EaseType.easeOutQuart,
                "time", 1f));
		StartCoroutine (AutoHide ());
		StartCoroutine(StarAnimaiton());
    }

    private IEnumerator StarAnimaiton()
    {
        while (!_hasGet)
        {
            var star = stars[_level].transform;
            yield return StartCoroutine(AnimationForCoroutine.RectMeshFadeOut(star, 0.5f, 1f, 0.1f));
            yield return StartCoroutine(AnimationForCoroutine.RectMeshFadeIn(star, 0.5f, 0.1f, 1f));
        }
    }

	private IEnumerator AutoHide()
	{
        // The bar waits 3 seconds in battle and 6 elsewhere before sliding out.
        if (LoadingView.currentScene == SceneType.Battle)
	    {
	        yield return new WaitForSeconds(3f);
	    }
        else
	    {

	        yield return new WaitForSeconds(6f);
	    }
		StartCoroutine(Hide());
	}

	private IEnumerator Hide()
	{
        yield return new WaitForSeconds(1f);
        iTween.MoveTo(gameObject,
            iTween.Hash("position", new Vector3(0, 500 * _scale, -380), "easetype", iTween.EaseType.easeOutQuart, "time", 1f));
        yield return new WaitForSeconds(1f);
        gameObject.SetActive(false);
        UserInformation.RefreshRedPoint();
	}
}
