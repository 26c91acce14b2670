/*
 * Plays a timed war-point consumption sequence. The panel slides in, light1 flashes, the unit
 * drops while the count ticks down by the cost, light2 flashes, and the panel slides out.
 * GameGlobal.isAnimationPlay stays true throughout, and callBack runs before the panel is hidden
 * and the flag is cleared.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using System.Collections;

public class WarPointAnimation : MonoBehaviour
{
    public GameObject light1;
    public GameObject light2;
    public GameObject wpUnit;

    public NativeTextSprite warPointText;

    void Awake()
    {
    }
    //界面动画
    public IEnumerator PlayAnimation(Action callBack)
    {
        GameGlobal.isAnimationPlay = true;

        this.gameObject.SetActive(true);

        warPointText.text = UserInformation.warPoint.ToString() + "/" + 10.ToString();
        SoundManager.GetInstance().Play("warpoint_consume");

        iTween.MoveBy(gameObject, iTween.Hash("x", -280, "time", 0.3f));

        yield return new WaitForSeconds(0.25f);

        light1.SetActive(true);
        StartCoroutine(AnimationForCoroutine.RectMeshFadeIn(light1.transform));

        yield return new WaitForSeconds(0.3f);

        StartCoroutine(AnimationForCoroutine.RectMeshFadeOut(light1.transform, 0.2f));

        wpUnit.SetActive(true);

        // The cost is rounded up: wpCost 5 at wpCostPercent 0.5 gives 2.5, shown as 3.
        int needwp = Mathf.CeilToInt(GamingLevelData.gamingData[GameGlobal.currentTaskID].wpCost * NoticeAndActivityData.wpCostPercent);

        StartCoroutine(NumberSubAnimation(needwp));

        iTween.MoveBy(wpUnit, iTween.Hash("y", -80, "time", 0.6f, "easetype", iTween.EaseType.easeOutBounce));

        yield return new WaitForSeconds(0.5f);

        wpUnit.SetActive(false);

        StartCoroutine(AnimationForCoroutine.RectMeshFadeIn(light2.transform));

        yield return new WaitForSeconds(0.5f);

        StartCoroutine(AnimationForCoroutine.RectMeshFadeOut(light2.transform, 0.2f));

        yield return new WaitForSeconds(0.5f);

        iTween.MoveBy(gameObject, iTween.Hash("x", 300, "time", 0.3f));

        yield return new WaitForSeconds(0.3f);
        
        if (callBack != null)
            callBack();

        gameObject.SetActive(false);

        GameGlobal.isAnimationPlay = false;
    }

    IEnumerator NumberSubAnimation(int needWp)
    {
        int wpValue = UserInformation.warPoint;
        int subWP = 0;

        while (subWP< needWp)
        {
            subWP++;
            warPointText.text = (wpValue - subWP).ToString() + "/" + 10.ToString();
            // Each step waits 0.5/needWp seconds, so the countdown spans about half a second; with
            // needWp 4 that is 0.125 seconds per step. A cost of 0 skips the loop.
            yield return new WaitForSeconds(0.5f / needWp);
        }
        // Uses UserInformation.warPoint as read when the countdown began.
        warPointText.text = (wpValue - needWp).ToString()+"/"+10.ToString();
    }
}
