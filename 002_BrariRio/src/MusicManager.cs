/*
 * A persistent background music player with a lazily created singleton. PlayByScene picks a track
 * from the scene type and HomeUIController.homeState. PlayMusic restarts playback only when the
 * clip changes, and MusicAppear ramps the volume.
 */
using UnityEngine;
using System.Collections;

public class MusicManager : MonoBehaviour {

	private static MusicManager _instance;
	void Awake () {
		_instance = this;
		DontDestroyOnLoad (gameObject);
	}
	
	public static MusicManager GetInstance () {
		if (!_instance) {
			_instance = (Instantiate (PrefabAssetManager.Load ("Local/CommonUI/MusicManager", typeof(GameObject))) as GameObject).GetComponent<MusicManager> ();
		}
		return _instance;
	}

	private AudioClip LoadClip (string soundName) {
		AudioClip ac = SoundAssetManager.Load ("AudioSource/" + soundName, typeof(AudioClip)) as AudioClip;
		return ac;
	}

	public void PlayByScene (SceneType type) {
		audio.volume = 1;
		// Stopping any running ramp keeps an old fade from overriding the volume just set.
		StopAllCoroutines ();
		if (type == SceneType.Battle) {
			PlayMusic ("music_battle", 1);
		}
		else if (HomeUIController.homeState == UIViewState.Mission) {
			PlayMusic ("music_menu_2",1);
		}
		else {
			PlayMusic ("music_menu_1",1);
		}
	}

	public void PlayMusic (string audioName, float vlum = 1) {
		AudioClip ac = LoadClip (audioName);
		// If the requested clip is already assigned, playback continues uninterrupted.
		if (audio.clip != ac) {
			audio.clip = ac;
			audio.Play ();
			StartCoroutine (MusicAppear (vlum, 1.0f));
		}
	}

	public AudioClip bossMusic;
	public void PlayBossMusic () {
		audio.clip = bossMusic;
		audio.Play ();
		StartCoroutine (MusicAppear (0, 0.7f));
	}

	/// <summary>
	/// Adds 0.05 every 0.1 s until max, then clamps to max. Going from 0 to 0.7 takes 14 steps,
	/// about 1.4 s. When from equals max, as with PlayMusic's default of 1, the loop is skipped.
	/// </summary>
	public IEnumerator MusicAppear (float from = 0, float max = 1.0f) {
		audio.volume = from;
		while (audio.volume < max) {
			audio.volume += 0.05f;
			yield return new WaitForSeconds (0.1f);
		}
		audio.volume = max;
	}

	/// <summary>
	/// Ignored while SoundManager.closeSound is true.
	/// </summary>
	public void SetMusicVolume (float v) {
		if (SoundManager.closeSound) {
			return;
		}
		audio.volume = v;
	}

	public void SetMute (bool isMute) {
		audio.mute = isMute;
	}
}
