/*
 * Gives a sprite a heartbeat effect. ScaleSelf places a half-transparent copy of the sprite under
 * it as a child and keeps that copy springing in a loop from 1.7 times the sprite's scale factors
 * back to 1. After animationTime it grows the sprite itself to 1.5 times over 0.2 s. When that
 * growth completes, iTween sends OnEnd, which stops and hides the copy, while Update keeps the
 * copy showing the sprite's current image region.
 */
using System.Collections;
using UnityEngine;

public class HeartScaleAnimation : BaseMonoBehaviour
{
    public float fromScale = 1.0f;
    public float toScale = 1.5f;
    public float animationTime = 0.8f;
    public float lifeTime = 0.2f;
    public float loopTime = 2f;
    [SerializeField]
    private Sprite fadeBody;


    private void Awake()
    {
    }

    /// <summary>
    /// Builds the copy only once; later calls, or a copy assigned in the inspector, skip creation.
    /// </summary>
    private void CreateFadeBody(TextureRegion region)
    {
        if (fadeBody == null)
        {
            fadeBody = Sprite.CreateSprite(region);
            fadeBody.transform.parent = this.transform;
            fadeBody.transform.localPosition = Vector3.zero;
            fadeBody.transform.localScale = new Vector3(1, 1, 1);
            fadeBody.meshWrapper.Color = new Color(1, 1, 1, 0.5f);
        }
    }

    public IEnumerator ScaleSelf()
    {
        if (this.sprite != null)
        {
            CreateFadeBody(this.sprite.imageRegion);
        }

        float toX = this.transform.localScale.x;
        float toY = this.transform.localScale.y;

        fadeBody.gameObject.SetActive(true);
        fadeBody.transform.localScale = new Vector3(1, 1, 1);
        iTween.ScaleFrom(fadeBody.gameObject, iTween.Hash("scale", new Vector3(1.7f * toX, 1.7f * toY, 1f), "time", animationTime / 2,
                                                       "easetype", iTween.EaseType.easeOutElastic, "looptype", iTween.LoopType.loop));

        // Scale factors come from the scale read on entry, so a sprite at (2, 2) ends at (3, 3).
        iTween.ScaleTo(this.gameObject, iTween.Hash("scale", new Vector3(1.5f * toX, 1.5f * toY, 1f), "delay", animationTime, "time", 0.2f,
                                                    "easetype", iTween.EaseType.linear, "oncomplete", "OnEnd"));
        yield return new WaitForSeconds(animationTime);
    }

    private void OnEnd()
    {
        iTween.Stop(fadeBody.gameObject);
        fadeBody.gameObject.SetActive(false);
    }

    private void Update()
    {
        if (this.sprite != null && this.fadeBody != null)
        {
            fadeBody.SetImageRegion(this.sprite.imageRegion);
        }
    }
}
