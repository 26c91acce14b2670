/*
 * Drives the sibling Sprite through named frame sequences. While playing, Update adds up elapsed
 * time, and each time it passes frameDuration it advances the frame, wrapping within the sequence,
 * and sets that region on the sprite. On the last frame, the first queued name, if any, is started
 * from frame 0 and delegateSequenceEnd is raised. Other frames raise delegateSequenceMiddle
 * instead. Play(key, mode) selects a sequence by name and shows its first frame at once.
 * PlayQueued appends names and starts the first one if nothing is playing.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(Sprite))]
public class SpriteAnimation : BaseMonoBehaviour {

    #region PlayerAPI

    /// <summary>
    /// Every name except StopQueue is an alias of Normal (value 0), so the switch handles them the
    /// same way.
    /// </summary>
    public enum PlayMode {
        Normal = 0,
        StopQueue = 1,
        kForward = Normal,
        Forward = Normal,
        Once = Normal,
        Continue = Normal
    }

    public Action<string> delegateSequenceEnd;
    public event Action<int> delegateSequenceMiddle;


    #endregion


    #region Updatable Members

    /// <summary>
    /// This is the number of seconds each frame stays on screen, limited to between 1/60 and 5 in
    /// the inspector.
    /// </summary>
    [Range(1f / 60, 5)]
    public float     frameDuration = 1f;

    #endregion

    private List<string>    _queueList = new List<string>();

    public FrameSequences   sequences;

    public bool     autoPlay;

    #region Initialized

    void Reset()
    {
        _isPlaying = false;
        _sequenceIndex = 0;
        _frameIndex = 0;
    }

    void Awake()
    {
        _isPlaying = false;
    }

    void Start()
    {
        if(autoPlay)
            Play();
    }

    #endregion


    #region Status Properties



    /// <summary>
    /// This restarts the current sequence at frame 0 without redrawing the sprite. The first change
    /// happens after frameDuration.
    /// </summary>
    public void Play()
    {
        _isPlaying = true;
        _timeCount = 0;
        _frameIndex = 0;

    }

    private float   _timeCount;
    private bool    _isPlaying;
    private int _sequenceIndex;
    private int _frameIndex;

    public FrameSequences.Sequence currentSequence
    { 
        get{ return sequences[_sequenceIndex]; }
    }

    public TextureRegion    currentFrame
    {
        get { return currentSequence[_frameIndex]; }
    }

    public bool isLastFrame
    {
        get {   
            if (currentSequence == null)
            {
                return true;
            }

            return _frameIndex == currentSequence.frameCount - 1;
        }
    }

    public TextureRegion ToNextFrame()
    {
        // The modulo makes a sequence loop. For example, with 4 frames, index 3 goes to 0.
        _frameIndex = (_frameIndex + 1) % currentSequence.frameCount;
        return currentFrame;
    }

    public void    Play(string key, PlayMode mode = PlayMode.Normal)
    {
        _isPlaying = true;
        _timeCount = 0;
        switch(mode)
        {
            case PlayMode.Normal:
            {
                // The result of IndexOf is used directly as the sequence index.
                _sequenceIndex = sequences.IndexOf(key);
                _frameIndex = 0;
            }
            break;
            case PlayMode.StopQueue:
            {
                _sequenceIndex = sequences.IndexOf(key);
                _frameIndex = 0;
                _queueList.Clear();
            }
            break;
        }

        // Frame 0 is shown immediately rather than after the first interval.
        sprite.SetImageRegion(currentFrame);
    }

    public void     PlayQueued(string key, int times =1)
    {
        for (int i = 0; i < times; i++)
        {
            _queueList.Add(key);
        }

        // When idle, the first entry is played and taken off the queue. For example,
        // PlayQueued("walk", 2) plays walk and leaves one walk queued.
        if (!_isPlaying)
        {
            Play(_queueList[0], PlayMode.Normal);
            _queueList.RemoveAt(0);
        }
    }

    public void     ClearQueue()
    {
        _queueList.Clear();
    }

    public string currentSequenceName
    {
        get { return currentSequence.name; }
    }

    public bool     isPlaying 
    {
        get { return _isPlaying; }
    }

    public void Stop()
    {
        _isPlaying = false;
    }

    public void Resume()
    {
        _isPlaying = true;
    }

    private void CheckQueueAndPlay()
    {
        if (_queueList.Count == 0)
            return ;
        Play(_queueList[0], PlayMode.Normal);
        _queueList.RemoveAt(0);
    }

    void Update()
    {

        if (!_isPlaying)
        {
            return ;
        }

        _timeCount += Time.deltaTime;

        if (_timeCount > frameDuration)
        {
            // This flag is computed first because CheckQueueAndPlay resets the frame index, which
            // would change isLastFrame.
            bool startedQueued = isLastFrame && _queueList.Count > 0;
            if (isLastFrame)
            {
                // Starting a queued sequence resets its frame to 0, which is then shown without
                // advancing.
                CheckQueueAndPlay();
                // If a queued sequence just started, the name passed is the new sequence's name;
                // otherwise it is the finished one.
                if(delegateSequenceEnd != null) { delegateSequenceEnd(currentSequenceName); }
            }
            else
            {
                // The index passed is that of the frame about to be left.
                if(delegateSequenceMiddle != null) { delegateSequenceMiddle(_frameIndex); }
            }

            if (_isPlaying && !startedQueued)
            {
                sprite.SetImageRegion(ToNextFrame());
                // The overshoot is kept. For example, a duration of 0.1 and a count of 0.13 leaves
                // 0.03. After a queued start, Play has already set the count to 0.
                _timeCount -= frameDuration;
            }
        }

    }

    #endregion
}
