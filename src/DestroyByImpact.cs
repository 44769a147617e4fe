/*
 * Destroys this object and every object in childrenToDestroy, first spawning destroyEffect at its
 * position when one is set. It happens either when a 2D collision is hard enough or when
 * ChangeBoom is called, which ExplosionGrenade does for each hit carrying this component.
 */
using UnityEngine;

public class DestroyByImpact : MonoBehaviour
{
    public GameObject destroyEffect;
    public GameObject[] childrenToDestroy;
    public float impactRezistence = 5;

   

    void OnCollisionEnter2D(Collision2D collision)
    {
        // The impact speed must be strictly above the threshold: with the default 5, a hit at
        // relative speed exactly 5 leaves the object intact.
        if (collision.relativeVelocity.magnitude > impactRezistence)
        {
            if(destroyEffect != null)
            {
                Instantiate(destroyEffect, transform.position, Quaternion.identity);
            }
            foreach (GameObject ch in childrenToDestroy)
            {
                Destroy(ch);
            }
            Destroy(gameObject);
        }
    }

    public void ChangeBoom()
    {
        if (destroyEffect != null)
        {
            Instantiate(destroyEffect, transform.position, Quaternion.identity);
        }
        foreach (GameObject ch in childrenToDestroy)
        {
            Destroy(ch);
        }
        Destroy(gameObject);
    }
}
