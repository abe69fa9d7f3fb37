using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's scene, as the Unity editor would hold it: its objects, their links and the fields that the
/// inspector sets. Play runs it, and the tests run the scripts through it.
/// </summary>
public class Scene
{
    public GameObject warningGUI, gameOverGUI, oneMoreChanceGUI, levelCompletedGUI, availableBallsText, pointer, character, ball,
        ballsContainer, effects, leftWall, bottomBound, arrow, row, brick, coin, blueBonus, bounceBonus;
    GameObject managers, rowPrefab;

    public static Scene Build()
    {
        var scene = new Scene();
        Engine.Load(scene.Create);
        return scene;
    }

    void Create()
    {
        GameObject camera = Make("Main Camera", null, new Vector3(0, 0, -10), "MainCamera");
        camera.AddComponent<Camera>();
        camera.AddComponent<AudioListener>();

        GameObject skin = Engine.Prefab("DefaultBall");
        skin.AddComponent<BallSprite>().originalScale = new Vector3(0.3f, 0.3f, 1);
        GameObject bouncer = Engine.Prefab("Bouncer");
        bouncer.AddComponent<Collider2D>();

        managers = Make("Managers");
        managers.AddComponent<GameManager>();
        managers.AddComponent<ScoreHandler>();
        managers.AddComponent<RowsManager>();
        managers.AddComponent<ShootHandler>();
        Set(managers.AddComponent<StuckFixer>(), "bouncer", bouncer);
        managers.AddComponent<ShopHandler>().shopItemToUse = skin.GetComponent<BallSprite>();
        managers.AddComponent<AudioSource>();
        SoundsManager sounds = managers.AddComponent<SoundsManager>();
        sounds.bounceAudio = new AudioClip { name = "bounce" };
        sounds.brickHitAudio = new AudioClip { name = "brick hit" };
        sounds.coinAudio = new AudioClip { name = "coin" };
        sounds.gameOverAudio = new AudioClip { name = "game over" };
        sounds.levelCompletedAudio = new AudioClip { name = "level completed" };
        ColorsManager colors = managers.AddComponent<ColorsManager>();
        colors.brickColorOnMaxLife = new Color(1, 0.2f, 0.2f);
        colors.brickColorOnMinLife = new Color(1, 0.9f, 0.3f);
        managers.AddComponent<EditorData>();

        AdNetworks ads = Make("AdNetworks").AddComponent<AdNetworks>();
        ads.AndroidAppId = "test-app";
        ads.AndroidBannerId = "test-banner";
        ads.AndroidInterstitialId = "test-interstitial";
        ads.rewardVideoID = "test-rewarded";
        ads.AdToShowAfterGameOver = 3;
        Make("Leaderboard").AddComponent<Leaderboard>();

        GameObject guis = Make("GUIs");
        GUIManager gui = guis.AddComponent<GUIManager>();
        warningGUI = Make("WarningGUI", guis.transform, active: false);
        gui.gameOverGUI = gameOverGUI = Make("GameOverGUI", guis.transform, active: false);
        gui.oneMoreChanceGUI = oneMoreChanceGUI = Make("OneMoreChanceGUI", guis.transform, active: false);
        gui.levelCompletedGUI = levelCompletedGUI = Make("LevelCompletedGUI", guis.transform, active: false);
        GameObject levelSelector = Make("LevelSelectorGUI", guis.transform);
        gui.levelSelectorGUI = levelSelector.AddComponent<LevelSelectorGUI>();
        GameObject levelButtonTemplate = Make("LevelButton", levelSelector.transform, active: false);
        levelButtonTemplate.AddComponent<LevelButton>();
        Make("Number", levelButtonTemplate.transform).AddComponent<Text>();
        gui.levelSelectorGUI.ButtonObject = levelButtonTemplate;
        availableBallsText = Make("AvailableBallsText", guis.transform);
        availableBallsText.AddComponent<AvailableBallsText>();

        pointer = Make("Pointer", null, new Vector3(0, -3.3f, 0));
        pointer.AddComponent<Pointer>();
        Set(Make("DragHandler").AddComponent<DragHandler>(), "BallPointer", pointer.transform);
        arrow = Make("Arrow", pointer.transform, pointer.transform.position);
        arrow.AddComponent<Arrow>();
        character = Make("Character", null, new Vector3(0, -3.666f, -9));
        character.AddComponent<Character>();

        GameObject mainBall = Make("MainBall", null, pointer.transform.position);
        mainBall.AddComponent<MainBall>();
        ball = Make("Ball", mainBall.transform, pointer.transform.position, "Ball");
        Ball ballScript = ball.AddComponent<Ball>();
        Set(ballScript, "greenBallColor", new Color(0.2f, 1, 0.2f));
        Set(ballScript, "blueBallColor", new Color(0.2f, 0.4f, 1));
        GameObject body = Make("Body", ball.transform, pointer.transform.position);
        body.AddComponent<Rigidbody2D>();
        body.AddComponent<Collider2D>();
        body.AddComponent<SpriteRenderer>();
        body.AddComponent<BallCollisionForwarder>();
        Make("BallSprite", ball.transform, pointer.transform.position).AddComponent<BallSprite>();
        mainBall.GetComponent<MainBall>().SampleBall = ball.transform;

        ballsContainer = Make("BallsContainer");
        ballsContainer.AddComponent<BallsContainer>();
        effects = Make("GraphicEffectsContainer");
        effects.AddComponent<GraphicEffectsContainer>();

        GameObject gameBounds = Make("GameBounds", null, Vector3.zero, "GameBounds");
        leftWall = Make("LeftWall", gameBounds.transform, new Vector3(-2.8f, 0, 0));
        leftWall.AddComponent<Collider2D>();
        Make("RightWall", gameBounds.transform, new Vector3(2.8f, 0, 0)).AddComponent<Collider2D>();
        Make("TopWall", gameBounds.transform, new Vector3(0, 3.6f, 0)).AddComponent<Collider2D>();
        bottomBound = Make("BottomBound", gameBounds.transform, new Vector3(0, -3.7f, 0));
        bottomBound.AddComponent<Collider2D>();
        bottomBound.AddComponent<BottomBound>();

        // A row as the game brings them in: two bricks, a coin, a blue bonus and a bounce bonus, in the columns
        // that SaveGameMode reads. The scene starts with one at the top.
        rowPrefab = Engine.Prefab("Row");
        rowPrefab.AddComponent<Row>();
        MakeBrick("Brick1", 0);
        MakeBrick("Brick2", 1);
        MakeRowObject("Coin", 3, RowObject.ObjectType.COIN).AddComponent<Coin>();
        MakeRowObject("BlueBonus", 4, RowObject.ObjectType.BLUEBONUS).AddComponent<BlueBonus>();
        MakeRowObject("BounceBonus", 6, RowObject.ObjectType.BOUNCEBONUS).AddComponent<BounceBonus>();
        AddRow(3.12f);
    }

    /// <summary>
    /// Brings a new row in at height y, above the rows there, as the game does every turn.
    /// </summary>
    public void AddRow(float y)
    {
        row = Object.Instantiate(rowPrefab, new Vector3(0, y, 0), Quaternion.identity);
        managers.GetComponent<RowsManager>().rows.Add(row.GetComponent<Row>());
        brick = row.transform.Find("Brick1").gameObject;
        coin = row.transform.Find("Coin").gameObject;
        blueBonus = row.transform.Find("BlueBonus").gameObject;
        bounceBonus = row.transform.Find("BounceBonus").gameObject;
    }

    GameObject MakeBrick(string name, int column)
    {
        GameObject go = MakeRowObject(name, column, RowObject.ObjectType.BRICK);
        Brick script = go.AddComponent<Brick>();
        script.spriteRenderer = go.AddComponent<SpriteRenderer>();
        script.lifeText = Make("LifeText", go.transform, go.transform.position).AddComponent<TextMesh>();
        GameObject anim = Make("AnimBrick", go.transform, go.transform.position, active: false);
        anim.AddComponent<SpriteRenderer>();
        Set(script, "AnimBrick", anim);
        Set(script, "HalfBricks", new[] { new Sprite { name = "HalfBrick0" }, new Sprite { name = "HalfBrick1" }, new Sprite { name = "HalfBrick2" }, new Sprite { name = "HalfBrick3" } });
        return go;
    }

    GameObject MakeRowObject(string name, int column, RowObject.ObjectType type)
    {
        GameObject go = Make(name, rowPrefab.transform, new Vector3(-2.32f + 0.78f * column, 0, 0));
        go.AddComponent<Collider2D>().isTrigger = type != RowObject.ObjectType.BRICK;
        RowObject rowObject = go.AddComponent<RowObject>();
        rowObject.objectType = type;
        rowPrefab.GetComponent<Row>().rowObjects.Add(rowObject);
        return go;
    }

    static GameObject Make(string name, Transform parent = null, Vector3 position = default, string tag = "Untagged", bool active = true)
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.SetParent(parent);
        go.transform.position = position;
        go.SetActive(active);
        return go;
    }

    // Sets a field as the inspector does, private [SerializeField] ones too.
    static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
}
