/*
 * An empty component whose constructor, Awake and Update do nothing.
 */
using UnityEngine;

public class Sputtering : MonoBehaviour {
    public Sputtering() {

    }
    void Awake() {

    }

    void Update() {

    }
}
