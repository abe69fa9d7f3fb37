using UnityEngine;

public class LevelButton : MonoBehaviour
{
    public ChallangeLevel CL;
}
