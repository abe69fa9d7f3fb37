using System.Collections.Generic;

/// <summary>
/// One challenge level as GameManager.ReadOneLevel reads it from Resources/Levels.
/// </summary>
public class ChallangeLevel
{
    public int levelNumber;
    public List<BrickData> BrickDataList;
    public int limit;
    public int numberofballs;
    public int levelstounlock;
    public string openleveldialog;
    public int numberofraws;
    public int rowsonstart;
    public bool CanMoveDown;
    public bool LevelCleared;
}
