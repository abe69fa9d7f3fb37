/*
 * Acts as a trigger that sends any non-red ball off in one of five random directions, plays a
 * bounce sound and marks its row object for removal at the next row move-down.
 */
using UnityEngine;

public class BounceBonus : MonoBehaviour
{
    RowObject rowObject;


    // Start is called before the first frame update
    void Awake()
    {
        rowObject = GetComponent<RowObject>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.transform.parent.tag == "Ball")
        {
            Ball ball = coll.transform.parent.GetComponent<Ball>();

            if (ball.isRedBonus == false)
            {
                rowObject.hasToBeDestroyedAtNextRowMoveDown = true;
                SetRandomBallDirection(ball);

                SoundsManager.instance.PlayBounceAudio();
            }
        }
    }

    /// <summary>
    /// Sets a random velocity to the ball after collision
    /// </summary>
    private void SetRandomBallDirection(Ball ball)
    {
        // The integer overload excludes the upper bound, so the values run from 0 to 4 and each
        // branch below is taken with one chance in five.
        int random = Random.Range(0, 5);
        // Clearing velocity first makes the new force the ball's only motion.
        ball.rigidBody.velocity = Vector2.zero;
        if (random == 0)
        {
            ball.rigidBody.AddForce(Vector2.up * ball.velocity);
        }
        if (random == 1)
        {
            // Diagonals are scaled down. With velocity 600 the force is (400, 400), about 566 in
            // magnitude, close to the 600 of straight up.
            ball.rigidBody.AddForce((Vector2.up + Vector2.right) * ball.velocity /1.5f);
        }
        if (random == 2)
        {
            ball.rigidBody.AddForce((Vector2.up + Vector2.left) * ball.velocity /1.5f);
        }
        if (random == 3)
        {
            // Almost horizontal with a slight downward tilt: (-600, -60) at velocity 600.
            ball.rigidBody.AddForce((Vector2.left + Vector2.down * .1f) * ball.velocity);
        }
        if (random == 4)
        {
            ball.rigidBody.AddForce((Vector2.right + Vector2.down * .1f) * ball.velocity);
        }
    }

    
}
