using UnityEngine;

public class ShopHandler : MonoBehaviour
{
    public static ShopHandler instance;

    // The ball skin in use.
    public BallSprite shopItemToUse;

    void Awake()
    {
        instance = this;
    }
}
