/*
 * Shows a downward-drag arrow that grows from nothing to its scene scale while the player drags
 * down far enough during play, and shrinks back when the drag stops qualifying. Update reads
 * DragHandler and GameManager every frame and calls Show or Hide. The isShowing flag keeps the
 * same animation from restarting each frame. StopAllCoroutines keeps a grow and a shrink from
 * running at once.
 */
using UnityEngine;
using System.Collections;

public class Arrow : MonoBehaviour {


    public static Arrow instance;

    Vector2 maxScale;
    public bool isShowing = false;
    float showVelocity = 2.5f;
    public float dragSensibility = 0.1f;

    // Use this for initialization
    void Awake () {
        instance = this;
        // The scale set in the scene is saved as the target before it is zeroed, so this must come
        // before the next line.
        maxScale = transform.localScale;
        transform.localScale = Vector2.zero;


    }

    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (DragHandler.instance.isDragging == true && GameManager.instance.gameState == GameManager.GameState.game)
        {
            
            
            float distance = DragHandler.instance.DistanceBetweenStartTouchPointAndCurrentTouchPoint();
            bool isGoingDown = DragHandler.instance.isDraggingDown();

            // Both conditions are needed: the drag must pass dragSensibility (0.1 by default) and
            // be heading down.
            if (distance > dragSensibility && isGoingDown == true)
            {
                Show();
            }
            else
            {
                Hide();
            }

        }
        else
        {
            // Outside a drag or the game state, the arrow snaps to zero with no animation.
            // Clearing isShowing lets the next Show play the full grow.
            isShowing = false;
            transform.localScale = Vector3.zero;
        }
	}



    //Used to show the arrow
    public void Show()
    {
        if (isShowing == false)
        {
            StopAllCoroutines();
            isShowing = true;
            StartCoroutine(startShowAnimation());
        }
    }//Fin del Show



    //Used to hide the arrow
    public void Hide()
    {
        if (isShowing == true)
        {
            isShowing = false;
            StopAllCoroutines();
            StartCoroutine(startHideAnimation());
        }
    }//Fin del Hide


    IEnumerator startShowAnimation()
    {
        while ((Vector2)gameObject.transform.localScale != maxScale)
        {
            // MoveTowards moves 2.5 units per second along the vector, so growing from zero to
            // (1,1) takes about 1.41 / 2.5 ≈ 0.57 s. Assigning a Vector2 also sets z to 0.
            transform.localScale = Vector2.MoveTowards(transform.localScale, maxScale, showVelocity * Time.deltaTime);

            yield return new WaitForEndOfFrame();
        }//fin del while

        yield return null;
    }

    IEnumerator startHideAnimation()
    {
        while ((Vector2)gameObject.transform.localScale != Vector2.zero)
        {
            transform.localScale = Vector2.MoveTowards(transform.localScale, Vector2.zero, showVelocity * Time.deltaTime);

            yield return new WaitForEndOfFrame();
        }//fin del while

        yield return null;
    }
}
