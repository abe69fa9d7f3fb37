using UnityEngine;

public class ColorsManager : MonoBehaviour
{
    public static ColorsManager instance;

    public Color brickColorOnMaxLife;
    public Color brickColorOnMinLife;

    void Awake()
    {
        instance = this;
    }
}
