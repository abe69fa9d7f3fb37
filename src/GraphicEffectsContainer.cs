using UnityEngine;

/// <summary>
/// Parent of the graphic effects.
/// </summary>
public class GraphicEffectsContainer : MonoBehaviour
{
    public static GraphicEffectsContainer instance;

    void Awake()
    {
        instance = this;
    }

    public void Reset()
    {
        DestroyChildren(transform);
    }

    public static void DestroyChildren(Transform parent)
    {
        for (int i = parent.childCount - 1; i >= 0; i--)
        {
            Destroy(parent.GetChild(i).gameObject);
        }
    }
}
