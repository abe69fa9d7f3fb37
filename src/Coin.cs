/*
 * Awards one special point when a non-red ball passes through, spawns a CoinPlus1 effect, plays
 * the coin sound and removes its row object at once.
 */
using UnityEngine;

public class Coin : MonoBehaviour
{
    RowObject rowObject;


    // Start is called before the first frame update
    void Start()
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
            // Red-bonus balls leave the coin in place for a later ball.
            if (coll.transform.parent.GetComponent<Ball>().isRedBonus == false)
            {
                ScoreHandler.instance.increaseSpecialPoints(1);
                InstantiatePlusOneText();
                rowObject.DestroySelf();
                SoundsManager.instance.PlayCoinAudio();
            }
        }
    }

    void InstantiatePlusOneText()
    {
        Instantiate(Resources.Load("CoinPlus1"), transform.position, Quaternion.identity);
    }
}
