/*
 * Checks the game's end-of-play, possession, scoring and stat rules against the static GameAI and
 * GameStats state. Ready brings a practice offense up to the snap. From there a test either calls
 * EndOfPlay directly after Manual, or uses LooseBallInPlay and lets frames run the game's own
 * checks. Friend gains yards toward lower x, as the catch from 80 to 68 worth 12 yards shows.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The rules the plays rest on, through the game's own code. Each starts from a practice offense
/// lined up and ready.
/// </summary>
public class RuleTests
{
    static GameObject Ball => GameObject.Find("Football");

    /// <summary>
    /// Fails the test if READY never turns true; the caller disposes the returned Play with using.
    /// </summary>
    static Play Ready()
    {
        Play play = new Play();
        play.Run("press Play", "press PracticeO");
        Assert.True(play.Until(() => GameAI.READY));
        return play;
    }

    /// <summary>
    /// No mode runs the frame's game logic, so EndOfPlay is called as the frame would call it.
    /// </summary>
    static void Manual()
    {
        GameAI.PRACTICEOFFENSE = false;
        // With Friend as the snapping side, Foe holding the ball at the end of a play counts as a
        // change of possession, as the interception test shows.
        GameAI.hikedBall = "Friend";
    }

    [Fact]
    public void TouchdownScoresSevenAndHandsTheBallOver()
    {
        using Play play = Ready();
        Manual();
        GameAI.hasBall = "3";
        GameAI.TOUCHDOWN = true;
        Play.GameAI.EndOfPlay();
        Assert.Equal(7, GameAI.scoreFriend);
        Assert.Equal(1, GameStats.touchdowns[3]);
        Assert.Equal(GameAI.startAtFoe, GameAI.lineOfScrimmage);
        Assert.Equal("Foe", GameAI.teamWithBall);

        // Player 8 scores for Foe on a drive begun at startAtFoe, and both drivePoints entries
        // then read 100 to one decimal place.
        GameAI.hasBall = "8";
        GameAI.ONDRIVE = true;
        GameAI.driveTeam = "Foe";
        GameAI.driveStart = GameAI.startAtFoe;
        GameAI.TOUCHDOWN = true;
        Play.GameAI.EndOfPlay();
        Assert.Equal(100f, GameStats.drivePoints[0, 1], 1);
        Assert.Equal(100f, GameStats.drivePoints[1, 1], 1);
        Assert.Equal(7, GameAI.scoreFoe);
        Assert.Equal(GameAI.startAtFriend, GameAI.lineOfScrimmage);
        Assert.Equal("Friend", GameAI.onOffense);
    }

    [Fact]
    public void DownsAdvanceThenTheBallIsLostOnDowns()
    {
        using Play play = Ready();
        Manual();
        GameAI.down = 3;
        Ball.transform.position = new Vector3(70f, 1f, 25f);
        Play.GameAI.EndOfPlay();
        Assert.Equal(4, GameAI.down);
        Assert.Equal(70f, GameAI.lineOfScrimmage);
        Assert.Equal("Friend", GameAI.teamWithBall);

        // With PENALTY set, the line stays at the 75 given rather than moving to the ball's 70. As
        // this was fourth down, Foe takes over on downs at first down.
        GameAI.PENALTY = true;
        GameAI.lineOfScrimmage = 75f;
        Play.GameAI.EndOfPlay();
        Assert.Equal(75f, GameAI.lineOfScrimmage);
        Assert.Equal(1, GameStats.lostOnDowns[0]);
        Assert.Equal("Foe", GameAI.teamWithBall);
        Assert.Equal(1, GameAI.down);
        Assert.Equal(1, GameStats.drives[0]);

        // Starting a game for one frame resets the drive count to 0.
        GameAI.PRACTICEOFFENSE = true;
        GameAI.STARTGAME = true;
        play.Run("wait 1");
        Assert.Equal(0, GameStats.drives[0]);
    }

    [Fact]
    public void InterceptedBallChangesSidesAtTheBall()
    {
        using Play play = Ready();
        Manual();
        GameAI.teamWithBall = "Foe";
        Ball.transform.position = new Vector3(55f, 1f, 25f);
        Play.GameAI.EndOfPlay();
        Assert.Equal("Foe", GameAI.onOffense);
        Assert.Equal(55f, GameAI.lineOfScrimmage);
        Assert.Equal(1, GameAI.down);
    }

    /// <summary>
    /// Leaves the ball loose and unheld at the given point, with READY cleared, so the next frames
    /// apply the game's own rules to it.
    /// </summary>
    static void LooseBallInPlay(Vector3 at)
    {
        GameAI.READY = false;
        GameAI.INPLAY = true;
        GameAI.hasBall = null;
        Ball.transform.position = at;
    }

    [Fact]
    public void BallOutOfBoundsGoesToTheOtherSide()
    {
        using Play play = Ready();
        // A z of 51 is out of bounds, so Foe gets the ball at x 60, and it is counted as a Friend
        // turnover.
        LooseBallInPlay(new Vector3(60f, 1f, 51f));
        play.Run("wait 2");
        Assert.Equal("Foe", GameAI.onOffense);
        Assert.Equal(60f, GameAI.lineOfScrimmage, 1);
        Assert.Equal(1, GameStats.turnovers[0]);
        Assert.True(GameAI.PLAYFREEZE);
    }

    [Fact]
    public void LooseBallOutBehindTheOwnGoalIsASafetyAndPastTheOtherATouchback()
    {
        using Play play = Ready();
        // At x 95 the ball is behind Friend's own goal, so it is a safety worth 2 to Foe.
        LooseBallInPlay(new Vector3(95f, 1f, 51f));
        play.Run("wait 2");
        Assert.Equal(2, GameAI.scoreFoe);
        Assert.Equal(1, GameStats.safeties[0]);
        Assert.Equal("Foe", GameAI.teamWithBall);
        Assert.Equal(GameAI.startAtFoe, GameAI.lineOfScrimmage);

        using Play again = Ready();
        // At x 5, past the other goal, it is a touchback: no points, and a Friend turnover in this
        // fresh Play.
        LooseBallInPlay(new Vector3(5f, 1f, 51f));
        again.Run("wait 2");
        Assert.Equal(0, GameAI.scoreFoe + GameAI.scoreFriend);
        Assert.Equal("Foe", GameAI.teamWithBall);
        Assert.Equal(GameAI.startAtFoe, GameAI.lineOfScrimmage);
        Assert.Equal(1, GameStats.turnovers[0]);
    }

    [Fact]
    public void PassThatLandsFarFromEveryTeammateIsGrounding()
    {
        using Play play = Ready();
        // The pass starts from 80 with the line at 70, and the ball lands at x 30 away from every
        // teammate. Grounding puts the ball back at 80, not 70, and uses a down.
        GameAI.yardageStart = 80f;
        GameAI.lineOfScrimmage = 70f;
        LooseBallInPlay(new Vector3(30f, 3f, 25f));
        GameAI.INFLIGHT = true;
        GameAI.passer = "0";
        GameAI.hikedBall = "Friend";
        // Gravity and a solid collider let the ball come down and land, which ends the play within
        // the 200-frame limit.
        Ball.GetComponent<Rigidbody>().useGravity = true;
        Ball.GetComponent<Collider>().isTrigger = false;
        Assert.True(play.Until(() => GameAI.PLAYFREEZE, 200));
        Assert.Equal(1, GameStats.incompletes[0]);
        Assert.Contains("Grounding", GameAI.displayAction);
        Assert.Equal(80f, GameAI.lineOfScrimmage);
        Assert.Equal(2, GameAI.down);
    }

    [Fact]
    public void PassFliesToTheReceiverWhoCatchesIt()
    {
        using Play play = Ready();
        play.Run("click right");
        Assert.True(play.Until(() => GameAI.hasBall == "0", 100));
        // Each Foe player moves to x 20, spread along z by its number, so none is near the throw
        // to x 62.
        foreach (string p in GameAI.playersOnOffenseFoe)
        {
            GameObject.Find(p).transform.position = new Vector3(20f, 0f, 5f * int.Parse(p));
        }
        GameObject.Find("2").transform.position = new Vector3(62f, 0f, 25f);
        PlayerUU arm = GameObject.Find("0").GetComponentInChildren<PlayerUU>();
        arm.passToXZ = new Vector3(62f, 0f, 25f);
        arm.LOCKON = true;
        arm.PassWhenLockedOn();
        Assert.True(play.Until(() => GameAI.INFLIGHT, 10));
        Assert.True(play.Until(() => GameAI.hasBall != null, 400));
        Assert.Equal("2", GameAI.hasBall);
        Assert.Equal(1, GameStats.catches[2]);
        Assert.Equal(1, GameStats.completes[0]);
        // The catch spot, about 62, becomes the new yardage start.
        Assert.InRange(GameAI.yardageStart, 61f, 64f);
    }

    [Fact]
    public void LogStatTalliesCatchesInterceptionsAndTeamEvents()
    {
        using Play play = Ready();
        GameAI.yardageStart = 80f;
        GameAI.passer = "0";
        // A catch at 68 after a start of 80 credits 12 yards to both catcher 2 and passer 0.
        GameStats.LogStat("2", "catch", 68f);
        Assert.Equal(1, GameStats.catches[2]);
        Assert.Equal(1, GameStats.catches[10]);
        Assert.Equal(12f, GameStats.catchYards[2]);
        Assert.Equal(12f, GameStats.passYards[0]);
        Assert.Equal(1, GameStats.completes[0]);
        Assert.Equal(1, GameStats.seasonCatches[2]);

        GameStats.LogStat("7", "intercept", 60f);
        Assert.Equal(1, GameStats.interceptions[0]);
        Assert.Equal(1, GameStats.interceptions[10]);
        Assert.Equal(1, GameStats.intercepts[11]);
        Assert.Equal("Interception !", GameAI.splash);

        // Team events take the team name in place of a player. Foe's loss on downs goes to slot 1,
        // a Friend touchback counts as a Friend turnover, and the unknown name x tallies nothing.
        GameStats.LogStat("Foe", "Lost on downs");
        GameStats.LogStat("Friend", "Touchback");
        GameStats.LogStat("x", "tackle");
        Assert.Equal(1, GameStats.lostOnDowns[1]);
        Assert.Equal(1, GameStats.turnovers[0]);
        Assert.Equal(0, GameStats.tackles[0]);

        GameStats.LogStat("0", "pass", 80f);
        // The slot 10 and 11 tallies still read 1 after AccumulateTotals, so nothing is counted
        // twice.
        GameStats.AccumulateTotals();
        Assert.Equal(1, GameStats.passes[10]);
        Assert.Equal(1, GameStats.catches[10]);
        Assert.Equal(1, GameStats.interceptions[10]);
        Assert.Equal(1, GameStats.intercepts[11]);
    }

    [Fact]
    public void PossessionTouchdownCreditsTheYardsUpToTheGoalLine()
    {
        using Play play = Ready();
        // A pickup return from 30 that scores at 5 credits 20 yards, counting only up to the goal
        // line at 10.
        GameAI.yardageStart = 30f;
        GameAI.POSSESSIONTOUCHDOWN = true;
        GameAI.yardageReason = "puRet";
        GameStats.LogStat("3", "touchdown", 5f);
        Assert.Equal(20f, GameStats.pickupReturnYards[3]);
    }

    [Fact]
    public void RouteShorterThanThePlayKeepsItsLastSegment()
    {
        using Play play = Ready();
        PlayerAI receiver = GameObject.Find("1").GetComponent<PlayerAI>();
        // With one segment and zero depth, the receiver stays on segment 0 after 40 frames, and
        // its target x stays within 0 to 100.
        receiver.playerRoute = new int[,] { { -5, 0, 2 } };
        receiver.routeDepth = 0;
        play.Run("click right", "wait 40");
        Assert.Equal(0, receiver.routeSegment);
        Assert.InRange(receiver.headToPosition.x, 0f, 100f);
    }
}
