/*
 * Drives a single ball. Awake caches the rigidbody, collider and sprite renderer found on child
 * objects. Each frame the ball's sprite is swapped when the shop selection changes, and balls not
 * parented under an object named MainBall run a polling coroutine that waits until the ball has
 * hit something and dropped below the pointer. At that point the ball either glides to the pointer
 * and destroys itself, or, if it is the first ball back after shooting ended, stops and has the
 * pointer move to it. Bonus pickups and StuckFixer reach the ball through its public methods and
 * flags.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Ball : MonoBehaviour
{

    public Rigidbody2D rigidBody;
    public float velocity = 600f;
    /// <summary>
    /// Speed in world units per second for MoveTowards in moveToPointer; at 60 fps a ball moves
    /// about 0.13 units per frame.
    /// </summary>
    private float pointerReturnVelocity = 8f;
    /*
     * Sprite Stuff
     */
    public SpriteRenderer spriteRenderer;
    public Collider2D childCollider;
    /*
     * Colliders & Conditions
     */

    public int boundOnlyHits = 0;
    /// <summary>
    /// Return logic in HandleReturnToPointer ignores the ball until this is true; it is set by any
    /// child collision and by RedBonusGet.
    /// </summary>
    public bool collidedWithSomething = false;

    /// <summary>
    /// Compared with the shop item's name every frame; a mismatch respawns the sprite child, and
    /// SetBallSpriteFromShop stores the new name so the swap happens once.
    /// </summary>
    public string currentBallSpriteName;

    private void Awake()
    {
        // Physics and collider live on children, so collisions arrive through
        // OnChildCollisionEnter2D rather than this object's own callbacks.
        rigidBody = GetComponentInChildren<Rigidbody2D>();
        childCollider = GetComponentInChildren<Collider2D>();
        spriteRenderer = GetComponentInChildren<SpriteRenderer>();
    }

    void Start()
    {
       
        // Not The Main Ball
        if (transform.parent.name != "MainBall") {
            // start coroutines
            StartCoroutine(HandleReturnToPointer());
        }
       
       
    }

    // Update is called once per frame
    void Update()
    {
        // Check ball sprite 
        if (currentBallSpriteName != ShopHandler.instance.shopItemToUse.name) {
            SetBallSpriteFromShop();
        }
    }

    /// <summary>
    /// Rotating Vector2.up by the quaternion gives the launch direction; with the identity rotation
    /// and velocity 600 the force is (0, 600).
    /// </summary>
    public void Shoot(Quaternion shootDirection)
    {
        // just to use base as default ball direction
        Vector2 direction = shootDirection * Vector2.up;
        rigidBody.AddForce(direction * velocity);
    }

    public IEnumerator  moveToPointer()
    {
        rigidBody.velocity = Vector2.zero;
        // Exact equality ends the loop because MoveTowards lands exactly on the target once the
        // remaining distance is within one step; a moving pointer keeps the loop running.
        while (rigidBody.gameObject.transform.position != Pointer.instance.transform.position)
        {
            rigidBody.gameObject.transform.position = Vector2.MoveTowards(rigidBody.gameObject.transform.position, Pointer.instance.transform.position, pointerReturnVelocity * Time.deltaTime);
            yield return new WaitForEndOfFrame();
        }
        // remove sphere from list
        ShootHandler.instance.ShootedBalls.Remove(this);
        // all balls has returned to pointer => show main ball again 
        if (ShootHandler.instance.ShootedBalls.Count == 0) {
            // The last ball to arrive brings the main ball back.
            MainBall.instance.Show();

        } 
        // destroy all gameobject and nother data related
        Destroy(gameObject);
        yield return null;
      
    }

    public void DestroyBall() {
        // Removes the ball from the shot list without the main-ball check that moveToPointer does.
        ShootHandler.instance.ShootedBalls.Remove(this);
        Destroy(gameObject);
    }

    /// <summary>
    /// The ball becomes an invisible trigger pushed downward; bricks, coins and bounce bonuses
    /// check isRedBonus and ignore it, and collidedWithSomething lets the return logic collect it
    /// once it falls below the pointer.
    /// </summary>
    public void RedBonusGet()
    {
        isRedBonus = true;
        rigidBody.velocity = Vector2.zero;
        childCollider.isTrigger = true;
        spriteRenderer.enabled = false;
        collidedWithSomething = true;
            Vector2 direction = Vector2.down;
            rigidBody.AddForce(direction * velocity);
    }

    [SerializeField]
    private Color greenBallColor;
    public bool isGreenBonus = false;
    public void GreenBonusGet()
    {
        // A ball already tinted green is left as it is, so the flag is not set again.
        if (spriteRenderer.material.color == greenBallColor)
            return;

        isGreenBonus = true;
        spriteRenderer.material.color = greenBallColor;
    }
    [SerializeField]
    private Color blueBallColor;
    public bool isBlueBonus = false;

    public void BlueBonusGet()
    {
        // Stops a ball from splitting more than once.
        if (isBlueBonus == true)
            return;

        isBlueBonus = true;

        // The flag is set before this copy, so the clone starts with isBlueBonus true and cannot
        // split either.
        GameObject newBall = Instantiate(gameObject, transform.position, Quaternion.identity, transform.parent);

        Ball newBallComponent = newBall.GetComponent<Ball>();
        newBallComponent.spriteRenderer.material.color = blueBallColor;
        newBallComponent.isBlueBonus = true;
        newBallComponent.rigidBody.velocity = Vector2.zero;
        // Mirrors the horizontal speed; a ball moving at (3, 5) gets a clone moving at (-3, 5).
        newBallComponent.rigidBody.velocity = new Vector2(-rigidBody.velocity.x, rigidBody.velocity.y);
        
    }

    public bool isRedBonus = false;
    /// <summary>
    /// Counts consecutive hits on objects whose parent is tagged GameBounds, and any other hit
    /// resets the count. Once the count reaches StuckFixer's limit, every further bound hit asks
    /// for a bouncer at the ball's height; with a limit of 5, the fifth and sixth wall hits in a
    /// row both call it.
    /// </summary>
    public void OnChildCollisionEnter2D(Collision2D coll)
    {
        collidedWithSomething = true;

        if (coll.transform.parent.tag == "GameBounds")
        {
            boundOnlyHits++;
            if (boundOnlyHits >= StuckFixer.instance.maxOnlyBoundHits)
            {
                StuckFixer.instance.CreateBouncerAtCenterScreen(rigidBody.transform.position.y);
            }
        }
        else
        {
            boundOnlyHits = 0;
        }
    }

   
    /// <summary>
    /// Replaces the BallSprite child with a copy of the selected shop item at the same position and
    /// scale, then points MainBall.SampleBall at the new sprite.
    /// </summary>
    public void SetBallSpriteFromShop()
    {
        // delete Old Ball
        GameObject oldBallGameObject = GetComponentInChildren<BallSprite>().gameObject;
        Vector3 pos = oldBallGameObject.transform.position;
        Destroy(oldBallGameObject);

        // Spawn New Ball
        GameObject newBall = Instantiate(ShopHandler.instance.shopItemToUse.gameObject);
        newBall.transform.SetParent(this.gameObject.transform);
        newBall.transform.position = pos;
        newBall.transform.localScale = ShopHandler.instance.shopItemToUse.originalScale;
        newBall.name = ShopHandler.instance.shopItemToUse.name;
        currentBallSpriteName = newBall.gameObject.name;
        MainBall.instance.SampleBall = newBall.transform;
    }

    public bool returningToPointer = false;
    public IEnumerator HandleReturnToPointer()
    {
        // wait for the next frame so it does not instant detect wall and return
        yield return new WaitForSeconds(Time.deltaTime);

        // Polls once per frame for the ball's whole life; the loop ends only when the object is
        // destroyed.
        while (true)
        {
            // check user click screen but ball did not
            if (collidedWithSomething && !returningToPointer)
            {
                // This branch applies when the ball is below the pointer line (0.1 units of slack)
                // and either another ball has already come back first or shooting is still in
                // progress. The ball then flies to the pointer itself.
                if (rigidBody.transform.position.y < Pointer.instance.transform.position.y + 0.1f && (BottomBound.instance.firstBallReturnedToPointer || ShootHandler.instance.isShooting))
                {
                    if (isGreenBonus == true)
                    {
                        // A green ball is not collected. While the flag holds, each frame starts
                        // another 0.2 s timer, and the first to finish clears it so a later frame
                        // can collect the ball.
                        StartCoroutine(RemoveGreenBonus());
                    }
                    else if (collidedWithSomething)
                    {
                        returningToPointer = true;
                        // start corutine for moving to the poiter location
                        StartCoroutine(moveToPointer());
                       
                      
                    }
                }
                else if (rigidBody.transform.position.y < Pointer.instance.transform.position.y + 0.1f && !BottomBound.instance.firstBallReturnedToPointer && !ShootHandler.instance.isShooting)
                {
                    // This branch applies to the first ball below the pointer line once shooting
                    // has ended. It stops the ball, starts the pointer moving to it, and sets the
                    // flag so that later balls take the first branch.
                    if (isGreenBonus == true)
                    {
                        StartCoroutine(RemoveGreenBonus());
                    }
                    else
                    {
                        print(this.name + "\t" + this.rigidBody.velocity.magnitude);
                        if (rigidBody != null)
                        {
                            rigidBody.velocity = Vector2.zero;
                        }
                        if (collidedWithSomething)
                        {
                            returningToPointer = true;
                            // The coroutine runs on Pointer, so it is tied to the pointer's
                            // lifetime, not this ball's.
                            Pointer.instance.StartCoroutine(Pointer.instance.MoveToBall(this));
                            BottomBound.instance.firstBallReturnedToPointer = true;
                        }

                    }
                    
                }

            } // end first if
            yield return new WaitForEndOfFrame();
        }
    }

    IEnumerator RemoveGreenBonus()
    {
        // The green mark outlives the first pass below the pointer by 0.2 s, giving the ball an
        // extra bounce.
        yield return new WaitForSeconds(.2f);
        isGreenBonus = false;
    }
}
