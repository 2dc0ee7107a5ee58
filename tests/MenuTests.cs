/*
 * Exercises the menu controllers by building their buttons, labels and sound sources in code, then
 * stepping the player loop frame by frame. Each test checks interactable states, text, the
 * selected object, the loaded scene and which music source plays. Helpers build a level button, a
 * five-area select screen and a start menu. The start menu helper loads its scene first, and the
 * area-select theory loads a starting scene before building the menu, because where some actions
 * lead depends on the current scene.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Menus, their buttons and labels, and the music that carries across scenes.
/// </summary>
public class MenuTests : SceneTest
{
    /// <summary>
    /// Builds a level button in area 2 that unlocks from previousLevelName, with a hidden
    /// mementoFull child shown when the level has its memento.
    /// </summary>
    private static levelMenuButtonController LevelButton(string previousLevel, string level)
    {
        GameObject button = Obj(level);
        button.AddComponent<Button>();
        levelMenuButtonController controller = button.AddComponent<levelMenuButtonController>();
        controller.previousLevelName = previousLevel;
        controller.levelName = level;
        controller.area = 2;
        Obj("mementoFull", parent: button).SetActive(false);
        return controller;
    }

    [Fact]
    public void LevelButtonsUnlockShowTheMementoAndLoadTheLevel()
    {
        SoundController sound = Sound();
        EventSystem events = Obj("events", tag: "EventSystem").AddComponent<EventSystem>();
        GameObject empty = Obj("empty", tag: "Empty");
        // AFinished unlocks the button that follows A, and BComplete shows the memento on B.
        // Button C follows X, which has no saved finish, so it stays locked.
        PlayerPrefs.SetInt("AFinished", 1);
        PlayerPrefs.SetInt("BComplete", 1);
        Button locked = LevelButton("X", "C").GetComponent<Button>();
        Button open = LevelButton("A", "B").GetComponent<Button>();
        Button first = LevelButton("None", "F").GetComponent<Button>();
        // The button that follows "None" starts non-interactable and is expected to stay that way
        // after the first frame.
        first.interactable = false;
        PlayerLoop.Frame();
        Assert.False(locked.interactable);
        Assert.True(open.interactable);
        Assert.False(first.interactable);
        Assert.False(locked.transform.Find("mementoFull").gameObject.activeSelf);
        Assert.True(open.transform.Find("mementoFull").gameObject.activeSelf);

        // Holding left must move the event system's selection to the object tagged Empty.
        PlayerLoop.Hold("left");
        PlayerLoop.Frame();
        Assert.Same(empty, events.currentSelectedGameObject);

        sound.menuMusic.Play();
        // Clicking the unlocked button swaps the menu music for the music of its area, 2, and
        // loads the level it names.
        open.onClick.Invoke();
        PlayerLoop.Frame();
        Assert.False(sound.menuMusic.isPlaying);
        Assert.True(sound.area2Music.isPlaying);
        Assert.Equal("B", Scene);
    }

    private static MenuController AreaSelect()
    {
        Sound();
        MenuController menu = Obj("menu").AddComponent<MenuController>();
        // Slot 0 stays null so each index matches its area number. Obj gives every icon the
        // SpriteRenderer whose alpha is checked later.
        Button[] areas = new Button[6];
        for (int i = 1; i <= 5; i++)
        {
            GameObject area = Obj("Area" + i);
            areas[i] = area.AddComponent<Button>();
            Obj("LevelsComplete", parent: area).AddComponent<Text>();
            Obj("LevelsCompleteSubtitle", parent: area).AddComponent<Text>().text = "Mementos";
            Obj("Area" + i + "Icon", parent: area);
        }
        menu.Area1 = areas[1];
        menu.Area2 = areas[2];
        menu.Area3 = areas[3];
        menu.Area4 = areas[4];
        menu.Area5 = areas[5];
        return menu;
    }

    /// <summary>
    /// Each row puts the count exactly at a gate. With 10 mementos, areas 1 to 3 open, and area 4
    /// reads Collect 18 Mementos to unlock, with its subtitle cleared and its icon at half alpha.
    /// </summary>
    [Theory]
    [InlineData(2, 1)]
    [InlineData(3, 2)]
    [InlineData(10, 3)]
    [InlineData(18, 4)]
    [InlineData(25, 5)]
    public void AreaSelectLocksTheAreasAboveTheMementosReached(int mementos, int open)
    {
        PlayerPrefs.SetInt("Mementos", mementos);
        PlayerPrefs.SetInt("Area1Mementos", 2);
        MenuController menu = AreaSelect();
        PlayerLoop.Frame();
        Button[] areas = { null, menu.Area1, menu.Area2, menu.Area3, menu.Area4, menu.Area5 };
        // An unlocked area shows collected over total; only area 1 has a saved count, 2 of 5.
        string[] counts = { null, "2/5", "0/11", "0/14", "0/10", "0/10" };
        int[] unlockAt = { 0, 0, 3, 10, 18, 25 };
        for (int i = 1; i <= 5; i++)
        {
            bool unlocked = i <= open;
            Transform area = areas[i].transform;
            Assert.Equal(unlocked, areas[i].interactable);
            Assert.Equal(unlocked ? 1f : 0.5f, area.Find("Area" + i + "Icon").GetComponent<SpriteRenderer>().color.a);
            Assert.Equal(unlocked ? counts[i] : "Collect " + unlockAt[i] + " Mementos to unlock", area.Find("LevelsComplete").GetComponent<Text>().text);
            Assert.Equal(unlocked ? "Mementos" : string.Empty, area.Find("LevelsCompleteSubtitle").GetComponent<Text>().text);
        }
    }

    [Theory]
    [InlineData("AreaSelect", "escape", "StartMenuNEW")]
    [InlineData("AreaSelect", "BackButton", "StartMenuNEW")]
    [InlineData("Credits", "BackButton", "StartMenuNEW")]
    [InlineData("Credits", "escape", "AreaSelect")]
    [InlineData("AwakeAreaSelect", "BackButton", "AreaSelect")]
    [InlineData("StartMenuNEW", "PlayButton", "AreaSelect")]
    [InlineData("AreaSelect", "AwakeArea", "AwakeAreaSelect")]
    [InlineData("AreaSelect", "EcstaticArea", "EcstaticAreaSelect")]
    [InlineData("AreaSelect", "LostArea", "LostAreaSelect")]
    [InlineData("AreaSelect", "FoundArea", "FoundAreaSelect")]
    [InlineData("AreaSelect", "ChangedArea", "ChangedAreaSelect")]
    [InlineData("AreaSelect", "Credits", "Credits")]
    [InlineData("AreaSelect", "ExitButton", "AreaSelect")]
    public void AreaSelectButtonsLoadTheirScenes(string scene, string action, string next)
    {
        // The scene is loaded before the menu is built because the same action leads elsewhere by
        // scene: escape from AreaSelect goes to StartMenuNEW, but from Credits it goes to
        // AreaSelect.
        Load(scene);
        MenuController menu = AreaSelect();
        SoundController sound = GameObject.FindGameObjectWithTag("SoundController").GetComponent<SoundController>();
        PlayerLoop.Frame();
        if (action == "escape")
        {
            PlayerLoop.Press("escape");
        }
        else
        {
            // Other actions are public parameterless MenuController methods, looked up by name and
            // called by reflection.
            typeof(MenuController).GetMethod(action).Invoke(menu, null);
        }
        PlayerLoop.Frame();
        Assert.Equal(next, Scene);
        // The sound controller and its sources are expected to be destroyed exactly when the start
        // menu is the destination.
        Assert.Equal(next == "StartMenuNEW", sound == null && sound.menuMusic == null && sound.area5Music == null);
        // Only ExitButton stops the player loop, and it leaves the scene unchanged.
        Assert.Equal(action != "ExitButton", PlayerLoop.Running);
    }

    [Fact]
    public void MenuLabelsChangeColour()
    {
        MenuText label = Obj("label").AddComponent<MenuText>();
        label.thisText = label.gameObject.AddComponent<Text>();
        label.changeColorWhite();
        Assert.Equal(Color.white, label.thisText.color);
        label.changeColorBlack();
        Assert.Equal(Color.black, label.thisText.color);
    }

    [Fact]
    public void MusicSurvivesSceneLoadsAndSwitches()
    {
        SoundController sound = Sound();
        // This frame lets the controller start up before the load; afterwards the controller and
        // its sources must still exist.
        PlayerLoop.Frame();
        Load("AreaSelect");
        Assert.True(sound != null && sound.menuMusic != null && sound.area1Music != null && sound.area5Music != null);

        sound.menuMusic.Play();
        sound.menuToArea1();
        Assert.False(sound.menuMusic.isPlaying);
        Assert.True(sound.area1Music.isPlaying);
        sound.area1To2();
        Assert.False(sound.area1Music.isPlaying);
        Assert.True(sound.area2Music.isPlaying);

        // After one frame, returning to the start menu must leave the controller's music sources
        // destroyed.
        sound.areaToStartMenu();
        PlayerLoop.Frame();
        Assert.True(sound.menuMusic == null && sound.area2Music == null && sound.area5Music == null);
    }

    private static SoundController StartMenu(out StartMenu menu)
    {
        // Loads the start menu scene first, so the menu and sound objects made next belong to it.
        Load("StartMenuNEW");
        SoundController sound = Sound();
        menu = Obj("menu").AddComponent<StartMenu>();
        menu.soundController = sound;
        menu.thisAnimator = menu.gameObject.AddComponent<Animator>();
        PlayerLoop.Frame();
        return sound;
    }

    [Fact]
    public void StartMenuMovesBetweenItsEntriesAndStartsTheFirstLevel()
    {
        StartMenu(out StartMenu menu);
        // Two presses of down reach entry 2, where return stays on the start menu. Moving up to
        // entry 1 and pressing return starts FirstSteps.
        PlayerLoop.Press("down");
        PlayerLoop.Frame();
        PlayerLoop.Press("down");
        PlayerLoop.Frame();
        Assert.Equal(2, menu.thisAnimator.GetInteger("position"));
        PlayerLoop.Press("return");
        PlayerLoop.Frame();
        Assert.Equal("StartMenuNEW", Scene);

        PlayerLoop.Press("up");
        PlayerLoop.Frame();
        Assert.Equal(1, menu.thisAnimator.GetInteger("position"));
        PlayerLoop.Press("return");
        PlayerLoop.Frame();
        Assert.Equal("FirstSteps", Scene);
    }

    [Theory]
    [InlineData("2", 2, "FirstReverse")]
    [InlineData("3", 3, "Gated")]
    [InlineData("4", 4, "RabbitHole")]
    public void StartMenuNumberKeysJumpToAnArea(string key, int area, string level)
    {
        // A number key skips the menu: the area's music replaces the menu music and the level
        // listed for that key loads, so 3 starts Gated with area 3 music.
        SoundController sound = StartMenu(out _);
        sound.menuMusic.Play();
        PlayerLoop.Press(key);
        PlayerLoop.Frame();
        Assert.False(sound.menuMusic.isPlaying);
        Assert.True(Music(sound, area).isPlaying);
        Assert.Equal(level, Scene);
    }

    [Fact]
    public void LinkOpensItsUrl()
    {
        linkButton link = Obj("link").AddComponent<linkButton>();
        link.url = "https://example.org/";
        // openURL is observed through standard output, which is redirected into a buffer and
        // restored before the assertion so later output reaches the console again.
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        link.openURL();
        Console.SetOut(console);
        Assert.Contains("https://example.org/", output.ToString());
    }
}
