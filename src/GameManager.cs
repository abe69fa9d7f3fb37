/*
 * Runs one game session: it tracks the game state, starts and ends rounds, and loads the numbered
 * challenge level files from Resources into ChallangeLevel objects with one level-select button
 * each. Start must load the levels before the buttons are built, because the buttons are made one
 * per loaded level. When the application loses focus during an unlimited run, the board is written
 * into a PlayerPrefs string. If focus comes back to the same run, that string is cleared.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so other scripts can reach this component through GameManager.instance from
    /// their own Start onward.
    /// </summary>
    public static GameManager instance=null;
    public enum GameState
    {
        menu, game, gameover, shop, pause
    };
    public int hideHelpLineAfterXScore;
    public GameState gameState = GameState.menu;
    public bool oneMoreChanceUsed=false;
    public static ChallangeLevel SelectedCL;
    public static int challangeModeSelectedLevel=1;
    /// <summary>
    /// Static, so it lives outside any single round; ResetGame sets it back to zero.
    /// </summary>
    public static int NumberOfRowsGenerated=0;
    /// <summary>
    /// Decides whether SaveGameMode writes anything, and names the PlayerPrefs key, for example
    /// "UnlimitedLastGame".
    /// </summary>
    public static GameMode CurrentGameMode = GameMode.Unlimited;
    public List<ChallangeLevel> ChallangeLevelData = new List<ChallangeLevel>();
    void Awake()
    {
        Application.targetFrameRate = 100;
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        // Stores default values on first run so that the GetInt calls below read a defined value.
        if (!PlayerPrefs.HasKey("CollectedCrown"))//if first run
        {
            PlayerPrefs.SetInt("CollectedCrown", 0);
            PlayerPrefs.Save();
        }
        if (!PlayerPrefs.HasKey("Music"))//if first run
        {
            PlayerPrefs.SetInt("Music", 1);
            PlayerPrefs.Save();
        }
        // The stored flag is 0 or 1, which mutes or unmutes all audio.
        AudioListener.volume = PlayerPrefs.GetInt("Music");




        ChallangeLevelData = new List<ChallangeLevel>();
        ReadLevels();
        CreateLevelButtons();
    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// The first failure in a round only offers the extra chance. The score is reported and the
    /// game-over screen shown only once oneMoreChanceUsed is true.
    /// </summary>
    public void GameOver()
    {
        AdNetworks.instance.HideBanner();

        gameState = GameState.gameover;
        SoundsManager.instance.PlayGameOverAudio();
        if (oneMoreChanceUsed)
        {
            Leaderboard.instance.ReportScore(ScoreHandler.instance.score);
            GUIManager.instance.ShowGameOverGUI();
        }
        else
        {
            GUIManager.instance.ShowOneMoreChanceGUI();
        }
        // Puts the ball counter back to its stored scale in case it was enlarged when the round
        // ended.
        AvailableBallsText.instance.transform.localScale = AvailableBallsText.instance.originalScale;
    }
    public void LevelCompleted()
    {
        AdNetworks.instance.HideBanner();
        //level completed!
        gameState = GameState.gameover;
        SoundsManager.instance.PlayLevelCompletedAudio();
        GUIManager.instance.ShowLevelCompletedGUI();
    }
    /// <summary>
    /// Resets before setting the state to game, so nothing sees the game state while the old board
    /// is still present.
    /// </summary>
    public void StartGame()
    {
        ResetGame();
        AdNetworks.instance.ShowBanner();
        gameState = GameState.game;
    }
    void ResetGame()
    {
        NumberOfRowsGenerated = 0;
        oneMoreChanceUsed = false;
        ScoreHandler.instance.reset();
        Character.instance.transform.position = new Vector3(0, -3.666f, -9);
        RowsManager.instance.Reset();
        ShootHandler.instance.Reset();
        BallsContainer.instance.Reset();
        GraphicEffectsContainer.instance.Reset();
        MainBall.instance.Reset();
    }


    /// <summary>
    /// Loads Levels/1, Levels/2 and so on up to 499, and stops at the first number with no asset. A
    /// gap in the numbering therefore hides every level after it.
    /// </summary>
    public void ReadLevels()
    {
        ChallangeLevelData = new List<ChallangeLevel>();
        
        TextAsset mapFile = null;


       
            for (int levelNumber = 1; levelNumber < 500; levelNumber++)
            {
            mapFile = Resources.Load("Levels/" + levelNumber) as TextAsset;
            if (mapFile == null)
                {
                    return;
                }
                ChallangeLevelData.Add(ReadOneLevel(mapFile.text, levelNumber));
            }
    }

    /// <summary>
    /// Reads one level file line by line. Lines that start with a keyword and a space set one
    /// field. Every other line is a row of space-separated "type_life" tokens, so "1_3" becomes
    /// BrickData(1, 3).
    /// </summary>
    ChallangeLevel ReadOneLevel(string mapText, int levelNumber)
    {
        ChallangeLevel CL = new ChallangeLevel();
        CL.levelNumber = levelNumber;
        CL.BrickDataList = new List<BrickData>();
        string[] lines = mapText.Split(new string[] { "\n" },System.StringSplitOptions.RemoveEmptyEntries);
        List<BrickData> BList = new List<BrickData>();

        foreach (string s in lines)
        {
            if (s.StartsWith("MOVES "))
            {
                string st = s.Replace("MOVES", string.Empty).Trim();
                CL.limit = int.Parse(st);
            }
            else if (s.StartsWith("BALLSONSTART "))
            {
                string st = s.Replace("BALLSONSTART", string.Empty).Trim();
                CL.numberofballs = int.Parse(st);
            }
            else if (s.StartsWith("LEVELSTOUNLOCK "))
            {
                string st = s.Replace("LEVELSTOUNLOCK", string.Empty).Trim();
                CL.levelstounlock = int.Parse(st);
            }
            else if (s.StartsWith("DIALOGTEXT "))
            {
                // Only the prefix is removed and the text is not trimmed, so the dialog keeps its
                // inner spacing.
                string st = s.Replace("DIALOGTEXT ", string.Empty);
                CL.openleveldialog = st;
            }
            else if (s.StartsWith("NUMBEROFRAWS "))
            {
                string st = s.Replace("NUMBEROFRAWS", string.Empty).Trim();
                CL.numberofraws = int.Parse(st);
            }
            else if (s.StartsWith("STARTROWS "))
            {
                string st = s.Replace("STARTROWS", string.Empty).Trim();
                CL.rowsonstart = int.Parse(st);
            }
            else if (s.StartsWith("MOVEDOWN "))
            {
                string st = s.Replace("MOVEDOWN", string.Empty).Trim();
                // Only a value of exactly 1 enables moving down; any other number leaves it false.
                CL.CanMoveDown = int.Parse(st)==1;
            }
            else
            {
                var RowN = s.Split(new string[] { " " }, System.StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < RowN.Length; i++)
                {
                    BList.Add(new BrickData(int.Parse(RowN[i].Split('_')[0]), int.Parse(RowN[i].Split('_')[1])));
                }
            }
        }
        // Bricks are taken in groups of seven, last group first, so the bottom line of the file
        // becomes the first row. With 14 bricks, div is 2: BList[7..13] is added first, then
        // BList[0..6]. Bricks beyond a multiple of seven are not copied.
        int div = BList.Count / 7;
        for (int i = div-1; i >= 0; i--) 
        {
            for (int z = 0; z < 7; z++)
            {
                CL.BrickDataList.Add(BList[i * 7 + z]);
            }
		}

        // A level counts as cleared only when its "ChallangeLevel{n}Cleared" key holds 1.
        if (!PlayerPrefs.HasKey("ChallangeLevel"+levelNumber+"Cleared"))//if first run
        {
            CL.LevelCleared = false;
        }
        else
        {
            CL.LevelCleared = PlayerPrefs.GetInt("ChallangeLevel" + levelNumber + "Cleared")==1;
        }
        return CL;
    }
    /// <summary>
    /// Clones the template button next to itself for each loaded level. Each clone is named and
    /// labelled from 1 upward and holds its ChallangeLevel; the template itself is left as it is.
    /// </summary>
    void CreateLevelButtons()
    {
        LevelSelectorGUI LSM = GUIManager.instance.levelSelectorGUI;
        LSM.LevelButtonList = new List<LevelButton>();
        for (int i = 0; i < ChallangeLevelData.Count; i++)
           {
            GameObject obj = Instantiate(LSM.ButtonObject, LSM.ButtonObject.transform.parent);
            obj.name = "Button" + (i + 1);
            obj.transform.Find("Number").GetComponent<Text>().text = (i+1) + string.Empty;
            LSM.LevelButtonList.Add(obj.GetComponent<LevelButton>());
            obj.GetComponent<LevelButton>().CL = ChallangeLevelData[i];
            obj.SetActive(true);

           }
    }



    /// <summary>
    /// Builds "NumberOfBalls=n;Score=s;BallPositionX=x;" followed by row strings separated by ";"
    /// with none after the last. Challenge runs are never saved.
    /// </summary>
    public void SaveGameMode()//save unlimited mode while in application pause event...
    {
        /*number of balls*/
        if (CurrentGameMode == GameMode.Challange)
            return;
        string s = "NumberOfBalls="+ShootHandler.instance.ammos+";";
        s += "Score=" + ScoreHandler.instance.score + ";";
        s += "BallPositionX=" + Character.instance.transform.position.x + ";";

        var Rows = RowsManager.instance.rows;

        int rowCount = 0;

        float Yoffset =-3.12f;

        float cellSize = 0.78f;
        bool rowsLeft = true;
        // Slots below the first row write nothing. For one row at y=-1.5, slot edges are -2.73,
        // -1.95 and -1.17, so slots 0 and 1 are skipped and slot 2 takes the row. Slots 3 to 8
        // write EmptyRow, giving seven entries.
        for (int z = 0; z < 9; z++)
        {
            
            // Row slots sit at y = -3.12 + 0.78*z, so slot 0 is at -3.12 and slot 8 at 3.12. A row
            // is placed in the first slot whose upper edge, half a unit above it, its y falls below.
            // Rows are matched in list order, so the list must run from low to high y.
            if (Rows[rowCount].transform.position.y < Yoffset + cellSize * z + cellSize / 2
                && rowsLeft)
            {
                s += StringFromRow(Rows[rowCount]) + (z < 8 ? ";" : string.Empty);
                rowCount++;
                if (rowCount == Rows.Count)
                {
                    rowsLeft = false;
                    // Stepping back keeps Rows[rowCount] in range for the remaining slots, while
                    // rowsLeft stops further matches.
                    rowCount--;
                }
            }
            else if (rowCount == 0 && rowsLeft==false)
            {
                s += StringFromRow(null) + (z < 8 ? ";" : string.Empty);
                //empty row
            }
            else if (rowCount > 0)
            {
                s += StringFromRow(null) + (z < 8 ? ";" : string.Empty);
            }

        }

        PlayerPrefs.SetString(CurrentGameMode + "LastGame", s);
        PlayerPrefs.Save();

    }

    /// <summary>
    /// Writes seven column tokens separated by spaces, with "0_0" for empty columns, then removes
    /// the trailing space. rowObjects must run from low to high x. An object at x=0.02 fails the
    /// edges -1.93, -1.15 and -0.37 and matches 0.41 at column 3, giving "0_0 0_0 0_0 X 0_0 0_0
    /// 0_0".
    /// </summary>
    string StringFromRow(Row R)
    {
        string Finalstring = string.Empty;
        if (R == null)
        {
            Finalstring = "EmptyRow";
        }
        else
        {
            int objCount = 0;
            float Xoffset = -2.32f;
            float cellSize = 0.78f;
            bool objectsLeft = true;
            for (int z = 0; z < 7; z++)
            {

                // Columns sit at x = -2.32 + 0.78*z, from -2.32 to 2.36. An object is placed in
                // the first column whose right edge, half a unit past it, its x falls below.
                if (R.rowObjects[objCount].transform.position.x < Xoffset + cellSize * z + cellSize / 2
                    && objectsLeft)
                {
                    Finalstring += GetStringForObject(R.rowObjects[objCount]);
                    objCount++;
                    if (objCount == R.rowObjects.Count)
                    {
                        objectsLeft = false;
                        objCount--;
                    }
                }
                else
                {
                    Finalstring += "0_0 ";
                    //empty square
                }

            }
            Finalstring = Finalstring.Remove(Finalstring.Length - 1, 1);
        }
        return Finalstring;
    }

    /// <summary>
    /// Returns a token in the "type_life" form that ReadOneLevel parses, with its trailing space.
    /// Each bonus type has a fixed code with life 1.
    /// </summary>
    string GetStringForObject(RowObject RO)
    {
        if (RO.objectType == RowObject.ObjectType.SQUAREBONUS)
        {
            return "8_1 ";
        }
        else if (RO.objectType == RowObject.ObjectType.BLUEBONUS)
        {
            return "13_1 ";
        }
        else if (RO.objectType == RowObject.ObjectType.GREENBONUS)
        {
            return "12_1 ";
        }
        else if (RO.objectType == RowObject.ObjectType.BOUNCEBONUS)
        {
            return "11_1 ";
        }
        else if (RO.objectType == RowObject.ObjectType.PLUS)
        {
            return "10_1 ";
        }
        else if (RO.objectType == RowObject.ObjectType.VERTICALBONUS)
        {
            return "7_1 ";
        }
        else if (RO.objectType == RowObject.ObjectType.HORIZONTALBONUS)
        {
            return "6_1 ";
        }
        else if (RO.objectType == RowObject.ObjectType.COIN)
        {
            return "9_1 ";
        }
        //return normal brick icon!
        else
        {//dont need to find object type. there are 4 types of brick. 1_1 demendent of name which is written in format XX_Y Where X found according to BrickHandler switchactivesprite function.
            // The GameObject name decides whether this is a half brick, but the number is read
            // from the sprite name. A sprite "HalfBrick3" gives "4_" followed by the brick's life.
            if (RO.name.Contains("HalfBrick"))//if we have HalfBrickX need to obtain number between 0-8. which will determine which sprite to use
            {
                string Number = RO.brickComponent.spriteRenderer.sprite.name;
                Number = Number.Replace("HalfBrick", string.Empty);
                int finalnumber = int.Parse(Number);
                return (finalnumber + 1) + "_" + RO.brickComponent.life + " ";
            }
            return "1_" + RO.brickComponent.life + " ";
        }
    }

    /// <summary>
    /// Saves only during a round with a score above 1. Regaining focus in that same state clears
    /// the save, so the string survives only while the application stays unfocused or is closed.
    /// </summary>
    private void OnApplicationFocus(bool Focus)
    {
        if (Focus == false)
        {
            if (gameState == GameState.game
                && ScoreHandler.instance.score > 1)//save unlimited mode while in application pause event only when user has played!...
            {
                SaveGameMode();
            }
        }
        else
        {
            if (gameState == GameState.game && ScoreHandler.instance.score > 1)
            {
                PlayerPrefs.SetString(CurrentGameMode + "LastGame", string.Empty);
                PlayerPrefs.Save();
            }
        }
    }
}
