using System.Collections;
using UnityEngine;

/// <summary>
/// Where the balls leave from and come back to.
/// </summary>
public class Pointer : MonoBehaviour
{
    public static Pointer instance;

    public float moveVelocity = 8f;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Moves along x to the first ball back, then takes that ball out the way the others go.
    /// </summary>
    public IEnumerator MoveToBall(Ball ball)
    {
        Vector3 target = transform.position;
        target.x = ball.rigidBody.transform.position.x;
        while (transform.position != target)
        {
            transform.position = Vector3.MoveTowards(transform.position, target, moveVelocity * Time.deltaTime);
            yield return new WaitForEndOfFrame();
        }
        ball.StartCoroutine(ball.moveToPointer());
    }
}
