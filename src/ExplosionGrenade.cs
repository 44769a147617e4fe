/*
 * Same blast as Explosion, run once in Awake. Every rigidbody within radius is pushed with linear
 * falloff and any BodyPart gets GotShoot. It also calls ChangeBoom on any hit carrying
 * DestroyByImpact, so breakables are destroyed whatever their impact speed.
 */
using UnityEngine;

public class ExplosionGrenade : MonoBehaviour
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

                // This check sits inside the rigidbody branch. A DestroyByImpact object whose
                // collider's GameObject has no Rigidbody2D is therefore left intact.
                if (hit.GetComponent<DestroyByImpact>())
                {
                    hit.GetComponent<DestroyByImpact>().ChangeBoom();
                }
            }
            
        }
    }





    public void AddExplosionForce(Rigidbody2D body, float expForce, Vector3 expPosition, float expRadius)
    {
        var dir = (body.transform.position - expPosition);
        // Example: radius 5 and distance 4 give 1 - 4/5 = 0.2 of power. Negative values from
        // bodies whose centre lies outside the radius are clamped to 0.
        float calc = 1 - (dir.magnitude / expRadius);
        if (calc <= 0)
        {
            calc = 0;
        }

        body.AddForce(dir.normalized * expForce * calc);
    }
}
