/*
 * Drags a body with the mouse: pressing makes it kinematic so FixedUpdate can move it to the
 * cursor each physics step, and releasing hands it back to physics.
 */
using UnityEngine;

public class MoveBody : MonoBehaviour
{
    bool drag;
    Rigidbody2D myRB;

    void Awake()
    {
        myRB = GetComponent<Rigidbody2D>();
    }
    void FixedUpdate()
    {
        if (drag)
        {
            myRB.MovePosition(Camera.main.ScreenToWorldPoint(Input.mousePosition));
        }
    }

    void OnMouseDown()
    {
        myRB.isKinematic = true;
        drag = true;
    }
    void OnMouseUp()
    {
        myRB.isKinematic = false;
        drag = false;
    }
}
