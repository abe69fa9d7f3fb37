using UnityEngine;

/// <summary>
/// On the object "GUIs", which also holds the panels.
/// </summary>
public class GUIManager : MonoBehaviour
{
    public static GUIManager instance;

    public LevelSelectorGUI levelSelectorGUI;
    public GameObject gameOverGUI, oneMoreChanceGUI, levelCompletedGUI;

    void Awake()
    {
        instance = this;
    }

    public void ShowGameOverGUI()
    {
        gameOverGUI.SetActive(true);
    }

    public void ShowOneMoreChanceGUI()
    {
        oneMoreChanceGUI.SetActive(true);
    }

    public void ShowLevelCompletedGUI()
    {
        levelCompletedGUI.SetActive(true);
    }
}
