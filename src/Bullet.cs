/*
 * Moves a fired bullet at a fixed speed and plays its shot sound on spawn. Tagged body parts it
 * passes through are reported as shot and pushed. After every bounce off a solid collider its
 * speed is restored.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
   public float speed;
   [Header("Sounds")]
   public AudioClip shootSound;
   public AudioClip[] reflectSound;
   public float impactForce = 50;

   Rigidbody2D myRB;
   AudioSource audioSource;

   void Awake()
   {
      myRB = GetComponent<Rigidbody2D>();
      audioSource = GetComponent<AudioSource>();
      myRB.velocity = transform.right * speed;
      audioSource.PlayOneShot(shootSound);
   }

   void OnTriggerEnter2D(Collider2D collision)
   {
      if(collision.gameObject.tag == TagDefinition.GoodPeopleTag)
      {
         collision.GetComponent<BodyPart>().GotShoot();
         // The push scales with the bullet's current velocity, e.g. speed 20 and impactForce 50
         // give a force of 1000 along the flight path.
         collision.GetComponent<Rigidbody2D>().AddForce(myRB.velocity * impactForce);
      }
      else if(collision.gameObject.tag == TagDefinition.EnemyTag)
      {
         collision.GetComponent<BodyPart>().GotShoot();
         collision.GetComponent<Rigidbody2D>().AddForce(myRB.velocity * impactForce);
      }
   }

   void OnCollisionEnter2D(Collision2D collision)
   {
      // Resets the magnitude after each bounce, so speed lost in the collision never slows the
      // bullet.
      myRB.velocity = myRB.velocity.normalized * speed;
      int randomIndex = Random.Range(0,reflectSound.Length);
      audioSource.PlayOneShot(reflectSound[randomIndex]);
   }
}
