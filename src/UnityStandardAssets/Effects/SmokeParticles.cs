using UnityEngine;

namespace UnityStandardAssets.Effects
{
    public class SmokeParticles : MonoBehaviour
    {
        // it sets the sound effect to play and plays it.


        public AudioClip[] extinguishSounds;                            // An array of sound effects to pick from.


        private void Start()
        {
            // Integer Random.Range excludes the maximum, so every index is valid. An empty array
            // throws.
            GetComponent<AudioSource>().clip = extinguishSounds[Random.Range(0, extinguishSounds.Length)];
            GetComponent<AudioSource>().Play();
        }
    }
}
