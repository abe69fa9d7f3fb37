/*
 * Manages a brick's hit points, display and removal. In normal modes without a saved game, Start
 * sets life from the current score, randomly doubles it when the rows manager allows, and rotates
 * half bricks into one of four orientations. Challenge setup instead passes exact values through
 * SetBrickForChallange. Each hit from a non-red ball lowers life, plays a short scale pulse, and
 * either updates the text or destroys the brick through its RowObject.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class Brick : MonoBehaviour
{
    [SerializeField]
    private Sprite[] HalfBricks;

    public SpriteRenderer spriteRenderer;
    public TextMesh lifeText;
    public int life;

    
    [SerializeField]
    private GameObject AnimBrick;

    RowObject rowObject;

    // Start is called before the first frame update
    void Start()
    {
        rowObject = GetComponent<RowObject>();
        // Challenge bricks and bricks restored from a saved game keep the values set elsewhere.
        if (GameManager.CurrentGameMode == GameMode.Challange)
        {
            return;
        }
        string lastGameKey = GameManager.CurrentGameMode + "LastGame";
        if (PlayerPrefs.HasKey(lastGameKey) && !string.IsNullOrEmpty(PlayerPrefs.GetString(lastGameKey)))
        {
            return;
        }
        life = ScoreHandler.instance.score;

        // When IsDouble is true, about 90% of new bricks get twice the score as life.
        if (RowsManager.instance.IsDouble && UnityEngine.Random.value > .1f)
        {
            life *= 2;
        }

        lifeText.text = life.ToString();

        spriteRenderer.color = ColorsManager.instance.brickColorOnMaxLife;
        // Half bricks get 0 to 3 quarter-turns; other names give the range (0, 0), which yields 0.
        int random = UnityEngine.Random.Range(0, name.Contains("HalfBrick") ? 4 : 0);

        setHalfBrickRotation(random);
    }



    void OnCollisionEnter2D(Collision2D coll)
    {
        // gets called if collision is with a ball
        if (coll.transform.parent.tag == "Ball" )
        {
            // Red-bonus balls pass through without dealing damage.
            if (!coll.transform.parent.GetComponent<Ball>().isRedBonus)
            {
                TakeDamage();
                SoundsManager.instance.PlayBrickHitAudio();
            }
        }
	
    }
    void DesableAnimBrick()
    {
        AnimBrick.SetActive(false);
    }


    public void TakeDamage()
    {
        
        life--;
        AnimBrick.SetActive(true);

        // Grows the overlay to 1.2 scale over 0.08 s, then DesableAnimBrick hides it again.
        iTween.ScaleTo(AnimBrick, iTween.Hash("scale", Vector3.one * 1.2f, "time", .08f, "oncomplete", "DesableAnimBrick", "oncompletetarget", gameObject));

        if (life <= 0)
        {
            // Instantiate Particle 
            StartCoroutine(DestroyObject());
        }
        else
        {
            // Update Text 
            UpdateLifeText();
        }
    }

        /// <summary>
        /// Brick is More Red if it has the same value as the life lefty 
        /// </summary>
        /// <returns></returns>
        Color getTargetColorBasedOnLife()
        {
            Color MaxColor = ColorsManager.instance.brickColorOnMaxLife;
            Color MinColor = ColorsManager.instance.brickColorOnMinLife;

                    
            // Because the current score serves as full health, the colour shifts as the score
            // grows even if the brick is not hit.
            int MaxHealt = ScoreHandler.instance.score;
                     
            float Percontage = ((float)life/MaxHealt);
            // Subtracting one step makes the last hit point show MinColor. With score 10 and life
            // 6, 0.6 − 0.1 = 0.5 sits halfway; with life 1 the result is 0. Lerp clamps values
            // below 0 and above 1.
            Percontage -= (1f / MaxHealt);
                    
            Color newColor = Color.Lerp(MinColor,MaxColor, Percontage);
                    
            return newColor;
      
        }
    IEnumerator DamageColorEffect()
    {
        Color targetColor = getTargetColorBasedOnLife();

        float lerper = 0;
        float colorTransitionVelocity = .1f;
        // update color 
        while (lerper < 1)
        {
            // Dividing by 0.1 makes lerper reach 1 after about 0.1 s. Each frame lerps from the
            // already changed colour, so the colour converges faster than a straight blend would.
            lerper += Time.deltaTime / colorTransitionVelocity;
            spriteRenderer.color = Color.Lerp(spriteRenderer.color, targetColor, lerper);
            yield return new WaitForEndOfFrame();
        }
    }
    IEnumerator DestroyObject()
    {
        // Removal waits past the end of this frame and the next physics step before the particle
        // spawns and the row object destroys itself.
        yield return new WaitForEndOfFrame();
        yield return new WaitForFixedUpdate();
        InstantiateDestroyParticle();
        rowObject.DestroySelf();
    }

    void InstantiateDestroyParticle()
    {
        Instantiate(Resources.Load("hitParticle"), transform.position, Quaternion.identity);
    }

    void UpdateLifeText()
    {
        lifeText.text = life.ToString();
    }

  
    void setHalfBrickRotation(int random)
    {
        // The rotation also turns the child text, so its angles are reset to keep the number
        // upright.
        transform.Rotate(0, 0, random * 90);

        spriteRenderer.sprite = HalfBricks[random];
        lifeText.transform.eulerAngles = Vector3.zero;
    }
    public void SetBrickForChallange(int LifeValue,int RotationValue =0)
    {
        life = LifeValue;
        lifeText.text = life.ToString();
        spriteRenderer.color = ColorsManager.instance.brickColorOnMaxLife;
        transform.Rotate(0, 0, RotationValue * 90);

        // RotationValue also indexes HalfBricks, so it must stay within that array's length.
        spriteRenderer.sprite =  HalfBricks[RotationValue];
        lifeText.transform.eulerAngles = Vector3.zero;
    }

 


    public void SetColorBasedOnLife()
    {
        StartCoroutine(DamageColorEffect());
    }
}
