/*
 * Plays the impact clip when a non-bullet object hits faster than 3 units per second, with volume
 * rising linearly with impact speed.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class SoundInImpact : MonoBehaviour
{
    public AudioClip sounds;
    AudioSource audioSource;
    void Awake()
    {
        audioSource = GetComponent<AudioSource>();
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        float relVelocity = collision.relativeVelocity.magnitude;

        if (collision.gameObject.tag != TagDefinition.BulletTag && relVelocity > 3.0f)
        {
            audioSource.volume = (relVelocity - 0.4f) / 0.6f;
            audioSource.PlayOneShot(sounds);
        }
    }
}
