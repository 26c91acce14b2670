/*
 * Speech-bubble tip beside a character portrait. Show scales the view to the screen width,
 * positions it from the camera size and sets the text. ShowAnimation then slides the portrait
 * across and opens the bubble horizontally, with tweens that ignore time scale. Hide only
 * deactivates the object.
 */
using UnityEngine;
using System.Collections;

public class TutorialTipsView : BaseMonoBehaviour {
    public NativeTextSprite tipsText;
    public Sprite personImage;
    public GameObject window;
    public GameObject windowWrapper;

    public void Show(PersonType person, string text) {
        // The default position (325, 125) has both parts positive, so it takes the first placement
        // branch below.
        Show(person, text, new Vector2(325, 125));
    }

    //pos参数用于判断气泡的出现位置
    public void Show(PersonType person, string text, Vector2 pos) {
        // Scale is width / 1280, so a 640-wide camera gives 0.5. It is applied even when an empty
        // text makes the method return early.
        transform.localScale = new Vector3(Camera2D.instance.width / 1280f, Camera2D.instance.width / 1280f, 1);
        if (text == string.Empty)
            return;
        personImage.transform.localPosition = new Vector3(200, 0, -1);
        // Only when both pos components are positive is x scaled by width / 854 and y set to -80
        // scaled by height / 480. Otherwise x stays 325 and y is 125 scaled by height.
        if (pos.y > 0 && pos.x > 0) {//按照照片游戏位置显示
            transform.localPosition = new Vector3(325 * Camera2D.instance.width / 854f,
               -80 * Camera2D.instance.height / 480f, -10);
        } else {
            transform.localPosition = new Vector3(325, 125 * Camera2D.instance.height / 480f, -10);
        }
        tipsText.text = text;
        gameObject.SetActive(true);
        ShowAnimation(pos);
        AnimationForCoroutine.GetPlusStringByTotal(tipsText, 300);
    }

    private void ShowAnimation(Vector2 point) {
        var time = 0.5f;
        // The bubble opens with no delay when the game is paused and after 0.3 seconds otherwise.
        // The initial 0.5 is always overwritten.
        if (Time.timeScale == 0) {
            time = 0;
        } else {
            time = 0.3f;
        }
        // The bubble starts collapsed to zero width and scales back to 1 over 0.8 seconds.
        windowWrapper.transform.localScale = new Vector3(0, 1, 1);
        iTween.MoveTo(personImage.gameObject, iTween.Hash("x", 325 * Camera2D.instance.width / 854f, "easetype", iTween.EaseType.spring,
            "time", 0.5f, "ignoretimescale", true));
        iTween.ScaleTo(windowWrapper, iTween.Hash("x", 1, "delay", time, "time", 0.8f, "ignoretimescale", true));
    }

    /// <summary>
    /// Reveals tipsText one prefix at a time, pausing 0.02 seconds after each prefix that does not
    /// end in a space.
    /// </summary>
    private IEnumerator PrintText() {
        string contentStr = tipsText.text;
        for (int i = 1; i < contentStr.Length; i++) {
            tipsText.text = contentStr.Substring(0, i + 1);
            if (!tipsText.text.EndsWith(" ")) {
                yield return new WaitForSeconds(0.02f);
            }
        }
    }

    public void Hide() {
        gameObject.SetActive(false);
    }
}
