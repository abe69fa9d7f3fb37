/*
 * When a ball's child collider enters this trigger, the ball splits through BlueBonusGet, a bounce
 * sound plays, and the row object is marked for removal at the next row move-down.
 */
using UnityEngine;

public class BlueBonus : MonoBehaviour
{

    RowObject rowObject;



    // Start is called before the first frame update
    void Awake()
    {
        rowObject = GetComponent<RowObject>();
    }

    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.transform.parent.tag == "Ball")
        {
            rowObject.hasToBeDestroyedAtNextRowMoveDown = true;

            var ball = coll.transform.parent.GetComponent<Ball>();
            ball.BlueBonusGet();
            SoundsManager.instance.PlayBounceAudio();
        }
    }


}
