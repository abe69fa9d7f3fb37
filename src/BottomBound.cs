using UnityEngine;

public class BottomBound : MonoBehaviour
{
    public static BottomBound instance;

    // Set once the first ball of a shot is back; later balls then fly to the pointer.
    public bool firstBallReturnedToPointer = false;

    void Awake()
    {
        instance = this;
    }
}
