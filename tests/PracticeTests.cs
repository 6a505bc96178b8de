/*
 * Drives the practice modes through the player's own text commands. Each test builds a fresh scene
 * seeded with 3 in its own data folder through Play, and the using statement deletes that folder
 * afterwards. Tests step frames with Play.Until until one of GameAI's static flags turns true,
 * then check the canvases, the statistics and the files the game writes there.
 */
using System.Globalization;
using UnityEngine;
using Xunit;

public class PracticeTests
{
    /// <summary>
    /// Turns a player's world x and z into the two numbers for the "mouse X Z" command. The camera
    /// stub casts the mouse point (x, y) straight down onto world (x, 0, y), so a click then lands
    /// on that player. Invariant culture keeps the decimal point a dot.
    /// </summary>
    static string Spot(string player)
    {
        Vector3 p = GameObject.Find(player).transform.position;
        return p.x.ToString("F1", CultureInfo.InvariantCulture) + " " + p.z.ToString("F1", CultureInfo.InvariantCulture);
    }

    [Fact]
    public void PracticeOffenseHikesPassesAndEndsThePlay()
    {
        using Play play = new Play();
        play.Run("press Play", "press PracticeO");
        Assert.True(play.Until(() => GameAI.READY));
        Assert.Equal("League D", "League " + GameAI.league);
        // The right click is expected to put the ball with quarterback 0 within 100 frames.
        play.Run("click right");
        Assert.True(play.Until(() => GameAI.hasBall == "0", 100));
        // Twenty frames pass before the mouse aims at player 2 and the left click throws.
        play.Run("wait 20", "mouse " + Spot("2"), "click left");
        Assert.True(play.Until(() => GameAI.INFLIGHT, 200));
        Assert.True(play.Until(() => GameAI.PLAYFREEZE, 2000));
        Assert.Equal(1, GameStats.passes[0]);
        Assert.Contains("P0 att-cmp-int: 1-", Program.Show());
        Assert.Contains("Player 0 pass", play.File("GameRecord.txt"));
        Assert.Contains("P0 passed", play.File("PassStats.txt"));
        Assert.True(play.Until(() => GameAI.PREPLAY, 300));
    }

    [Fact]
    public void PracticeDefenseComputerHikesAndThePlayEnds()
    {
        using Play play = new Play();
        // After PracticeD the computer side hikes with no click, so only frames are run.
        play.Run("press Play", "press PracticeD", "mouse 25 25");
        Assert.True(play.Until(() => GameAI.hasBall == "5"));
        Assert.Equal("Foe", GameAI.onOffense);
        Assert.True(play.Until(() => GameAI.PLAYFREEZE));
        Assert.Contains("hike", play.File("GameRecord.txt"));
        Assert.True(play.Until(() => GameAI.PREPLAY, 300));
    }

    [Fact]
    public void PracticeClockRunsOutToPracticeEndedAndTheChooseScreen()
    {
        using Play play = new Play();
        play.Run("press Play", "press PracticeO");
        Assert.True(play.Until(() => GameAI.READY));
        // Leaves half a second on the clock so that the first live play runs it out.
        GameAI.clockLeft = 0.5f;
        play.Run("click right");
        Assert.True(play.Until(() => GameAI.GAMEOVER));
        // Five more frames are run before the end-of-practice message is checked.
        play.Run("wait 5");
        Assert.Contains("Practice ended", Program.Show());
        Assert.True(play.Until(() => Play.Shown("CanvasChooseGame"), 400));
        Assert.False(Play.Shown("CanvasPlay"));
    }

    [Fact]
    public void KeysActBetweenAndDuringPlays()
    {
        using Play play = new Play();
        play.Run("press Play", "press PracticeO");
        Assert.True(play.Until(() => GameAI.READY));
        // Pressed before the hike, these keys are expected to set GameAI's MEPASS and BLOCK flags
        // and show the debug canvas.
        play.Run("key H", "key Space", "key Tab", "key F5");
        Assert.True(GameAI.MEPASS && GameAI.BLOCK && Play.Shown("CanvasDebug"));
        // F5 is expected to toggle slow motion, giving 0.1 after one press and 1 after the second.
        Assert.Equal(0.1f, Time.timeScale);
        play.Run("key F5", "key K");
        Assert.Equal(1f, Time.timeScale);
        // K toggles player 7's top speed to 0 and back again.
        Assert.Equal(0f, GameObject.Find("7").GetComponent<PlayerTU>().speedMaxF);
        play.Run("key K", "key O");
        Assert.True(GameObject.Find("7").GetComponent<PlayerTU>().speedMaxF > 0f);
        // After O, an object named 10 is expected alongside players 0 to 9.
        Assert.NotNull(GameObject.Find("10"));
        play.Run("key F");
        Assert.True(GameAI.PREPLAY);
        Assert.True(play.Until(() => GameAI.READY));
        // Pausing twice before the hike must not start play, and neither may Resume.
        play.Run("key P", "key P");
        Assert.False(GameAI.INPLAY);
        play.Run("key P", "press Resume");
        Assert.False(GameAI.INPLAY);
        play.Run("click right");
        Assert.True(play.Until(() => GameAI.hasBall == "0", 100));
        Vector3 qb = GameObject.Find("0").transform.position;
        play.Run("hold A 10");
        // Holding A for 10 frames is expected to move the quarterback more than 0.3 toward smaller
        // z.
        Assert.True(GameObject.Find("0").transform.position.z < qb.z - 0.3f);
        play.Run("key P");
        Assert.True(GameAI.PAUSE && Play.Shown("CanvasPause"));
        play.Run("press Resume");
        Assert.True(GameAI.INPLAY && Play.Shown("CanvasPlay"));
        // Scene.BuildPlayer starts player 0 at x 60, z 10. A right click there during play is
        // expected to put player 0 on autopilot, and Q turns it off.
        play.Run("mouse 60 10", "click right");
        Assert.True(GameObject.Find("0").GetComponent<PlayerAI>().AUTOPILOT);
        play.Run("key Q");
        Assert.False(GameObject.Find("0").GetComponent<PlayerAI>().AUTOPILOT);
    }
}
