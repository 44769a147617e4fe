/*
 * Breaks a bystander's ragdoll the same way as enemies. A strong enough hit frees the joints and
 * shows blood, and the first time only, a good person killed is reported to GameManager.
 */
using UnityEngine;

public class GoodPeopleByHit : MonoBehaviour
{
    [Tooltip("Max force without breaking the joints")]
    public float breakForce = 1f;
    public HingeJoint2D[] hingeJoints2D;
    public BodyPart[] bodyParts;

    public AudioClip[] deathScream;

    bool isBroken;

    AudioSource audioSource;

    void OnEnable()
    {
        for (int i = 0; i < bodyParts.Length; i++)
        {
            bodyParts[i].gotHit += HandleGotHitFailed;
        }
    }

    void OnDisable()
    {
        for (int i = 0; i < bodyParts.Length; i++)
        {
            bodyParts[i].gotHit -= HandleGotHitFailed;
        }
    }

    void Awake()
    {
        audioSource = GetComponent<AudioSource>();
    }

    void HandleGotHitFailed(string collisionTagName, float hitPower, GameObject bloodParticles)
    {
        // Contact with an enemy body never counts, so a falling or thrown enemy cannot kill a
        // bystander; bullets still do, because GotShoot sends an empty tag.
        if (collisionTagName == TagDefinition.EnemyTag)
        {
            return;
        }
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
            // Several parts can be hit, but isBroken makes the death report and scream fire once.
            if (!isBroken)
            {
                isBroken = true;
                GameManager.instance.GoodPeopleKilled();
                int index = Random.Range(0, deathScream.Length);
                audioSource.PlayOneShot(deathScream[index]);
            }
        }
    }
}
