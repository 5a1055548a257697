/*
 * Keeps a particle system animating while the game is paused, and draws it at sorting order 1.
 */
using UnityEngine;

public class ParticleNoTimeScale : MonoBehaviour {

    ParticleSystem particle;
    ParticleSystemRenderer psRenderer;

    void Awake()
    {
        particle = GetComponent<ParticleSystem>();
        psRenderer = GetComponent<ParticleSystemRenderer>();
        psRenderer.sortingOrder = 1;
    }

    void Update()
    {
        // Below a time scale of 0.01, the system is stepped by hand with unscaled time, children
        // included and without restarting.
        if (Time.timeScale < 0.01f)
        {
            particle.Simulate(Time.unscaledDeltaTime, true, false);
        }
    }
}
