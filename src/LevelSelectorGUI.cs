using System.Collections.Generic;
using UnityEngine;

public class LevelSelectorGUI : MonoBehaviour
{
    // Inactive template with a child "Number" holding a Text, and a LevelButton.
    public GameObject ButtonObject;
    public List<LevelButton> LevelButtonList = new List<LevelButton>();
}
