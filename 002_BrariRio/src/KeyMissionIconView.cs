/*
 * Icon for one region's key mission: it shows the zombie image of that region's unlocked key
 * mission and pulses while selected. GetImage runs in Awake, in SetRegion and whenever
 * MissionUIControler reports a selected mission. It only acts when the current region equals this
 * view's region and the type is Key_Mission. SetState starts or stops the pulse, and touch down
 * and up reset the icon scale and restart the pulse.
 */
using UnityEngine;
using System.Collections;

public class KeyMissionIconView : BaseMonoBehaviour 
{
    public TextureRegion[] textures;
    
    public Sprite icon;
    
    private float fromScale = 1.1f;
    private float toScale = 1.2f;

    private int _region;

	void Awake()
	{
        MissionUIControler.delegateOnMissionSelected += GetImage;

        icon.touchableObject.SetDownEvent ( () =>
                                {
                                    if ( touchableObject.isTouchAble)
                                    {
                                         StopCoroutine ( ScaleSelf ( ) );
                                         icon.transform.localScale = new Vector3 ( 1, 1, 1 );
                                    }
                                  
                                    return false;
                                } );
                                
        icon.touchableObject.SetUpEvent ( () =>
                                {
                                     if ( touchableObject.isTouchAble )
                                    {
                                        StartCoroutine ( ScaleSelf ( ) );
                                    }
                                    
                                } );
        GetImage(MissionSeriesType.Key_Mission);
    }

    void GetImage (MissionSeriesType type)
    {
        if (GameGlobal.currentRegion == _region && type == MissionSeriesType.Key_Mission)
        {
            // zombieIndex counts from 1: zombieIndex 3 uses textures[2], and 0 has no image, so it
            // is only logged.
            int zombie =  GamingLevelData.gamingData[MissionData.GetUnlockedKeyIDByRegion(GameGlobal.currentRegion)].zombieIndex;
            if (zombie > 0)
            {
                icon.SetImageRegion(textures[zombie - 1]);
            }
            else
            {
                Debug.LogError("No index 0");
            }
        }
    }

    public void SetRegion (int r)
    {
        // _region starts at 0, so until SetRegion is called only region 0 loads an image.
        _region = r;
        GetImage(MissionSeriesType.Key_Mission);
    }

    void OnDestroy ()
    {
        MissionUIControler.delegateOnMissionSelected -= GetImage;
    }

    public void SetState ( bool isSelect )
    {
         // StartCoroutine needs an active GameObject, so an inactive icon ignores state changes.
         if(gameObject.activeInHierarchy)
         {
            if ( isSelect )
            {
                StartCoroutine(ScaleSelf());
            }
            else
            {
				// Stops the pulse loop and any scale tweens already queued on the icon.
				StopAllCoroutines();
				iTween.Stop(icon.gameObject);
            }
        }
       
    }

    IEnumerator ScaleSelf ()
    {
        while ( true )
        {
            // Each 3 s cycle sets this object's own scale to 1.1, then tweens the icon up to 1.2
            // over 1.5 s and back to 1.1 after a 1.5 s delay. The 3 s wait matches the two tweens.
            transform.localScale = new Vector3 ( fromScale, fromScale, 1 );
            iTween.ScaleTo ( icon.gameObject, iTween.Hash ( "scale", new Vector3 ( toScale,toScale, 1 ), "time", 1.5f,
                                                    "easetype", iTween.EaseType.easeOutCirc ) );
            iTween.ScaleTo ( icon.gameObject, iTween.Hash ( "scale", new Vector3 ( fromScale,fromScale, 1 ), "delay", 1.5f,
                                                "time", 1.5f, "easetype", iTween.EaseType.linear ) );
            yield return new WaitForSeconds(3f);
        }
    }
	
}
