/*
 * xUnit tests that play the game's scenes through the Scenes, Engine and Input helpers. Each test
 * opens a scene with Load, or with Begin, which also presses a stage's start button. It then
 * clicks buttons by hierarchy path, holds or presses keys, and moves time on with Wait or single
 * Engine.Frame calls. Finally it checks scene names, texts, positions and components. Objects are
 * found by path after their scene has loaded, and the game keeps static state, so the tests run
 * one at a time.
 */
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The stand-in, FlagController and StoreButton hold static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>One test a job of ../shared/GUIDE.md, each through the example's scenes, clicks, keys and frames.</summary>
public class GameTests
{
    static string Scene => SceneManager.GetActiveScene().name;
    static GameObject Find(string path) => GameObject.Find(path);
    static string Text(string path) => Find(path).GetComponent<TextMeshProUGUI>().text;
    static Image Picture(string path) => Find(path).GetComponent<Image>();
    static float X(string path) => Find(path).transform.position.x;
    /// <summary>
    /// The returned flag is asserted, so a path with no button fails the test and names the path
    /// instead of doing nothing.
    /// </summary>
    static void Click(string path) => Assert.True(Scenes.Click(path), "no button at " + path);
    static void Wait(float seconds) => Engine.Run(seconds);

    /// <summary>
    /// Every key code is released before the scene loads, so a key that an earlier test held with
    /// Input.Hold cannot carry over into this scene.
    /// </summary>
    static void Load(string scene)
    {
        Scenes.Register();
        foreach (KeyCode key in Enum.GetValues<KeyCode>()) Input.Release(key);
        SceneManager.LoadScene(scene);
    }

    /// <summary>Loads the stage and clicks its instruction panel's button.</summary>
    static void Begin(string stage)
    {
        Load(stage);
        Click("Canvas/Instruction/Button");
    }

    [Fact] // J1
    public void SceneButtonsLoadTheirScenes()
    {
        Load("GameStart");
        Click("Canvas/HowTo");
        Assert.Equal("GameDescription", Scene);
        Click("Canvas/Title");
        Assert.Equal("GameStart", Scene);
        Click("Canvas/Start");
        Assert.Equal("Stage1", Scene);
        // NextStage and GameClear are loaded directly here, without playing a stage to reach them.
        Load("NextStage");
        Click("Canvas/Next");
        Assert.Equal("Stage3", Scene);
        Load("GameClear");
        Click("Canvas/Title");
        Assert.Equal("GameStart", Scene);
    }

    [Fact] // J2
    public void OverlayStartsBlackThenFadesAndGoes()
    {
        Load("GameClear");
        // One frame runs before the colour is read, so the fade has started: it must be opaque
        // black, part-way faded after one second, and removed by four seconds.
        Engine.Frame();
        Color start = Picture("Canvas/Fade").color;
        Assert.Equal(new[] { 0f, 0f, 0f, 1f }, new[] { start.r, start.g, start.b, start.a });
        Wait(1);
        Assert.InRange(Picture("Canvas/Fade").color.a, 0.1f, 0.9f);
        Wait(3);
        Assert.Null(Find("Canvas/Fade"));
    }

    [Fact] // J3
    public void StagesWaitForTheirStartButton()
    {
        Load("Stage1");
        // Holding RightArrow for three seconds before the start button changes nothing: the timer
        // stays at 60, the player stays at x 0 and no apple exists.
        Input.Hold(KeyCode.RightArrow);
        Wait(3);
        Assert.Equal("60", Text("Canvas/Timer"));
        Assert.Equal(0, X("Player"));
        Assert.Null(GameObject.FindGameObjectWithTag("Apple"));
        Click("Canvas/Instruction/Button");
        Assert.Null(Find("Canvas/Instruction"));
        Wait(1.5f);
        // 1.5 seconds after the click, 58.5 seconds are left, and the timer shows 58.
        Assert.Equal("58", Text("Canvas/Timer"));
        // At the walking speed of 4 a second checked in the next test, 1.5 seconds moves the
        // player about 6, which is more than 5.
        Assert.True(X("Player") > 5);

        Load("Stage3");
        Wait(2);
        Assert.Null(Find("Canvas/Guest/Bubble"));
        Begin("Stage3");
        Wait(0.1f);
        Assert.NotNull(Find("Canvas/Guest/Bubble"));
    }

    [Fact] // J4
    public void ArrowsWalkAndShiftSprintsWhileStaminaLasts()
    {
        Begin("Stage1");
        // Returns how far the player moves in one frame; 10/60 and 4/60 are the sprint and walk
        // speeds of 10 and 4 a second at 60 frames a second.
        float Step()
        {
            float x = X("Player");
            Engine.Frame();
            return X("Player") - x;
        }
        Input.Hold(KeyCode.RightArrow);
        Wait(1);
        Assert.InRange(X("Player"), 3.9f, 4.1f);
        Input.Hold(KeyCode.LeftShift);
        Assert.Equal(10 / 60f, Step(), 0.001f);
        Wait(1);
        // 0.2 left after one second of sprinting, and empty at 1.25 s, fits a steady drain of 0.8
        // a second from 1.
        Assert.InRange(Find("Canvas/Slider").GetComponent<Slider>().value, 0.15f, 0.25f);
        Wait(0.5f); // empty at 1.25 s; it refills 0.3 a second and sprints again once above 0.3
        // At 1.5 s the bar has refilled for 0.25 s, about 0.075, so the player walks. At 2.1 s it
        // holds about 0.255, still walking. At about 2.3 s it passes 0.3, and sprinting returns.
        Assert.Equal(4 / 60f, Step(), 0.001f);
        Wait(0.6f);
        Assert.Equal(4 / 60f, Step(), 0.001f);
        Wait(0.2f);
        Assert.Equal(10 / 60f, Step(), 0.001f);
    }

    [Fact] // J5
    public void MissedApplesAndCaughtBugsCostHearts()
    {
        Begin("Stage1");
        ItemSpawn spawn = Find("ItemSpawn").GetComponent<ItemSpawn>();
        GameObject hearts = Find("Canvas/Panel");
        // Counts the active children among the panel's first three, one for each heart.
        int Hearts() => Enumerable.Range(0, 3).Count(i => hearts.transform.GetChild(i).gameObject.activeSelf);
        // The player's box spans y -3.5 to -2.5, the ground's top is at -4.
        GameObject Drop(GameObject prefab, float x, float y) => GameObject.Instantiate(prefab, new Vector3(x, y, 0), Quaternion.identity);

        // An apple that lands beside the player, at x 5, costs a heart (3 to 2). A bug dropped
        // onto the player costs another (2 to 1). A caught apple and a bug that reaches the ground
        // both vanish at no cost.
        GameObject missed = Drop(spawn.ItemPre, 5, -3);
        Wait(0.5f);
        Assert.True(missed == null);
        Assert.Equal(2, Hearts());
        Drop(spawn.BugPre, 0, -2);
        Wait(0.2f);
        Assert.Equal(1, Hearts());
        GameObject caught = Drop(spawn.ItemPre, 0.4f, -2), grounded = Drop(spawn.BugPre, -5, -3);
        Wait(0.5f);
        Assert.True(caught == null && grounded == null);
        Assert.Equal(1, Hearts());
        Wait(1.4f);
        // 2.6 s have passed since the start, so one apple is expected. After 2.6 s more, at 5.2 s,
        // there should be two. One more missed apple then takes the last heart and ends the game.
        Assert.Single(GameObject.FindGameObjectsWithTag("Apple")); // the first wave, at 2.5 s
        Wait(2.6f);
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Apple").Length);
        Drop(spawn.ItemPre, 5, -3);
        Wait(0.5f);
        Assert.Equal("GameOver", Scene);
    }

    [Fact] // J6
    public void KCutsTheCountdownAndItsEndClearsTheStage()
    {
        // The flags are read through this instance after other scenes load, which works because
        // FlagController keeps them as static state.
        var flags = new FlagController { Stage1clear = false, Stage3clear = false };
        Begin("Stage1");
        Input.Press(KeyCode.K);
        // After K, the stage must still be open at 1.9 s and cleared by 2.1 s.
        Wait(1.9f);
        Assert.Equal("Stage1", Scene);
        Wait(0.2f);
        Assert.Equal("NextStage", Scene);
        Assert.True(flags.Stage1clear);

        Begin("Stage3");
        Input.Press(KeyCode.K);
        Wait(2.1f);
        Assert.Equal("GameClear", Scene);
        Assert.True(flags.Stage3clear);
    }

    [Fact] // J7
    public void ServedGuestLeavesAndTheQueueStepsUp()
    {
        Begin("Stage3");
        Wait(0.1f);
        GameObject first = Find("Canvas/Guest");
        // The waiting guests are sorted left to right, so waiting[0] is the one that should step
        // up to the front.
        GameObject[] waiting = GameObject.FindGameObjectsWithTag("WaitGuest").OrderBy(g => g.transform.position.x).ToArray();
        Click("Canvas/GameObject/Button");
        Wait(1);
        Assert.True(first == null);
        // After a serve, each waiting guest moves 100 to the left. The front one is retagged Guest
        // and shows its first child, and a newcomer joins at 600. A second serve moves that
        // newcomer to 500.
        Assert.Equal(new float[] { 100, 200, 300, 400 }, waiting.Select(g => g.transform.position.x));
        Assert.Equal("Guest", waiting[0].tag);
        Assert.True(waiting[0].transform.GetChild(0).gameObject.activeSelf);
        GameObject newcomer = GameObject.FindGameObjectsWithTag("WaitGuest").Single(g => g.transform.position.x == 600);

        Click("Canvas/GameObject/Button");
        Wait(1);
        Assert.Equal(500, newcomer.transform.position.x);
    }

    /// <summary>Clicks the item button that the guest ordered, or the one after it.</summary>
    static void Answer(GameObject guest, bool right)
    {
        // The order's sprite name is looked up in Scenes.Items. A wrong answer takes the next
        // button round, so item 3 wrong gives button 0, whose name has no suffix, and item 1 wrong
        // gives "Button (2)".
        int item = Array.IndexOf(Scenes.Items, guest.transform.GetChild(0).GetChild(0).GetComponent<Image>().sprite.name);
        int button = right ? item : (item + 1) % 4;
        Click("Canvas/GameObject/Button" + (button == 0 ? "" : " (" + button + ")"));
    }

    [Fact] // J8
    public void ServingJudgesTheOrderAndHpDecides()
    {
        Begin("Stage3");
        Wait(0.1f);
        Slider hp = Find("Canvas/Slider").GetComponent<Slider>();
        GameObject guest = Find("Canvas/Guest");
        Answer(guest, true);
        // After the right answer the bar reads 1. A second, wrong answer to the same guest changes
        // neither the bar nor the served picture, so only the first answer for a guest counts.
        Assert.Equal(1, hp.value);
        Image served = guest.transform.GetChild(1).GetComponent<Image>();
        Assert.Equal(guest.transform.GetChild(0).GetChild(0).GetComponent<Image>().sprite, served.sprite);
        Answer(guest, false);
        Assert.Equal(1, hp.value);
        Assert.NotEqual("X", served.sprite.name);

        Wait(0.5f);
        guest = GameObject.FindGameObjectWithTag("Guest");
        float before = hp.value;
        Answer(guest, false);
        // A wrong answer to the next guest costs 0.13 and shows the X picture.
        Assert.Equal(before - 0.13f, hp.value, 0.01f);
        Assert.Equal("X", guest.transform.GetChild(1).GetComponent<Image>().sprite.name);
        Wait(0.8f); // 1.3 s after the first answer
        // The shopkeeper's reply must exist 1.3 s after the first answer and be gone 0.3 s later.
        Assert.NotNull(Find("Shopkeeper/Answer"));
        Wait(0.3f);
        Assert.Null(Find("Shopkeeper/Answer"));

        before = hp.value;
        Wait(2);
        // Two seconds without a serve cost 0.26, a right answer gives back 0.15, and nine more
        // idle seconds empty the bar.
        Assert.Equal(before - 0.26f, hp.value, 0.01f);
        before = hp.value;
        Answer(GameObject.FindGameObjectWithTag("Guest"), true);
        Assert.Equal(before + 0.15f, hp.value, 0.01f);
        Wait(9);
        Assert.Equal("GameOver", Scene);
    }

    [Fact] // J9
    public void RetryGoesBackToTheStageReached()
    {
        Load("GameOver");
        Find("Flag").GetComponent<FlagController>().Stage1clear = false;
        // Retry sends the player to Stage1 while Stage1clear is false and to Stage3 once it is
        // true.
        Click("Canvas/Retry");
        Assert.Equal("Stage1", Scene);
        Load("GameOver");
        Find("Flag").GetComponent<FlagController>().Stage1clear = true;
        Click("Canvas/Retry");
        Assert.Equal("Stage3", Scene);
    }

    [Fact] // J10
    public void OrderPictureRevealsItsItemWhicheverEffectItDrew()
    {
        var seen = new bool[4];
        // The effect differs from run to run, so the stage is restarted, at most 100 times, until
        // each of the four effects has been seen. If one never shows up, the last check fails.
        for (int run = 0; run < 100 && !seen.All(s => s); run++)
        {
            Begin("Stage3");
            Wait(0.1f);
            QuestionItem item = Find("Canvas/Guest/Bubble/Order").GetComponent<QuestionItem>();
            Image image = item.GetComponent<Image>();
            Assert.Contains(image.sprite.name, Scenes.Items);
            int effect = Array.IndexOf(item.pattern, true);
            seen[effect] = true;
            Wait(5.5f);
            float angle = item.transform.eulerAngles.y;
            Engine.Frame();
            // After 5.5 s, effect 3 must still be turning about y. The other three must have left
            // the picture at full colour, alpha and fill.
            if (effect == 3)
                Assert.NotEqual(angle, item.transform.eulerAngles.y);
            else
                Assert.All(new[] { image.color.r, image.color.g, image.color.b, image.color.a, image.fillAmount }, v => Assert.InRange(v, 0.99f, 1.01f));
        }
        Assert.All(seen, Assert.True);
    }

    [Fact] // J11
    public void TitlePictureSpinsOneTurnFlipsAndSpinsOneTurnAgain()
    {
        Load("GameStart");
        Transform picture = Find("Canvas/Picture").transform;
        var turned = new float[6];
        int flips = 0;
        for (int frame = 0; frame < 60 * 30 && flips < 5; frame++)
        {
            float angle = picture.eulerAngles.y;
            Engine.Frame();
            // Each frame's turn is put into the range 0 to 360, so going from 350 to 5 degrees
            // counts as 15. A step within one degree of 180 counts as a flip, and any other step
            // adds to the turn for the current stretch between flips.
            float step = (picture.eulerAngles.y - angle + 360) % 360;
            if (Math.Abs(step - 180) < 1) flips++;
            else turned[flips] += step;
        }
        Assert.Equal(5, flips);
        Assert.InRange(turned[0], 340, 380);
        // The three stretches between the five flips must show no turning. A full turn of about
        // 360 degrees is expected both before the first flip and after the last.
        Assert.Equal(new float[] { 0, 0, 0 }, turned[1..4]);
        Assert.InRange(turned[4], 340, 380);
    }

    [Fact] // J12
    public void DebugTextReadsScreenWidthAndCanvasScale()
    {
        Load("Stage3");
        Engine.Frame();
        // The scale part follows the Vector3 ToString format of two decimals in brackets.
        Assert.Equal("1920/(1.00, 1.00, 1.00)", Text("Canvas/Debug"));
    }
}
