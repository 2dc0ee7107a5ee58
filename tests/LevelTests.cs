/*
 * Drives levels through their end: each test builds a short floor row with a ball and a goal,
 * starts the ball, advances the player loop by set amounts of time, then reads the saved progress,
 * the active scene and which music source plays. Most tests share Goal. The memento gate for the
 * last level of each area is given as theory data, with one row at the gate and one just below it.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The goal, the gold and the way back from a level.
/// </summary>
public class LevelTests : SceneTest
{
    /// <summary>
    /// A row of four tiles with the ball at the start, the gold (when asked) at 1 and the goal at
    /// 3; the ball is started.
    /// </summary>
    private static gold Goal(string level, int area, bool withGold, bool withSound = true)
    {
        // Makes a sound controller only when none exists, so one made by the caller beforehand, or
        // by an earlier Goal call in the same test, is reused rather than joined by a second
        // tagged controller.
        if (withSound && GameObject.FindGameObjectWithTag("SoundController") == null)
        {
            Sound();
        }
        LevelController levelController = Obj("level", tag: "levelController").AddComponent<LevelController>();
        levelController.levelArea = area;
        // Its Start needs a sound controller; End only reads levelArea.
        levelController.enabled = withSound;
        Tiles(0, 3);
        Ball().speed = 2;
        End end = Obj("goal", 3, 0, "end", box: 0.5f).AddComponent<End>();
        end.level = level;
        end.nextLevel = "Next";
        PlayerLoop.Press("space");
        if (!withGold)
        {
            return null;
        }
        // The gold sits at x = 1, between the ball and the goal, and is linked to that goal so
        // collecting it can count toward the level being complete.
        gold gold = Obj("gold", 1, 0, box: 0.5f).AddComponent<gold>();
        gold.end = end;
        return gold;
    }

    [Fact]
    public void GoalPullsTheBallInAndSavesTheFinish()
    {
        Goal("FirstSteps", 1, false);
        // At 1.9 s the ball rests exactly on the goal and has nearly faded out, but nothing is
        // saved yet; 0.3 s more saves the finish and loads the next scene.
        PlayerLoop.Run(1.9f);
        GameObject ball = GameObject.FindGameObjectWithTag("Player");
        Assert.Equal(new Vector3(3, 0, 0), ball.transform.position);
        Assert.True(ball.GetComponent<SpriteRenderer>().color.a < 0.1f);
        Assert.Equal(0, PlayerPrefs.GetInt("FirstStepsFinished", 0));

        PlayerLoop.Run(0.3f);
        Assert.Equal(1, PlayerPrefs.GetInt("FirstStepsFinished", 0));
        Assert.Equal(0, PlayerPrefs.GetInt("FirstStepsComplete", 0));
        Assert.Equal(0, PlayerPrefs.GetInt("Mementos", 0));
        Assert.Equal("Next", Scene);
    }

    [Fact]
    public void GoldTellsItsGoalAndIsGone()
    {
        gold gold = Goal("FirstSteps", 1, true);
        PlayerLoop.Run(0.5f);
        // Unity's overloaded equality makes a destroyed gold compare equal to null, so this checks
        // the gold was removed once the ball passed x = 1.
        Assert.True(gold == null);

        PlayerLoop.Run(1.7f);
        Assert.Equal(1, PlayerPrefs.GetInt("FirstStepsComplete", 0));
        Assert.Equal(1, PlayerPrefs.GetInt("Mementos", 0));
        Assert.Equal(1, PlayerPrefs.GetInt("Area1Mementos", 0));
    }

    [Fact]
    public void SecondFinishWithGoldAddsNoMemento()
    {
        // The same level is finished twice: the first finish with gold raises both counts from 0
        // to 1, and the second, with the level already complete, must leave both at 1.
        for (int finish = 0; finish < 2; finish++)
        {
            Goal("Lost", 2, true);
            PlayerLoop.Run(2.2f);
        }
        Assert.Equal(1, PlayerPrefs.GetInt("Mementos", 0));
        Assert.Equal(1, PlayerPrefs.GetInt("Area2Mementos", 0));
    }

    /// <summary>
    /// For DownDown, 3 mementos go on to Next with area 2 music, while 2 fall back to AreaSelect
    /// with the menu music, index 0 of Music. Area 5 has no gate and ends on the menu music.
    /// </summary>
    [Theory]
    [InlineData("DownDown", 1, 3, "Next", 2)]
    [InlineData("DownDown", 1, 2, "AreaSelect", 0)]
    [InlineData("Lost", 2, 10, "Next", 3)]
    [InlineData("Lost", 2, 9, "AreaSelect", 0)]
    [InlineData("PerfectMess", 3, 18, "Next", 4)]
    [InlineData("PerfectMess", 3, 17, "AreaSelect", 0)]
    [InlineData("BuildUp", 4, 25, "Next", 5)]
    [InlineData("BuildUp", 4, 24, "AreaSelect", 0)]
    [InlineData("Finally", 5, 0, "Next", 0)]
    public void LastLevelOfAnAreaGoesOnOnlyWithEnoughMementos(string level, int area, int mementos, string scene, int music)
    {
        PlayerPrefs.SetInt("Mementos", mementos);
        SoundController sound = Sound();
        Music(sound, area).Play();
        Goal(level, area, false);
        PlayerLoop.Run(2.2f);
        Assert.Equal(scene, Scene);
        Assert.False(Music(sound, area).isPlaying);
        Assert.True(Music(sound, music).isPlaying);
    }

    [Theory]
    [InlineData("DownDown", 1, 2)]
    [InlineData("Lost", 2, 9)]
    [InlineData("PerfectMess", 3, 17)]
    [InlineData("BuildUp", 4, 24)]
    public void BelowTheGateWithoutASoundControllerGoesToAreaSelect(string level, int area, int mementos)
    {
        PlayerPrefs.SetInt("Mementos", mementos);
        Goal(level, area, false, false);
        PlayerLoop.Run(2.2f);
        Assert.Equal("AreaSelect", Scene);
    }

    [Theory]
    [InlineData(1, "AwakeAreaSelect", false)]
    [InlineData(2, "EcstaticAreaSelect", true)]
    [InlineData(3, "LostAreaSelect", false)]
    [InlineData(4, "FoundAreaSelect", true)]
    [InlineData(5, "ChangedAreaSelect", false)]
    public void BackFromALevelGoesToItsAreaSelect(int area, string scene, bool button)
    {
        SoundController sound = Sound();
        LevelController level = Obj("level", tag: "levelController").AddComponent<LevelController>();
        level.levelArea = area;
        PlayerLoop.Frame();
        Music(sound, area).Play();
        // The button path calls goBack directly; the other path needs the escape key to be read
        // during the next frame.
        if (button)
        {
            level.goBack();
        }
        else
        {
            PlayerLoop.Press("escape");
        }
        PlayerLoop.Frame();
        Assert.Equal(scene, Scene);
        Assert.False(Music(sound, area).isPlaying);
        Assert.True(sound.menuMusic.isPlaying);
    }
}
