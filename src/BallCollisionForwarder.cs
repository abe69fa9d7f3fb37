using UnityEngine;

/// <summary>
/// On the ball's child that holds its Rigidbody2D and Collider2D: Unity does not pass a child's collisions to
/// its parent, so this hands them to the Ball.
/// </summary>
public class BallCollisionForwarder : MonoBehaviour
{
    void OnCollisionEnter2D(Collision2D coll)
    {
        transform.parent.GetComponent<Ball>().OnChildCollisionEnter2D(coll);
    }
}
