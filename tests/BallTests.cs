using UnityEngine;
using Xunit;

/// <summary>
/// The ball and the pieces on its path.
/// </summary>
public class BallTests : SceneTest
{
    [Fact]
    public void BallFadesInStartsTurnsAndPauses()
    {
        Tiles(0, 3);
        ball ball = Ball();
        // Run(0.24f) rounds 0.24 / 0.02 to 12 frames, so alpha is checked mid-fade; 15 more frames
        // should bring it near 1 while x stays 0.
        PlayerLoop.Run(0.24f);
        Assert.InRange(ball.GetComponent<SpriteRenderer>().color.a, 0.3f, 0.7f);
        PlayerLoop.Run(0.3f);
        Assert.InRange(ball.GetComponent<SpriteRenderer>().color.a, 0.9f, 1f);
        Assert.Equal(0f, ball.transform.position.x);

        // "mouse 0" is the name Input.GetMouseButtonDown(0) looks up. Run(0.5f) is 25 frames, and
        // the expected 0.48 equals 24 × 0.02, one frame fewer than the run.
        PlayerLoop.Press("mouse 0");
        PlayerLoop.Run(0.5f);
        Assert.Equal(0.48f, ball.transform.position.x, 3);
        Assert.Equal("right", ball.direction());

        // Input.GetKeyDown(KeyCode.P) lowercases the key name, so "p" matches. A press lasts one
        // frame, so space is down only in the first of the next 10 frames, and it must change
        // neither position nor direction while paused.
        PlayerLoop.Press("p");
        PlayerLoop.Frame();
        float paused = ball.transform.position.x;
        PlayerLoop.Press("space");
        PlayerLoop.Run(0.2f);
        Assert.Equal(paused, ball.transform.position.x);
        Assert.Equal("right", ball.direction());

        // After unpausing, 5 frames run before the next space, which is expected to turn the ball
        // down and keep it moving.
        PlayerLoop.Press("p");
        PlayerLoop.Run(0.1f);
        PlayerLoop.Press("space");
        PlayerLoop.Frame();
        Assert.True(ball.transform.position.x > paused);
        Assert.Equal("down", ball.direction());
    }

    [Fact]
    public void BallOffThePathDiesAndReloadsTheScene()
    {
        Load("Level");
        // This counts only loads from here on. None is expected while the ball dies, and exactly
        // one by 1.1 s after the press.
        int loads = 0;
        UnityEngine.SceneManagement.SceneManager.sceneLoaded += (scene, mode) => loads++;
        Tiles(0, 0);
        ball ball = Ball();
        PlayerLoop.Press("space");
        // After 20 frames the ball is expected hidden, with its particle child active and x
        // between 0.28 and 0.31.
        PlayerLoop.Run(0.4f);
        Assert.False(ball.GetComponent<SpriteRenderer>().enabled);
        Assert.True(ball.particleSystem.gameObject.activeSelf);
        Assert.InRange(ball.transform.position.x, 0.28f, 0.31f);
        Assert.Equal(0, loads);

        PlayerLoop.Run(0.7f);
        Assert.Equal(1, loads);
        Assert.Equal("Level", Scene);
        // The stub's scene load removes every root object not marked to be kept, and the test
        // expects no active object tagged Player to be left.
        Assert.Null(GameObject.FindGameObjectWithTag("Player"));
    }

    [Fact]
    public void GateKillsTheBallAndButtonOpensItsGates()
    {
        Tiles(0, 5);
        ball ball = Ball();
        // The button names gateA through GateTag, and gateB carries a different tag, so only the
        // first gate is expected to open.
        GameObject button = Obj("button", 1, 0, box: 0.5f);
        button.AddComponent<Animator>();
        button.AddComponent<GateButton>().GateTag = "gateA";
        GameObject open = Obj("gateA", 2, 0, "gateA", box: 0.5f);
        open.AddComponent<Gate>();
        Obj("gateB", 3, 0, "gateB", box: 0.5f).AddComponent<Gate>();
        PlayerLoop.Press("space");
        PlayerLoop.Run(1.2f);
        // After 60 frames the ball has passed the button, gateA is inactive and the button's
        // animator reports isPressed.
        Assert.False(open.activeSelf);
        Assert.True(button.GetComponent<Animator>().GetBool("isPressed"));

        // The ball is expected to be still visible 2.2 s after the press and hidden by 2.6 s, with
        // gateB left closed.
        PlayerLoop.Run(1f);
        Assert.True(ball.GetComponent<SpriteRenderer>().enabled);
        PlayerLoop.Run(0.4f);
        Assert.False(ball.GetComponent<SpriteRenderer>().enabled);
    }

    /// <summary>
    /// Builds a turn piece on layer 8 with four probe children, set as the left, right, up and down
    /// colliders in that order. Rotating the root moves the probes too, because a child's position
    /// follows its parent's z rotation.
    /// </summary>
    private static Turn Piece(float x, float y, float angle)
    {
        GameObject piece = Probes(Obj("turn", x, y, box: 1), "collider1", "collider2", "collider3", "collider4");
        piece.layer = 8;
        piece.transform.rotation = Quaternion.Euler(new Vector3(0, 0, angle));
        Turn turn = piece.AddComponent<Turn>();
        turn.thisAnimator = piece.AddComponent<Animator>();
        turn.colliderLeft = Probe(piece, "collider1");
        turn.colliderRight = Probe(piece, "collider2");
        turn.colliderUp = Probe(piece, "collider3");
        turn.colliderDown = Probe(piece, "collider4");
        return turn;
    }

    [Fact]
    public void TurnPieceSteersTheBallAndHoldsPressesWhileInside()
    {
        Tiles(0, 1);
        Tiles(-3, -1, 2, true);
        ball ball = Ball();
        Animator look = Piece(2, 0, 0).thisAnimator;
        PlayerLoop.Press("space");
        // This runs 110 frames after the press. A piece at angle 0 sends the ball down, as the
        // theory below also checks, and its animator shows turning.
        PlayerLoop.Run(2.2f);
        Assert.Equal("down", ball.direction());
        Assert.True(look.GetBool("turning"));

        // A press while turning is still shown must leave the direction down.
        PlayerLoop.Press("space");
        PlayerLoop.Frame();
        Assert.Equal("down", ball.direction());

        // Once turning clears, 65 frames later, a fresh press must set the ball going right.
        PlayerLoop.Run(1.3f);
        Assert.False(look.GetBool("turning"));
        PlayerLoop.Press("space");
        PlayerLoop.Frame();
        Assert.Equal("right", ball.direction());
    }

    [Theory]
    [InlineData(0, "down")]
    [InlineData(90, "right")]
    [InlineData(180, "up")]
    [InlineData(179.99998f, "up")]
    [InlineData(270, "left")]
    public void TurnPieceSteersByItsRotation(float angle, string direction)
    {
        Tiles(0, 0);
        ball ball = Ball();
        // The piece sits on the ball's square, so one frame reaches it. 179.99998f checks that an
        // angle just short of 180 still reads as up.
        Piece(0, 0, angle);
        PlayerLoop.Frame();
        Assert.Equal(direction, ball.direction());
    }

    [Theory]
    [InlineData(0)]
    [InlineData(90)]
    [InlineData(90.00001f)]
    [InlineData(180)]
    [InlineData(270)]
    public void SwitchTurnsLinkedPiecesAQuarterOnce(float angle)
    {
        Tiles(0, 0);
        Ball();
        // The piece at (5, 5) and the switch at (10, 0) are both away from the ball, so the first
        // frame only starts the scripts.
        Turn turn = Piece(5, 5, angle);
        GameObject button = Obj("switch", 10, 0, box: 1);
        button.AddComponent<Animator>();
        button.AddComponent<changeTurn>().Turns = new[] { turn.gameObject };
        PlayerLoop.Frame();
        for (int entry = 0; entry < 2; entry++)
        {
            // The switch has no parent, so setting position sets localPosition. Each pass puts the
            // switch over the ball for one frame and then away, so the switch is entered twice.
            button.transform.position = new Vector3(0, 0, 0);
            PlayerLoop.Frame();
            button.transform.position = new Vector3(10, 0, 0);
            PlayerLoop.Frame();
        }
        Vector3 centre = turn.transform.position;
        // Two entries must give one quarter turn. The expected angle is whole: 90.00001 gives 180,
        // and 270 gives 360 % 360 = 0, so no leftover fraction may remain.
        Assert.Equal(System.MathF.Round(angle + 90) % 360, turn.transform.eulerAngles.z);
        // A probe at local (-1, 0) lands at (0, -1) after a 90-degree turn, so these asserts
        // require each field to name the probe now on its side, more than 0.2 from the centre.
        Assert.True(turn.colliderLeft.transform.position.x < centre.x - 0.2f);
        Assert.True(turn.colliderRight.transform.position.x > centre.x + 0.2f);
        Assert.True(turn.colliderUp.transform.position.y > centre.y + 0.2f);
        Assert.True(turn.colliderDown.transform.position.y < centre.y - 0.2f);
    }

    [Theory]
    [InlineData(true, 4, "left")]
    [InlineData(false, 1, "up")]
    public void InvertBlocksFlipTheBallAndFlash(bool horizontal, int area, string direction)
    {
        Tiles(0, 0);
        ball ball = Ball();
        // isHorizontal picks which block applies. One frame must set the reversed direction, the
        // flash bool, and the area integer to the value given.
        ball.isHorizontal = horizontal;
        GameObject block = Obj("block", box: 1);
        Animator look = block.AddComponent<Animator>();
        if (horizontal)
        {
            invertHorizontalBlock flip = block.AddComponent<invertHorizontalBlock>();
            flip.thisAnimator = look;
            flip.area = area;
        }
        else
        {
            invertVerticalBlock flip = block.AddComponent<invertVerticalBlock>();
            flip.thisAnimator = look;
            flip.area = area;
        }
        PlayerLoop.Frame();
        Assert.Equal(direction, ball.direction());
        Assert.True(look.GetBool("flash"));
        Assert.Equal(area, look.GetInteger("area"));
    }

    [Fact]
    public void HoleDropsTheBallToFloorTwo()
    {
        GameObject floorOne = Obj("Path1");
        GameObject floorTwo = Obj("Path2");
        // Find("tile") later takes the first direct child named tile under each floor.
        Tiles(0, 2, parent: floorOne);
        Tiles(2, 5, parent: floorTwo);
        foreach (Transform tile in floorTwo.transform)
        {
            // The lower floor's Floor scripts start disabled, and they are expected to be enabled
            // only after the drop.
            tile.gameObject.AddComponent<Floor>().enabled = false;
        }
        GameObject nested = Probes(Obj("nested", 0, 3, "hole", box: 1), "colliderLeft", "colliderRight", "colliderUp", "colliderDown");
        ball ball = Ball();
        Hole hole = Probes(Obj("hole", 2, 0, box: 1), "left", "right", "up", "down").AddComponent<Hole>();
        hole.fadeTime = 0.5f;
        hole.secondFloorAlpha = 0.7f;
        hole.Path1 = floorOne;
        hole.Path2 = floorTwo;
        hole.objects1 = new[] { nested };
        hole.objects2 = new GameObject[0];
        hole.colliderLeft = Probe(hole.gameObject, "left");
        hole.colliderRight = Probe(hole.gameObject, "right");
        hole.colliderUp = Probe(hole.gameObject, "up");
        hole.colliderDown = Probe(hole.gameObject, "down");
        Transform lower = floorTwo.transform.Find("tile");
        Transform upper = floorOne.transform.Find("tile");
        PlayerLoop.Press("space");
        PlayerLoop.Frame();
        // After one frame the lower floor has no active collider, and its material alpha equals
        // secondFloorAlpha, 0.7.
        Assert.False(lower.GetComponent<Collider2D>().enabled);
        Assert.Equal(0.7f, lower.GetComponent<SpriteRenderer>().material.color.a);

        // After 105 more frames the ball is expected exactly at the hole's centre (2, 0). The
        // upper floor and the objects1 entry lose their colliders, and the nested colliderUp child
        // is switched off, while the lower floor's colliders come back.
        PlayerLoop.Run(2.1f);
        Assert.False(upper.GetComponent<Collider2D>().enabled);
        Assert.False(nested.GetComponent<Collider2D>().enabled);
        Assert.False(nested.transform.Find("colliderUp").gameObject.activeSelf);
        Assert.True(lower.GetComponent<Collider2D>().enabled);
        Assert.False(lower.GetComponent<Floor>().enabled);
        Assert.Equal(new Vector3(2, 0, 0), ball.transform.position);

        // fadeTime is 0.5, so after 25 more frames the scale is back at 0.6 and the lower Floor
        // scripts are on; 25 frames later the ball must be moving on floor two.
        PlayerLoop.Run(0.5f);
        Assert.Equal(0.6f, ball.transform.localScale.x);
        Assert.True(lower.GetComponent<Floor>().enabled);
        PlayerLoop.Run(0.5f);
        Assert.InRange(ball.transform.position.x, 2.4f, 3f);
        Assert.True(ball.GetComponent<SpriteRenderer>().enabled);
    }

    [Fact]
    public void FloorSpriteShowsItsOpenSides()
    {
        // Places a half-size wall on layer 8, the floor layer of the FirstSteps host, half a unit
        // toward each given side. It then adds a floor1 at x and returns that floor's animator.
        Animator Tile(float x, params Vector2[] neighbours)
        {
            foreach (Vector2 side in neighbours)
            {
                Obj("wall", x + side.x / 2, side.y / 2, box: 0.5f).layer = 8;
            }
            floor1 floor = Obj("floor", x).AddComponent<floor1>();
            return floor.thisAnimator = floor.gameObject.AddComponent<Animator>();
        }
        // Walls on the left, right and top leave only the bottom open, while walls on the right
        // and top leave the bottom and left open. The two pieces sit 10 apart so their walls don't
        // meet.
        Animator openBelow = Tile(0, Vector2.left, Vector2.right, Vector2.up);
        Animator openBelowAndLeft = Tile(10, Vector2.right, Vector2.up);
        PlayerLoop.Frame();
        // Each animator must set only the bool that names its full set of open sides.
        Assert.True(openBelow.GetBool("Down"));
        Assert.False(openBelow.GetBool("DownLeft"));
        Assert.True(openBelowAndLeft.GetBool("DownLeft"));
        Assert.False(openBelowAndLeft.GetBool("Down"));
    }
}
