/*
 * Keeps global tutorial progress as a major step and a small step inside it, both in static state.
 * The Show methods display text from tutorialText only when the requested step equals the current
 * one. Dismissing a prompt advances the small step and reports a tutorial click.
 * InitialTutorialStep restores progress from a saved step and the player's unlocked mission key.
 * SetTutorialLanguage swaps the whole text table.
 */
using System;
using UnityEngine;

public class TutorialsControler
{
    public static int MaxStep = 18;

    /// <summary>
    /// Starts at 8, which hasFinished already treats as done until InitialTutorialStep or SetStep
    /// lowers it.
    /// </summary>
    private static int _currStep = 8;
    private static int _smallStep = 0;

    /// <summary>
    /// Indexed as [step][smallStep]; SetTutorialLanguage replaces this whole table.
    /// </summary>
    public static string[][] tutorialText =new string[][] {
	    new string[] {""},
        new string[] {"点击屏幕开始射击", "滑动手指控制射击的方向", ""},
	    new string[] {"", "", "你需要一个新的火焰枪","购买“喷火器”作为副武器, 然后让我们继续战斗"},
        new string[] {"", "", "切换到副武器", ""},
        new string[] {"", "", "我们的机关枪需要更强的火力, 先去升级吧！", "", "", "好了，去检验下升级后的武器吧"},
	    new string[]{"", "血条上方是你的怒气值，能通过连击增加点数", "点击按钮使用你的终极技能", ""},
	    new string[]{"", "实验室开启！", "请制造一个路障", "使用钻石可以立即完成 "},
	    new string[] { "", ""},
    };

    /// <summary>
    /// Moving to the next major step restarts the small-step count at 0.
    /// </summary>
    public static void NextStep()
    {
        _currStep++;
        _smallStep = 0;
        DataAnalysis.TutorialClick();
    }

    public static void SetStep(int step)
    {
        _currStep = step;
    }

    public static int GetCurrentStep()
    {
        return _currStep;
    }

    public static bool hasFinished
    {
        get { return _currStep >= 8; }
    }

    public static int GetSmallStep()
    {
        return _smallStep;
    }

    /// <summary>
    /// If either index is past the end, this logs an error and returns an empty string instead of
    /// throwing.
    /// </summary>
    private static string GetTutorialText(int i, int j)
    {
        if (i < tutorialText.Length && j < tutorialText[i].Length)
        {
            return tutorialText[i][j];
        }
        Debug.LogError("Cannot find tutorial:" + i + "," + j);
        return string.Empty;
    }

	public static void ShowBigTutorial(int step, PersonType type, Action callBack = null,bool enableTimeScale=true)
	{
	}

    /// <summary>
    /// Does nothing unless step equals the current step, or while in battle after a life-based game
    /// over. When the mask is dismissed, it increments the small step, reports a click and then
    /// runs the callback.
    /// </summary>
    public static void ShowSmallTutorial(int step, int smallStep, PersonType type, Rectangle s, Action callBack = null,bool isDown=false)
    {
        if (_currStep == step)
        {
            if (LoadingView.currentScene == SceneType.Battle && GameFlag.gameOverByLife == true)
                return;

            string t = GetTutorialText(step, smallStep);
            GuideMask.GetInstance().Show(type, false, s, t, () =>
            {
                _smallStep++;
                DataAnalysis.TutorialClick();
                if (callBack != null)
                    callBack();
            },isDown);
        }
    }

	/// <summary>
	/// Any language not listed, including Chinese, falls back to the English table.
	/// </summary>
	public static void SetTutorialLanguage(SystemLanguage lag){
		switch (lag) {
		case SystemLanguage.French:
			tutorialText = TextSettings.mainTuto_French;
			break;
		case SystemLanguage.German:
			tutorialText = TextSettings.mainTuto_German;
			break;
		case SystemLanguage.Russian:
			tutorialText = TextSettings.mainTuto_Russian;
			break;
		case SystemLanguage.Spanish:
			tutorialText = TextSettings.mainTuto_Spanish;
			break;
		case SystemLanguage.Portuguese:
			tutorialText = TextSettings.mainTuto_Port;
			break;
		case SystemLanguage.Italian:
			tutorialText = TextSettings.mainTuto_Ita;
			break;
		default:
			tutorialText = TextSettings.mainTuto_Eng;
			break;
		}
	}

    public static void ShowSimpleTutorial(int step, int smallStep, PersonType type, Rectangle s = null, Action callBack = null)
    {
        if (_currStep == step)
        {
            if (LoadingView.currentScene == SceneType.Battle && GameFlag.gameOverByLife == true)
                return;

            GuideMask.GetInstance().ShowText(type, GetTutorialText(step, smallStep), s, () =>
            {
                _smallStep++;
                DataAnalysis.TutorialClick();
                if (callBack != null)
                    callBack();
            });
        }
    }

    /// <summary>
    /// The checks run in order, so a saved step below 1 becomes 1 whatever the key is. Key 100101
    /// forces step 1, and key 100102 raises the step to at least 2. Keys up to 100107 raise it to
    /// at least 6, and anything higher raises it to at least 8. Example: saved step 3 with key
    /// 100104 becomes 6.
    /// </summary>
    public static void InitialTutorialStep(int tutoStep)
    {
        SetStep(tutoStep);
        SetSmallStep(0);
        if (_currStep < 1)
            _currStep = 1;
        else if (MissionData.GetUnlockedKeyID() == 100101)
        {
            SetStep(1);
        }
        else if (MissionData.GetUnlockedKeyID() == 100102)
        {
            if (_currStep < 2)
                _currStep = 2;
        }
        else if (MissionData.GetUnlockedKeyID() <= 100107)
        {
            if (_currStep < 6)
                _currStep = 6;
        }
        else if (_currStep < 8)
            _currStep = 8;
    }

    public static void SetSmallStep(int step)
    {
        _smallStep = step;
    }
}
