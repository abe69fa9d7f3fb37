using UnityEngine;

public class AvailableBallsText : MonoBehaviour
{
    public static AvailableBallsText instance;

    public Vector3 originalScale;

    void Awake()
    {
        instance = this;
        originalScale = transform.localScale;
    }
}
