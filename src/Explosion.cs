/*
 * Runs the blast once, in Awake, as soon as the object exists. It finds every collider within
 * radius whose GameObject has a Rigidbody2D and pushes that body away from the centre. The push
 * weakens linearly with distance. A hit that also has a BodyPart gets GotShoot after the push.
 */
using UnityEngine;

public class Explosion : MonoBehaviour
{
    public float power = 100;
    public float radius = 5;

    void Awake()
    {
       Collider2D[] colliders = Physics2D.OverlapCircleAll(transform.position, radius);

        foreach (Collider2D hit in colliders)
        {
            if (hit.GetComponent<Rigidbody2D>())
            {
                AddExplosionForce(hit.GetComponent<Rigidbody2D>(), power, transform.position, radius);
                if (hit.GetComponent<BodyPart>())
                {
                    hit.GetComponent<BodyPart>().GotShoot();
                }
            }
        }
    }





    public void AddExplosionForce(Rigidbody2D body, float expForce, Vector3 expPosition, float expRadius)
    {
        var dir = (body.transform.position - expPosition);
        // Linear falloff: with radius 5, a body 2 units away gets 1 - 2/5 = 0.6 of power, and
        // anything at or beyond the radius is clamped to 0. A body exactly at the centre has a
        // zero direction, so it gets no push.
        float calc = 1 - (dir.magnitude / expRadius);
        if (calc <= 0)
        {
            calc = 0;
        }

        body.AddForce(dir.normalized * expForce * calc);
    }
}
