/*
 * Each time the object is enabled, schedules its destruction lifeTime seconds later.
 */
using UnityEngine;


public class DestroyOverTime : MonoBehaviour
{
    public float lifeTime = 5f;

    void OnEnable()
    {
        Destroy(gameObject, lifeTime);
    }
}
