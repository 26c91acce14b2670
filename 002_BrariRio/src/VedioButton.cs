/*
 * A video button: clicking it shows a video through VideoControl. While it is enabled, a coroutine
 * checks every second whether either video provider has a video ready and switches the sprite
 * between its normal shader and greyscale, and Update bobs the button.
 */
using System;
using System.Collections;
using UnityEngine;
using System.Security.Cryptography;

public class VedioButton : BaseMonoBehaviour {
    private GameObject _loadingCircle;
    private float _deltaY = 15;
    private int _flag = -1;

    void Awake()
    {
        this.touchableObject.SetClickEvent(() =>
        {
            ShowVideo();
        });
    }

    public static void ShowVideo()
    {
        VideoControl.ShowVideo();
    }

    void OnEnable()
    {
        StartCoroutine("CheckVedioAvailable");
    }

    IEnumerator CheckVedioAvailable()
    {
        while(true)
        {
            if (VunglePlugin.isVideoAvailable() || ADCAdManager.VedioIsAvailable())
            {
                ShaderAssetManager.ChangeSpriteShader(this.sprite, "UnlitTransparentVertexColor");
            }
            else
            {
                ShaderAssetManager.ChangeSpriteShader(this.sprite, "GreyScale");
            }
            yield return new WaitForSeconds(1f);
        }
    }

    static Action afr;

    void Update()
    {
        // _deltaY swings between about 6 and 19 at 14 units per second, so the button rides
        // between y -84 and -71 at x 270. The bounds are checked before the step, so it can pass
        // them by one frame's step.
        if (_deltaY > 19)
        {
            _flag = -1;
        }
        else if (_deltaY < 6)
        {
            _flag = 1;
        }
        _deltaY += 14 * Time.deltaTime * _flag;
        this.transform.localPosition = new Vector3(270, -90 + _deltaY, 0);
    }

}
