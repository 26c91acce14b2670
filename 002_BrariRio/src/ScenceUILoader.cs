/*
 * On Start, enables the time scale and instantiates the UI prefab named by uiName at the origin,
 * then may show a slider ad on the home UI.
 */
using UnityEngine;

public class ScenceUILoader : MonoBehaviour
{
    public SceneUI uiName;
    public bool _showFPS;

	void Start () {
        GameGlobal.SetTimeScale(true);
        // Each SceneUI value needs a prefab named after it under this path.
        var ui = (Instantiate(PrefabAssetManager.Load("Local/Prefabs/UIPrefab/" + uiName.ToString(),  typeof(GameObject), false), Vector3.zero, transform.rotation) as GameObject);
        if (_showFPS)
        {
        }

        if (uiName == SceneUI.HomeUI)
        {
            if (MissionData.GetUnlockedKeyID() >= 100103)
            {
                if (AdControl.instance != null)
                {
                    AdControl.instance.ShowSliderAd();
                }
            }
        }
	}
}
