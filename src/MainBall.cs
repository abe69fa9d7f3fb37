using UnityEngine;

/// <summary>
/// The object named "MainBall": its ball waits at the pointer between shots.
/// </summary>
public class MainBall : MonoBehaviour
{
    public static MainBall instance;

    public Transform SampleBall;

    void Awake()
    {
        instance = this;
    }

    public void Show()
    {
        SetChildrenActive(true);
    }

    public void Hide()
    {
        SetChildrenActive(false);
    }

    public void Reset()
    {
        Show();
    }

    void SetChildrenActive(bool active)
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(active);
        }
    }
}
