using UnityEngine;

public class StuckFixer : MonoBehaviour
{
    public static StuckFixer instance;

    // Hits in a row on the walls after which a ball counts as stuck.
    public int maxOnlyBoundHits = 10;

    [SerializeField]
    private GameObject bouncer;

    void Awake()
    {
        instance = this;
    }

    public void CreateBouncerAtCenterScreen(float y)
    {
        Instantiate(bouncer, new Vector3(0, y, 0), Quaternion.identity);
    }
}
