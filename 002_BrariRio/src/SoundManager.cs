/*
 * Plays the game's sound effects through one persistent manager: one-shot clips use a pool of
 * child AudioSources, and a single looping clip uses the AudioSource on the manager itself. Clips
 * are loaded by name from the AudioSource folder and cached. The mute flag is copied into
 * PlayerPrefControler.soundClose and passed on to MusicManager. Awake reads that saved flag, so
 * PlayerPrefControler.LoadPrefs has to run before the manager wakes for the stored setting to take
 * effect.
 */
using Lantevan.Base;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof(AudioSource))]
public class SoundManager : MonoBehaviour 
{

    private static bool             _closeSound               = false;
	private static SoundManager     _instance                 ;
	private static Dictionary<string, AudioClip> _clipsMap    ;
	private static float            _lastZombieHitTime        ;
	private static float            _lastZombieDeadTime       ;

    private static Pool<AudioSource> _audioSourcePool         = null;
	/// <summary>
	/// The pool is built on first access and parents each new source to the manager, so _instance
	/// must already be set. Freeing a source deactivates its GameObject, and taking one reactivates
	/// it.
	/// </summary>
	private static Pool<AudioSource> audioSourcePool{
		get{
			if(_audioSourcePool == null){
				_audioSourcePool = new Pool<AudioSource>(()=>{
					GameObject obj = new GameObject();
					AudioSource source = obj.AddComponent<AudioSource>();
					source.playOnAwake = false;
                    obj.transform.parent = _instance.transform;
					return source;
				});
				_audioSourcePool.WhenFree = (AudioSource obj) =>{
					obj.gameObject.SetActive(false);
				};
				_audioSourcePool.WhenBusy = (AudioSource obj) =>{
                    obj.gameObject.SetActive(true);
				};
			}
			return _audioSourcePool;
		}
	}
    public static bool              closeSound{
        get{ return _closeSound;}
        set{ _closeSound = value;}
    }
	void Awake()
	{
		_instance = this;
		DontDestroyOnLoad(gameObject);
		_clipsMap = new Dictionary<string, AudioClip>();
        SetMute( PlayerPrefControler.soundClose == 1);
	}
	public static SoundManager GetInstance()
	{
		if(_instance == null)
		{
			_instance = ((GameObject)GameObject.Instantiate(PrefabAssetManager.Load ("Local/CommonUI/SoundManager",typeof(GameObject),false))).GetComponent<SoundManager>();
		}
		return _instance;
	}
    public void StopAll()
    {
        audioSourcePool.FreeAll();
    }
	/// <summary>
	/// Mutes every pooled source, whether busy or free, and the loop source, along with the music,
	/// and stores the flag in the player settings. The flag is not saved to disk here.
	/// </summary>
	public static void SetMute( bool isMute)
	{
        closeSound = isMute;
        if(isMute){
            PlayerPrefControler.soundClose = 1;
        }else{
            PlayerPrefControler.soundClose = 0;
        }
		foreach(AudioSource source in audioSourcePool.BusyList)
		{
			source.mute = isMute;
		}
		foreach(AudioSource source in audioSourcePool.FreeList)
		{
			source.mute = isMute;
		}
		if(_instance != null)
		{
			_instance.audio.mute = isMute;
		}
		MusicManager.GetInstance().SetMute(isMute);
	}
	private bool EnsureClip(string soundName)
	{
		// A clip that fails to load is not cached, so each later call tries to load it again and
		// skips the sound each time.
		if(!_clipsMap.ContainsKey(soundName))
		{
			AudioClip clip = SoundAssetManager.Load("AudioSource/"+ soundName, typeof(AudioClip)) as AudioClip;
			if(clip == null)
			{
				return false;
			}
			_clipsMap.Add(soundName,clip);
		}
		return true;
	}
	public void Play(string soundName,float volume = 1f) 
	{


        if(closeSound)
        {
            return;
        }

        if(EnsureClip(soundName))
        {
            // Each one-shot gets its own pooled source, so overlapping sounds don't cut each other
            // off.
            AudioSource source =  audioSourcePool.GetFreeElement();
            
            source.PlayOneShot(_clipsMap[soundName],volume);
            // The source goes back to the pool half a second after the clip's length has passed.
            StartCoroutine(FreeAudioCoroutine(source,_clipsMap[soundName].length));
        }
    }
    public void Pause()
    {
        // Affects only the looping source; Resume sets its volume back to 1 whatever it was
        // before.
        audio.volume = 0f;
    }

    public void Resume()
    {
        audio.volume = 1f;
    }
	public static float lastZombieDeadTime {
		get {
			return SoundManager._lastZombieDeadTime;
		}
		set {
			SoundManager._lastZombieDeadTime = value;
		}
	}

	public static float lastZombieHitTime {
		get {
			return SoundManager._lastZombieHitTime;
		}
		set {
			SoundManager._lastZombieHitTime = value;
		}
	}

	void Update(){

		// Only the hit timer advances here, counting up from the value other code last set, while
		// the dead time keeps its set value.
		SoundManager._lastZombieHitTime += Time.deltaTime;
	}

    public void PlayLoop(string soundName,float volume = 1f)
    {
        if(closeSound)
        {
            return;
        }

        if(EnsureClip(soundName))
        {
            // Only one loop plays at a time, and a new clip replaces the one already playing.
            audio.clip = _clipsMap[soundName];
            audio.Play();
        }
    }
    public void StopLoop()
    {
        audio.Stop();
    }
    private IEnumerator FreeAudioCoroutine(AudioSource source, float t)
	{
		yield return new WaitForSeconds(t + 0.5f);
		audioSourcePool.FreeElement(source);
	}
}
