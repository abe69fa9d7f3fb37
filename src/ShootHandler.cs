using System.Collections.Generic;
using UnityEngine;

public class ShootHandler : MonoBehaviour
{
    public static ShootHandler instance;

    public List<Ball> ShootedBalls = new List<Ball>();
    public bool isShooting = false;
    public int ammos = 1;

    void Awake()
    {
        instance = this;
    }

    public void Reset()
    {
        ShootedBalls.Clear();
        isShooting = false;
        BottomBound.instance.firstBallReturnedToPointer = false;
        ammos = 1;
    }
}
