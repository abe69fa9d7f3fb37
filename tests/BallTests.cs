/*
 * Checks how balls behave in the shared test scene. Each test launches balls, stages contacts with
 * Engine.Touch and steps frames with Engine.Frame. It then reads velocities, brick lives and
 * colours, row contents, saved prefs, spawned objects and the pointer. Together the tests cover
 * shooting, brick hits, coins, the red, blue, bounce and green bonuses, the wall-hit bouncer,
 * balls coming back to the pointer, and the ball skin.
 */
using UnityEngine;
using Xunit;

public class BallTests : SceneTest
{
    /// <summary>
    /// Positions and contacts are set on the object holding the ball's rigid body.
    /// </summary>
    static GameObject Body(Ball ball) => ball.rigidBody.gameObject;

    [Fact]
    public void A_shot_ball_flies_in_the_rotated_up_direction()
    {
        Ball ball = Launch();
        // A quarter turn about z turns up into left.
        ball.Shoot(new Quaternion(0, 0, 0.70710678f, 0.70710678f));
        Engine.Frame(5);
        // Up (0, 1) turned a quarter turn is (−1, 0), which at speed 12 is (−12, 0); five 0.02 s
        // frames then carry the ball 1.2 to the left.
        Assert.Equal(new Vector2(-12, 0), ball.rigidBody.velocity);
        Assert.True(Body(ball).transform.position.x < -1);
    }

    [Fact]
    public void A_ball_takes_a_life_from_a_brick_and_breaks_it_at_zero()
    {
        Brick brick = scene.brick.GetComponent<Brick>();
        // Life 2: the first hit leaves 1, and the second breaks the brick.
        brick.SetBrickForChallange(2);
        Ball ball = Launch();

        Engine.Touch(Body(ball), scene.brick);
        Assert.Equal((1, "1"), (brick.life, brick.lifeText.text));
        GameObject highlight = scene.brick.transform.Find("AnimBrick").gameObject;
        Assert.True(highlight.activeInHierarchy);
        Assert.Contains("Sound: brick hit", Printed);
        // Six frames end the hit highlight, which is left at scale 1.2.
        Engine.Frame(6);
        Assert.False(highlight.activeInHierarchy);
        Assert.Equal(Vector3.one * 1.2f, highlight.transform.localScale);

        Engine.Touch(Body(ball), scene.brick);
        // Three frames let the brick go; it leaves the row's list, and a hit particle is spawned.
        Engine.Frame(3);
        Assert.True(scene.brick == null);
        Assert.Equal(4, scene.row.GetComponent<Row>().rowObjects.Count);
        Assert.NotNull(GameObject.Find("hitParticle(Clone)"));
    }

    [Fact]
    public void A_brick_takes_its_life_from_the_score_unless_set_otherwise_and_fades_with_it()
    {
        ScoreHandler.instance.score = 6;
        // A new row's brick takes the score, 6, as its life and starts in the max-life colour.
        scene.AddRow(2.3f);
        Engine.Frame();
        Brick brick = scene.brick.GetComponent<Brick>();
        Assert.Equal((6, "6"), (brick.life, brick.lifeText.text));
        Assert.Equal(ColorsManager.instance.brickColorOnMaxLife, brick.spriteRenderer.color);

        // Life 1 of score 6 is the colour for the lowest life.
        brick.life = 1;
        brick.SetColorBasedOnLife();
        Engine.Frame(10);
        Assert.Equal(ColorsManager.instance.brickColorOnMinLife, brick.spriteRenderer.color);

        // A saved game's bricks keep the life the game gives them, and so do a challenge's.
        PlayerPrefs.SetString("UnlimitedLastGame", "NumberOfBalls=1;Score=6;BallPositionX=0;EmptyRow");
        scene.AddRow(1.5f);
        Engine.Frame();
        // With a saved game, the brick does not take the score of 6 and stays at 0.
        Assert.Equal(0, scene.brick.GetComponent<Brick>().life);
        GameManager.CurrentGameMode = GameMode.Challange;
        scene.AddRow(0.7f);
        // In challenge mode the life set here, 4, survives the next frame.
        scene.brick.GetComponent<Brick>().SetBrickForChallange(4);
        Engine.Frame();
        Assert.Equal((4, "4"), (scene.brick.GetComponent<Brick>().life, scene.brick.GetComponent<Brick>().lifeText.text));
    }

    [Fact]
    public void A_coin_gives_a_point_and_leaves_its_row()
    {
        // Touching a coin adds to the saved CollectedCrown count and spawns CoinPlus1.
        Engine.Touch(Body(Launch()), scene.coin);
        Assert.Equal(1, PlayerPrefs.GetInt("CollectedCrown"));
        Assert.NotNull(GameObject.Find("CoinPlus1(Clone)"));
        Assert.True(scene.coin == null);
        Assert.Equal(4, scene.row.GetComponent<Row>().rowObjects.Count);
        Assert.Contains("Sound: coin", Printed);
    }

    [Fact]
    public void A_red_ball_falls_unseen_through_bricks_and_coins()
    {
        Ball ball = Launch();
        // The red bonus makes the collider a trigger, hides the sprite and sends the ball straight
        // down at 12.
        ball.RedBonusGet();
        Assert.True(ball.childCollider.isTrigger);
        Assert.False(ball.spriteRenderer.enabled);
        Assert.Equal(new Vector2(0, -12), ball.rigidBody.velocity);

        // None of these contacts change the brick, the coin, the crown count or the downward
        // velocity.
        Engine.Touch(Body(ball), scene.brick);
        Engine.Touch(Body(ball), scene.coin);
        Engine.Touch(Body(ball), scene.bounceBonus);
        Assert.Equal(1, scene.brick.GetComponent<Brick>().life);
        Assert.True(scene.coin != null);
        Assert.Equal(0, PlayerPrefs.GetInt("CollectedCrown"));
        Assert.Equal(new Vector2(0, -12), ball.rigidBody.velocity);
    }

    [Fact]
    public void Bonuses_split_bounce_and_tint_the_ball()
    {
        Ball ball = Launch();
        ball.rigidBody.velocity = new Vector2(4, 10);
        // The copy mirrors the x speed: (4, 10) becomes (−4, 10).
        Engine.Touch(Body(ball), scene.blueBonus);
        Ball copy = scene.ballsContainer.transform.GetChild(1).GetComponent<Ball>();
        Assert.Equal(new Vector2(-4, 10), copy.rigidBody.velocity);
        Assert.NotEqual(ball.spriteRenderer.material.color, copy.spriteRenderer.material.color);
        Assert.True(scene.blueBonus.GetComponent<RowObject>().hasToBeDestroyedAtNextRowMoveDown);
        // Each ball splits only once.
        Engine.Touch(Body(ball), scene.blueBonus);
        Engine.Touch(Body(copy), scene.blueBonus);
        Assert.Equal(2, scene.ballsContainer.transform.childCount);

        // The bounce bonus sets one of five velocities, so the test accepts any of them.
        Engine.Touch(Body(ball), scene.bounceBonus);
        var directions = new[] { new Vector2(0, 12), new Vector2(8, 8), new Vector2(-8, 8), new Vector2(-12, -1.2f), new Vector2(12, -1.2f) };
        Assert.Contains(directions, d => d == ball.rigidBody.velocity);
        Assert.True(scene.bounceBonus.GetComponent<RowObject>().hasToBeDestroyedAtNextRowMoveDown);

        // A ball takes the green bonus only once: after the flag is cleared by hand, a second call
        // leaves it false.
        ball.GreenBonusGet();
        Assert.True(ball.isGreenBonus);
        ball.isGreenBonus = false;
        ball.GreenBonusGet();
        Assert.False(ball.isGreenBonus);
    }

    [Fact]
    public void Wall_hits_in_a_row_bring_a_bouncer_and_any_other_hit_starts_the_count_again()
    {
        // With a limit of 3, two wall hits followed by a brick hit start the count again, so the
        // next two wall hits are not enough.
        StuckFixer.instance.maxOnlyBoundHits = 3;
        Ball ball = Launch();
        Engine.Touch(Body(ball), scene.leftWall);
        Engine.Touch(Body(ball), scene.leftWall);
        Engine.Touch(Body(ball), scene.brick);
        Engine.Touch(Body(ball), scene.leftWall);
        Engine.Touch(Body(ball), scene.leftWall);
        Assert.Null(GameObject.Find("Bouncer(Clone)"));
        // The third wall hit in a row brings the bouncer, placed at x 0 and at the ball's height
        // of 1.5.
        Body(ball).transform.position = new Vector3(2, 1.5f, 0);
        Engine.Touch(Body(ball), scene.leftWall);
        Assert.Equal(new Vector3(0, 1.5f, 0), GameObject.Find("Bouncer(Clone)").transform.position);
    }

    [Fact]
    public void The_first_ball_back_moves_the_pointer_and_the_others_fly_to_it()
    {
        Ball first = Launch(), second = Launch();
        // Hiding the ball sprite turns the scene's ball object off.
        scene.character.GetComponent<Character>().HideBallSprite();
        Assert.False(scene.ball.activeInHierarchy);
        Engine.Frame(2);
        Body(first).transform.position = new Vector3(1.5f, -3.5f, 0);
        // The first ball to reach the bottom, at x 1.5, moves the pointer and the character there.
        Engine.Touch(Body(first), scene.bottomBound);
        Engine.Frame(2);
        Assert.True(BottomBound.instance.firstBallReturnedToPointer);
        Body(second).transform.position = new Vector3(-1, 0, 0);
        Engine.Touch(Body(second), scene.leftWall);
        Engine.Frame(30);
        Assert.Equal(1.5f, scene.pointer.transform.position.x);
        Assert.Equal(1.5f, scene.character.transform.position.x);
        Assert.True(first == null);
        Assert.False(scene.ball.activeInHierarchy);

        // At the bottom, the second ball flies to the pointer, which ends at (1.5, −3.3); with no
        // balls left, the scene ball shows again.
        Body(second).transform.position = new Vector3(-1, -3.5f, 0);
        Engine.Frame(60);
        Assert.True(second == null);
        Assert.Equal(new Vector3(1.5f, -3.3f, 0), scene.pointer.transform.position);
        Assert.Empty(ShootHandler.instance.ShootedBalls);
        Assert.True(scene.ball.activeInHierarchy);
    }

    [Fact]
    public void A_ball_wears_the_skin_in_use_at_its_original_scale()
    {
        // The skin in use, DefaultBall, replaces BallSprite at scale (0.3, 0.3, 1) and is
        // MainBall's sample ball.
        Assert.Null(scene.ball.transform.Find("BallSprite"));
        Transform skin = scene.ball.transform.Find("DefaultBall");
        Assert.Equal(new Vector3(0.3f, 0.3f, 1), skin.localScale);
        Assert.Equal(scene.pointer.transform.position, skin.position);
        Assert.Equal(skin, MainBall.instance.SampleBall);
    }
}
