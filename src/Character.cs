using UnityEngine;

public class Character : MonoBehaviour
{

    public Vector3 originalPosition;
    public static Character instance;

    void Awake()
    {
        instance = this;
        originalPosition = transform.position;
    }
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Follows the pointer on x only. y and z stay where they were in Awake.
        Vector3 position = originalPosition;
        position.x = Pointer.instance.transform.position.x;
        transform.position = position;
    }

   
    public void HideBallSprite()
    {
        MainBall.instance.Hide();

    }
    public void ShowBallSprite()
    {
        print("Show");
        MainBall.instance.Show();
    }

}
