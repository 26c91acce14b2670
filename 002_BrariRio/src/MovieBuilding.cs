/*
 * A tappable building that shows a video through ShowVideo: it tries VunglePlugin first, then
 * ADCAdManager, and otherwise shows a red tip. While enabled, it checks every second and greys out
 * its sprite when neither source has a video.
 */
using System.Collections;
using UnityEngine;

public class MovieBuilding : BaseMonoBehaviour 
{
    public MovieLightAnimation[] lights;

	void Awake () 
	{
        touchableObject.SetClickEvent(() => {
           
           ShowVideo();
            
        });

        foreach(var i in lights)
        {
            StartCoroutine(i.Blink());
        }
	}

    public static void ShowVideo ()
    {
        if (VunglePlugin.isVideoAvailable ())
        {
            VungleController.Show ();
        }
        else if(ADCAdManager.VedioIsAvailable())
        {
            ADCAdManager.ShowVedio();
        }
        else
        {
            TipsWordsView.GetInstance().Show(StaticData.textSettings.VIDEO_TIPS, TipsColor.Red);
        }
    }

    void OnEnable ()
    {
        // Unity stops coroutines when the object is deactivated, so starting the check in OnEnable
        // restarts it each time the building is enabled again.
        StartCoroutine ( "CheckVedioAvailable" );
    }

    IEnumerator CheckVedioAvailable ()
    {
        while ( true )
        {
            if ( VunglePlugin.isVideoAvailable () ||ADCAdManager.VedioIsAvailable())
            {
				ShaderAssetManager.ChangeSpriteShader(sprite, "UnlitTransparentVertexColor");
            }
            else
            {
                 ShaderAssetManager.ChangeSpriteShader(sprite, "GreyScale");
            }
            
            yield return new WaitForSeconds ( 1 );
        }
    }
	
}
