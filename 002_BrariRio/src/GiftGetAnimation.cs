/*
 * Plays a reward pop-up: it sets the caption, fits an optional icon, fades in while rising 100
 * units, and after 1.2 s fades out over 0.7 s. It then returns its object to the animation pool,
 * and only then does Show, run as a coroutine, end.
 */
using System.Collections;
using UnityEngine;

public class GiftGetAnimation : MonoBehaviour
{
    public Sprite image;
    public NativeTextSprite text;
    private float IMAGESIZE = 100;

    public IEnumerator Show(TextureRegion region, string des, Vector2 pos)
    {
        SoundManager.GetInstance().Play("get_reward");
        this.gameObject.SetActive(true);
        transform.position = new Vector3(pos.x, pos.y, -350);
        text.text = des;

        if (region != null)
        {
            image.SetImageRegion(region);
            // Picks the smaller of 100/width and 100/height, so the longer side becomes 100: a
            // 200x50 region gives 0.5 against 2, so the scale is 0.5.
            float scale = IMAGESIZE / image.imageRegion.width > IMAGESIZE / image.imageRegion.height ?
                            IMAGESIZE / image.imageRegion.height : IMAGESIZE / image.imageRegion.width;
            image.transform.localScale = new Vector3(scale, scale, 1);
        }

        StartCoroutine(AnimationForCoroutine.RectMeshFadeIn(transform, 0.3f, 0f, 1f));
        iTween.MoveBy(this.gameObject, iTween.Hash("y", 100, "time", 1f, "easetype", iTween.EaseType.easeOutCirc));
        yield return new WaitForSeconds(1.2f);
        yield return StartCoroutine(AnimationForCoroutine.RectMeshFadeOut(transform, 0.7f, 1f, 0f));
        AnimationPoolManager.GetInstance().pool.FreeElement(this.gameObject);
    }
}
