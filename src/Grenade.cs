/*
 * Throws a grenade with a launch speed picked from the length of the aiming line that PlayerAim
 * sets. Three seconds later it spawns the destroy effect and removes itself. Bounces bleed off its
 * speed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Grenade : MonoBehaviour
{
    private float speed = 40f;
    Rigidbody2D myRB;
    public GameObject destroyEffect;
    LineRenderer lineRenederer;
    void Awake()
    {
        lineRenederer = GameObject.Find("Aiming Line").GetComponent<LineRenderer>();
        //调整手雷的初速度
        Vector3 lineEnd = lineRenederer.GetPosition(1);
        // The x of the aiming line's second point picks the speed in steps, e.g. x = 1.0 fails the
        // first two tests, passes > 0.8 and gives 30; anything under 0.2 gives 10.
        if (lineEnd.x > 1.6f)
        {
            speed = 40f;
        }
        else if(lineEnd.x > 1.2f)
        {
            speed = 35f;
        }
        else if(lineEnd.x > 0.8f)
        {
            speed = 30f;
        }
        else if(lineEnd.x > 0.6f)
        {
            speed = 25f;
        }
        else if(lineEnd.x >= 0.2f)
        {
            speed = 20f;
        }
        else
        {
            speed = 10f;
        }
        myRB = GetComponent<Rigidbody2D>();
        myRB.velocity = transform.right * speed;
    }

    private void Start()
    {
        StartCoroutine(ChangeBoom()); 
    }

    IEnumerator ChangeBoom()
    {
        yield return new WaitForSeconds(3.0f);
        if(destroyEffect != null)
        {
            Instantiate(destroyEffect, transform.position , Quaternion.identity);
        }
        Destroy(gameObject);
    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        
    }

    /// <summary>
    /// While still rising at 2 or more, each bounce halves the stored speed (40, 20, 10); otherwise
    /// velocity is cut to unit length, nearly stopping it.
    /// </summary>
    void OnCollisionEnter2D(Collision2D collision)
    {    if (myRB.velocity.y >= 2) 
     {
        speed /= 2;
        myRB.velocity = myRB.velocity.normalized * speed;
     }
     else
     {
        myRB.velocity = myRB.velocity.normalized;
     }
   }
}
