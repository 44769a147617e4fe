/*
 * Relays each collision on a body part, with its tag and impact speed, and each shot, reported
 * with power 999, to gotHit subscribers.
 */
using UnityEngine;

public class BodyPart : MonoBehaviour
{
    public event System.Action<string, float, GameObject> gotHit = delegate { };
    public GameObject blood;
    void OnCollisionEnter2D(Collision2D collision)
    {
        gotHit(collision.gameObject.tag, collision.relativeVelocity.magnitude,blood);
    }

    public void GotShoot()
    {
        gotHit("", 999f,blood);
    }
}
