/*
 * Drives the legacy particle emitter as rain. Each frame every particle gains 5 units of downward
 * velocity and loses part of its horizontal speed. A particle at or below y -300 has its velocity
 * zeroed first.
 */
using UnityEngine;

public class Rain : MonoBehaviour {
    void Awake() {
    }
	
	// Update is called once per frame
	void Update () {
        Particle[] particles = particleEmitter.particles;
        for (int i = 0; i < particles.Length; i++)
        {
            if (particles[i].position.y <= -300)
                particles[i].velocity = Vector3.zero;

            particles[i].velocity += new Vector3(-0.5f * Time.deltaTime * particles[i].velocity.x, -5, 0);
        }
        particleEmitter.particles = particles;
	}
}
