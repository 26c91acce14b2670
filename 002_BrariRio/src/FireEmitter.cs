/*
 * Once every 60 frames this object's legacy particle emitter fires one particle, and every frame
 * that any of its particles is at or above y 100, the fireworks emitter bursts 20 particles.
 */
using UnityEngine;

public class FireEmitter : MonoBehaviour {
    public GameObject fireworks;
    private ParticleEmitter p;

    void Awake() {
        p = fireworks.GetComponent<ParticleEmitter>();
    }
	
	// Update is called once per frame
	void Update () {
        if(Time.frameCount % 60 == 0){
            particleEmitter.Emit(1);
        }

        Particle[] particles = particleEmitter.particles;
        foreach (Particle p in particles)
        {
            if (p.position.y >= 100)
                this.p.Emit(20);
        }
        particleEmitter.particles = particles;
	}
}
