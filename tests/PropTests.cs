/*
 * Tests props in the scenes: grenades, the barrel, the draggable box, the breakable crate, impact
 * sounds and explosion force. Most tests aim and shoot through Play. Others send
 * OnCollisionEnter2D directly with a built Collision2D, or call Explosion.AddExplosionForce, to
 * check exact thresholds.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PropTests : Play
{
    /// <summary>
    /// Throws if the named object is missing, so it is only used on objects the test expects.
    /// </summary>
    static Rigidbody2D Body(string name) { return GameObject.Find(name).GetComponent<Rigidbody2D>(); }

    [Fact]
    public void AGrenadeFliesAtTheLinesSpeedBouncesAndExplodesThreeSecondsLater()
    {
        Launch();
        Open("GrenadeChapters", 1);
        // The aiming line is 1.8 long for the pointer at (6, 12) and 1.2 for the pointer at (14,
        // 1), and the throw speed follows that length: the 1.2 line throws at 30.
        Type("mouse 6 12", "tap Player HandleAimingInput true", "wait 1");
        Assert.Contains("length 1.8", Look("Arm"));
        Type("mouse 14 1", "wait 1");
        Assert.Contains("length 1.2", Look("Arm"));
        Type("tap Player Shoot");
        Assert.Equal(new Vector2(30, 0).ToString(), Body("Grenade(Clone)").velocity.ToString());
        Type("wait 1");
        // A second later, the velocity has reversed to (-1, 0), so the grenade has bounced.
        Assert.Equal(new Vector2(-1, 0).ToString(), Body("Grenade(Clone)").velocity.ToString());
        // The explosion comes after three seconds: it removes the grenade, leaves its effect,
        // pushes the enemy upward, breaks the crate and wins.
        Assert.Contains("sound: EnemyScream", Type("wait 2"));
        Assert.False(Shown("Grenade(Clone)"));
        Assert.True(Shown("GrenadeExplosion(Clone)"));
        Assert.True(Body("EnemyBody").velocity.y > 0);
        Assert.False(Shown("Crate"));
        Assert.True(Shown("WinPanel"));
    }

    [Fact]
    public void ALongerAimingLineThrowsFaster()
    {
        Launch();
        Open("GrenadeChapters", 1);
        // Aiming is turned on once and stays on, so each pointer move changes the next throw; a
        // longer line gives 40, 35, 20 and then 10.
        Type("tap Player HandleAimingInput true");
        foreach (var (pointer, speed) in new[] { ("6 12", 40), ("6 10.5", 35), ("3.5 1", 20), ("1 2", 10) })
        {
            Type("mouse " + pointer, "wait 1", "tap Player Shoot");
            Assert.Equal(speed, Object.FindObjectsOfType<Grenade>().Last().GetComponent<Rigidbody2D>().velocity.magnitude, 3);
        }
    }

    [Fact]
    public void TheBarrelExplodesAndKillsItsEffectVanishesAndTheBoxCanBeDragged()
    {
        Launch();
        Type("tap LevelLoader OpenLast");
        // A shot at (8, 8) sets off the barrel, whose blast kills the enemy and pushes it to the
        // right; the effect object is gone two seconds later.
        Assert.Contains("sound: EnemyScream", Shoot(8, 8));
        Assert.False(Shown("Barrel"));
        Assert.True(Shown("Explosion(Clone)"));
        Assert.True(Body("EnemyBody").velocity.x > 0);
        Assert.True(Shown("WinPanel"));
        Type("wait 2");
        Assert.False(Shown("Explosion(Clone)"));

        // Pressing at (3, -4) and moving to (6, -3) drags the box to the pointer, kinematic while
        // held.
        Type("mouse 3 -4", "tap Box OnMouseDown", "mouse 6 -3", "wait 0.1");
        Assert.Contains("Box (6, -3) kinematic", Look("Box"));
        // Moving far in 0.02 seconds makes a fast hit that plays the box sound and breaks the
        // crate; releasing the box makes it non-kinematic again.
        Assert.Contains("sound: BoxHit at volume 504.", Type("mouse 11.9 -1.6", "wait 0.02"));
        Assert.False(Shown("Crate"));
        Type("tap Box OnMouseUp");
        Assert.DoesNotContain("kinematic", Look("Box"));
    }

    [Fact]
    public void AnImpactMustExceedTheResistanceAndTheCrateBreaksWithItsEffectAndChildren()
    {
        Launch();
        Type("tap LevelLoader OpenLast");
        var crate = GameObject.Find("Crate");
        // A relative velocity of (3, 4) has magnitude exactly 5 and leaves the crate whole, while
        // (3, 4.01) is just over 5 and breaks it, with its lid child and an effect that goes after
        // a second.
        crate.SendMessage("OnCollisionEnter2D", new Collision2D(GameObject.Find("Wall"), new Vector2(3, 4)));
        Type("wait 0.02");
        Assert.True(Shown("Crate"));
        crate.SendMessage("OnCollisionEnter2D", new Collision2D(GameObject.Find("Wall"), new Vector2(3, 4.01f)));
        Type("wait 0.02");
        Assert.False(Shown("Crate"));
        Assert.False(Shown("CrateLid"));
        Assert.True(Shown("Splinters(Clone)"));
        Type("wait 1");
        Assert.False(Shown("Splinters(Clone)"));
    }

    [Fact]
    public void OnlyImpactsOverThreeAndNotOfBulletsMakeASoundBySpeed()
    {
        Launch();
        Type("tap LevelLoader OpenLast");
        var box = GameObject.Find("Box");
        var wall = GameObject.Find("Wall");
        // A speed of 3 is silent, since it must be over three, and a bullet-tagged object is
        // silent even at 20; (0, 3.4) plays the sound.
        Assert.Equal("", Printed(() => box.SendMessage("OnCollisionEnter2D", new Collision2D(wall, new Vector2(3, 0)))));
        var bullet = new GameObject("Shot") { tag = TagDefinition.BulletTag };
        Assert.Equal("", Printed(() => box.SendMessage("OnCollisionEnter2D", new Collision2D(bullet, new Vector2(20, 0)))));
        Assert.Contains("sound: BoxHit at volume 5", Printed(() => box.SendMessage("OnCollisionEnter2D", new Collision2D(wall, new Vector2(0, 3.4f)))));
    }

    [Fact]
    public void AnExplosionPushesLessWithDistanceAndNotAtOrPastItsRadius()
    {
        Launch();
        Type("tap LevelLoader OpenLast");
        // Uses the barrel's destroyEffect Explosion component directly, so the force is applied
        // without any blast.
        var explosion = GameObject.Find("Barrel").GetComponent<DestroyByImpact>().destroyEffect.GetComponent<Explosion>();
        var crate = Body("Crate");
        explosion.AddExplosionForce(crate, 100, new Vector3(9, -2, 0), 5);
        Assert.Equal(new Vector2(1.2f, 0).ToString(), crate.velocity.ToString());
        crate.velocity = Vector2.zero;
        // Blasts from these two centres are expected to add nothing, matching a push that stops at
        // and past radius 5.
        explosion.AddExplosionForce(crate, 100, new Vector3(6, -2, 0), 5);
        explosion.AddExplosionForce(crate, 100, new Vector3(5, -2, 0), 5);
        Assert.Equal(Vector2.zero.ToString(), crate.velocity.ToString());
    }
}
