using UnityEngine;

namespace UnityStandardAssets.Effects
{
    public class ParticleSystemMultiplier : MonoBehaviour
    {
        // a simple script to scale the size, speed and lifetime of a particle system

        public float multiplier = 1.0f;
        private void Start()
        {
            ParticleSystem[] systems = GetComponentsInChildren<ParticleSystem>();
            foreach (ParticleSystem system in systems)
            {
                system.startSize *= multiplier;
                system.startSpeed *= multiplier;
                // Lifetime scales by the midpoint of multiplier and 1. For example, multiplier 3
                // gives lifetime ×2.
                system.startLifetime *= Mathf.Lerp(multiplier, 1, 0.5f);
                // Clearing and replaying restarts the system, so its particles use the new values.
                system.Clear();
                system.Play();
            }
        }
    }
}
