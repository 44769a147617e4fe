/*
 * Turns an enemy into a loose ragdoll when any of its body parts reports a hit at least as strong
 * as breakForce. The kill is counted with GameManager once, and one random death scream plays.
 */
using UnityEngine;

public class EnableRagdollByHit : MonoBehaviour
{
    [Tooltip("Max force without breaking the joints")]
    public float breakForce = 1f;
    public HingeJoint2D[] hingeJoints2D;
    public BodyPart[] bodyParts;

    public AudioClip[] deathScream;

    bool isBroken;

    AudioSource audioSource;

    /// <summary>
    /// Subscriptions follow enable state, so a disabled enemy ignores hits; OnDisable removes the
    /// same handler so re-enabling does not add duplicates.
    /// </summary>
    void OnEnable()
    {
        for (int i = 0; i < bodyParts.Length; i++)
        {
            bodyParts[i].gotHit += HandleGotHit;
        }
    }

    void OnDisable()
    {
        for (int i = 0; i < bodyParts.Length; i++)
        {
            bodyParts[i].gotHit -= HandleGotHit;
        }
    }

    void Awake()
    {
        audioSource = GetComponent<AudioSource>();
    }

    void HandleGotHit(string collisionTagName, float hitPower, GameObject bloodParticles)
    {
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
            // Joint release and blood repeat on every strong hit, but isBroken limits the kill
            // report and scream to the first one.
            if (!isBroken)
            {
                isBroken = true;
                GameManager.instance.EnemyKilled();
                int index = Random.Range(0, deathScream.Length);
                audioSource.PlayOneShot(deathScream[index]);
            }
        }
    }
}
