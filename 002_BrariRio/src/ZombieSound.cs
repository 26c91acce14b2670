/*
 * Component that makes Unity add an AudioSource beside it, and holds an array of clips set in the
 * Inspector.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(AudioSource))]

public class ZombieSound : MonoBehaviour {
    AudioSource _audioSource;
    public AudioClip[] clips;
    Dictionary<string, AudioClip> _clipsMap;

    void Awake() {
    }

    public void Stop() {
    }

    public void Play(string name) {
    }
}
