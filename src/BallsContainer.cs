using UnityEngine;

/// <summary>
/// Parent of the balls in flight.
/// </summary>
public class BallsContainer : MonoBehaviour
{
    public static BallsContainer instance;

    void Awake()
    {
        instance = this;
    }

    public void Reset()
    {
        GraphicEffectsContainer.DestroyChildren(transform);
    }
}
