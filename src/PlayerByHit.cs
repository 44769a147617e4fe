/*
 * Breaks the player's ragdoll when a body part reports a hit of at least breakForce, which
 * defaults to 2 against the enemies' 1. The joints are freed and blood shows, and on the first
 * break only, the player killed is reported and a scream plays.
 */
using UnityEngine;

public class PlayerByHit : MonoBehaviour
{
    [Tooltip("Max force without breaking the joints")]
    public float breakForce = 2f;
    public HingeJoint2D[] hingeJoints2D;
    public BodyPart[] bodyParts;

    public AudioClip[] deathScream;
    bool isBroken;

    AudioSource audioSource;

    /// <summary>
    /// Subscribing on enable and unsubscribing on disable keeps one handler per body part.
    /// </summary>
    void OnEnable()
    {
        for (int i = 0; i < bodyParts.Length; i++)
        {
            bodyParts[i].gotHit += HandlePlayerGotHit;
        }
    }

    void OnDisable()
    {
        for (int i = 0; i < bodyParts.Length; i++)
        {
            bodyParts[i].gotHit -= HandlePlayerGotHit;
        }
    }

    void Awake()
    {
        audioSource = GetComponent<AudioSource>();
    }

    void HandlePlayerGotHit(string collisionTagName, float hitPower, GameObject bloodParticles)
    {
        // Unlike the bystander handler, no tag is ignored, so any collision fast enough counts,
        // enemies included.
        if (hitPower >= breakForce)
        {


            for (int i = 0; i < hingeJoints2D.Length; i++)
            {
                hingeJoints2D[i].useLimits = false;
            }
            if (bloodParticles != null)
            {
                bloodParticles.SetActive(true);
            }
            if (!isBroken)
            {
                isBroken = true;
                GameManager.instance.PlayerKilled();
                int index = Random.Range(0, deathScream.Length);
                audioSource.PlayOneShot(deathScream[index]);
            }
        }
    }
}
