using UnityEngine;

/// <summary>
/// A ball skin; Ball keeps one as a child.
/// </summary>
public class BallSprite : MonoBehaviour
{
    public Vector3 originalScale = Vector3.one;
}
