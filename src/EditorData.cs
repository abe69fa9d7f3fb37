/*
 * Exposes its sprite and colour arrays through the static THIS once Start has run.
 */
using UnityEngine;
public class EditorData : MonoBehaviour
{
    public Sprite[] sprites;
    [HideInInspector]
    public Color[] colors;

    public static EditorData THIS;
    void Start()
    {
        THIS = this;
    }


}
