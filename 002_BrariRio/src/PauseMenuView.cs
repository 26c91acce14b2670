/*
 * Pause menu for a running level. Awake wires the pause, resume, sound, home and task buttons.
 * Home and task are greyed out and untouchable before tutorial step 6. Pausing stops time and
 * sound and turns off multi-touch; resuming reverses all three. Home and task both end the game as
 * failed and load the Home scene; they differ only in the view chosen through
 * `HomeUIController.homeState`.
 */
using UnityEngine;
using System.Collections;

public class PauseMenuView : MonoBehaviour {
    public GameObject pauseMenu;

    public TouchableObject pauseButton;
    public TouchableObject resumeButton;

    public TouchableObject soundButton;
    public TextureRegion[] soundTex;
  
    public TouchableObject homeButton;
    public TouchableObject taskButton;

    void Awake() {
        // Scales the menu to the camera and places it at z −350.
        pauseMenu.transform.localScale = ConstantData.cameraScale;
        pauseMenu.transform.position = new Vector3(0, 0, -350);

        pauseButton.SetClickEvent(() => {
            Pause();
        });

        resumeButton.SetClickEvent(() => {
            Resume();
        });

        homeButton.SetClickEvent(() => {
            HomeUIController.homeState = UIViewState.Home;
            StartCoroutine(BackToHome());
        });

        taskButton.SetClickEvent(() => {
            HomeUIController.homeState = UIViewState.Mission;
            StartCoroutine(BackToHome());
        });

        soundButton.SetClickEvent(() => {
            SoundManager.GetInstance().Play("button");
            // Flips the mute state and then updates the icon, so the icon always shows the new
            // state.
            SoundManager.SetMute(!SoundManager.closeSound);
            SetSoundTex();
        });

        if (TutorialsControler.GetCurrentStep() < 6) {
            ShaderAssetManager.ChangeSpriteShader(taskButton.sprite, ShaderName.GreyScale);
            ShaderAssetManager.ChangeSpriteShader(homeButton.sprite, ShaderName.GreyScale);

            taskButton.isTouchAble = false;
            homeButton.isTouchAble = false;
        } else {
            ShaderAssetManager.ChangeSpriteShader(taskButton.sprite, ShaderName.UnlitTransparentVertexColor);
            ShaderAssetManager.ChangeSpriteShader(homeButton.sprite, ShaderName.UnlitTransparentVertexColor);

            taskButton.isTouchAble = true;
            homeButton.isTouchAble = true;
        }

        SetSoundTex();
    }

    /// <summary>
    /// Marks the game as failed, finishes it, starts the async Home load and resets the tutorial
    /// small step.
    /// </summary>
    private IEnumerator BackToHome() {
        GameFlag.gameFailed = true;
        SoundManager.GetInstance().Play("back");
        GamingUIControler.FinishGame();

        LoadingView.LoadLevelAsync(SceneType.Home, null);
        TutorialsControler.SetSmallStep(0);

        yield return 0;
    }

    private void SetSoundTex() {
        // Texture 1 is shown while sound is closed and texture 0 while it is on.
        if (SoundManager.closeSound) {
            soundButton.sprite.SetImageRegion(soundTex[1]);
        } else {
            soundButton.sprite.SetImageRegion(soundTex[0]);
        }
    }

    private void Pause()
    {
        SoundManager.GetInstance().Play("button");
        GameGlobal.SetTimeScale(false);

        pauseMenu.SetActive(true);

        SoundManager.GetInstance().Pause();

        TouchManager.SetMultiTouch(false);
    }

    private void Resume()
    {
        SoundManager.GetInstance().Play("back");

        GameGlobal.SetTimeScale(true);

        pauseMenu.SetActive(false);

        SoundManager.GetInstance().Resume();

        TouchManager.SetMultiTouch(true);
    }
    
    /// <summary>
    /// Toggles between pause and resume; it does nothing before the game starts or after it is
    /// over.
    /// </summary>
    public void ShowPause(){
        Debug.Log(GameFlag.hasStart + "" + GameFlag.isGameOver);
        if (!GameFlag.hasStart || GameFlag.isGameOver) {
            return;
        }
        if (pauseMenu.activeSelf) {
            Resume();
        } else {
            Pause();
        }
    }
}
