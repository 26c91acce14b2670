/*
 * Builds a zombie look from a randomly chosen head and body, and keeps the head's animation in
 * step with the body's. Awake sets Init as the zombie's delegateInit. Init hides every head, shows
 * one at random and, when bodies exist, gives the body SpriteAnimation a random sequence set. Each
 * frame, Update replays on the head whatever sequence name the body has switched to.
 */
using System.Collections.Generic;
using UnityEngine;

public class ZombieNormalComponentContral : MonoBehaviour {
    public List<FrameSequences> bodys;
    public List<SpriteAnimation> heads;

    SpriteAnimation _head;
    SpriteAnimation _body;
    Zombie _zombie;
    int _headIndex;
    private string _lastSequenceName = string.Empty;
	
    void Awake() {
        zombie.delegateInit = Init;
    }

    Zombie zombie {
        get {
            if (_zombie == null) {
                _zombie = GetComponent<Zombie>();
            }
            return _zombie;
        }
    }

    SpriteAnimation body {
        get {
            if (_body == null) {
                _body = GetComponent<SpriteAnimation>();
            }
            return _body;
        }
    }

    public SpriteAnimation head {
        get {
            return _head;
        }
    }

    void Init() {
        for (int i = 0; i < heads.Count; i++) {
            heads[i].gameObject.SetActive(false);
        }

        // Clearing the name means the next Update always replays the body's current sequence on
        // the newly chosen head.
        _lastSequenceName = string.Empty;

        // Random.Range with ints leaves out the upper bound, so the index runs from 0 to
        // heads.Count − 1.
        _headIndex = Random.Range(0, heads.Count);
        _head = heads[_headIndex];
        _head.gameObject.SetActive(true);
        // The head's frame duration comes from the zombie's fps property.
        _head.frameDuration = zombie.property.fps.value;

        if(bodys.Count > 0)
            body.sequences = bodys[Random.Range(0, bodys.Count)];

    }

    void HeadControl(int index) {

        // The head is told to play only when the body's sequence name changes, not on every frame.
        if (body.currentSequenceName != _lastSequenceName) {
            _lastSequenceName = body.currentSequenceName;
            heads[index].Play(_lastSequenceName, SpriteAnimation.PlayMode.Forward);
        }
    }

    void Update() {
        HeadControl(_headIndex);
    }

}
