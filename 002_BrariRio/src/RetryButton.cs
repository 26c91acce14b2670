/*
 * Sets up a retry button that is greyed out and untouchable before tutorial step 6. A click spends
 * the level's war-point cost and reloads the battle scene, or shows a tip when points are short.
 */
using UnityEngine;

public class RetryButton : BaseMonoBehaviour {

	void Awake () {
		if (TutorialsControler.GetCurrentStep() < 6) {
			ShaderAssetManager.ChangeSpriteShader(sprite, ShaderName.GreyScale);
			touchableObject.isTouchAble = false;
		}
		else {
			ShaderAssetManager.ChangeSpriteShader(sprite, ShaderName.UnlitTransparentVertexColor);
			touchableObject.isTouchAble = true;
		}
		touchableObject.SetClickEvent(delegate() {
			// The tutorial small step is reset to 0 on every click, even when the retry is
			// refused.
			TutorialsControler.SetSmallStep(0);
			int cost = GamingLevelData.currentLevelData.wpCost;
			// 如果没有能量而点击重试
			if (UserInformation.warPoint < cost) {
				ConfirmWindow.GetInstance().ShowConfirmWindow(StaticData.textSettings.TIPS_ENERGY, null);
				return;
			}
			// give the signal to restart
			GameFlag.gameFailed = true;
			UserInformation.warPoint -= cost;
			LoadingView.LoadLevelAsync(SceneType.Battle);
			NoticeAndActivityData.UpdateWpCost(cost);
			DataAnalysis.BeginBattle();
		});
	}

}
