using System.Collections.Generic;
using UnityEngine;

public class GameAI : MonoBehaviour
{
    private GameObject Field; // so we can get to other scripts attached to the Field.
    private static GameObject Football; // access to Football object to get location.
    private AudioMgr AudioMgr;
    private static CanvasMgr CanvasMgr;
    private static CameraMgr CameraMgr;
    private FootballCS FootballCS;
    private Defense Defense;
    private FileStuff fileStuff;
    private Playbook Playbook;
    private PlayerAI PlayerXai;
    private static PlayerTU PlayerXtu;
    private Team Team;
    private DebugOne DebugOne;
    private WebStuff WebStuff;
    private GameObject FootballTarget; // for football default location
    private GameObject FootballCatchXZ; // the ideal place a player has to intersect to catch the ball.

    // Allow us to easily find and get to these GameObjects.
    public static Dictionary<string, GameObject> playerObjects = new Dictionary<string, GameObject>();

    // These are for debugging.
    public Material D0;

    // Game and team identification.
    public static string league;
    public static string teamFriend;
    public static string teamFriendName;
    public static string teamFoe;
    public static string teamFoeName;
    public static int seasonGameNumber;
    public static int totalGameNumber;

    public static bool POSSESSIONTOUCHDOWN;

    // Game clock.
    public static float clockLeft;
    public static int clockMin;

    // Play state.
    public static float ballDistance;
    public static string hasBall;
    public static int hasBallInt;
    public static string hikedBall;
    public static float impactDistance;
    public static int layerMask;
    public static float lineOfScrimmage;
    public static string onDefense;
    public static string onOffense;
    public static string passer;
    public static string[] playersOnOffense;
    public static float qbThrowRunByClicks;
    public static float qbThrowRunByClicksMin;
    public static float qbThrowRunByClicksMax;
    public static string tackler;
    public static string teamWithBall;
    public static string yardageReason;

    // These are not time critical toggles used to trigger or exit some activity. They do not have to be cleared after each play.
    public static bool BLOCK = false;       // This play is a run play, look for and block the defense.
    public static bool BLOCKHUMAN = false;  // Same as BLOCK but for the human player to cancel after setting it for passing.
    public static bool BOUNCE = false;      // The ball is bouncing, improving the chance of new possession.
    public static bool CONTESTED = false;   // Multiple players tried to claim possession.
    public static bool DEFLECTED = false;  // A player deflected or tipped a completed pass.
    public static bool DROPPED = false;     // The pass was dropped for a dead ball state.
    public static bool FEEDBACKSENT = false;// Game stats for a game have been sent to the web service for processing.
    public static bool FIRSTADVANCE = false; // Has anyone on offense advanced past the LOS yet? For illegal forward pass penalty.
    public static bool FIRSTPLAY = true;
    public static bool GAMEOVER = false;    // This game is complete.
    public static bool HIKE = false;        // The hike has been initiated and player movement is allowed.
    public static bool HIKEDELAY = false;   // This adds a delay before the computer hikes the ball.
    public static bool INDEFLECTION = false; // The ball just hit another player and may do anything.
    public static bool IDLE = false;        // Stop updates after the postgame clean-up is complete.
    public static bool INFLIGHT = false;    // Ball is in flight.
    public static bool INHIKE = false;      // The ball is moving at hike speeds.
    public static bool INLERP = false;
    public static bool INPLAY = false;      // A play is running.
    public static bool LOOSEBALL = false;   // The ball is loose and may be possessed.
    public static bool MEPASS = false;      // We are ready to throw the ball to make the pass.
    public static bool NEWGAME = false;
    public static bool ONDRIVE = false;     // A drive is being tracked.
    public static bool OUTOFBOUNDS = false; // side, end or sideline ended this play.
    public static bool PASS = false;

    public static bool PASSBALLREADY = false; // For this player, the ball is ready to be passed.
    public static bool PAUSE = false;       // Game paused.
    public static bool PAUSEINPLAY = false; // Same as above but a halt in the middle of a play we can pick up from
    public static bool PENALTY = false;     // Someone stepped over the LOS before the HIKE
    public static bool PENALTYPTS = false;
    public static bool PLAYFREEZE = false;  // Something happened to stop play but allow slow player AI to catchup.
    public static bool PLAYGAME = false;    // Regular, full game mode.
    public static bool POSTGAME = false;    // Players are heading back to the bench.
    public static bool PRACTICEDEFENSE = false; // Practice mode for defense.
    public static bool PRACTICEOFFENSE = false; // Practice mode for offense.
    public static bool PRACTICEGAME = false; // Defense and offense plays will occur.

    public static bool PREPARETOPASS = false;// Conditions that are necessary before the ball can be passed are met.
    public static bool PREPLAY = false;     // Players are getting into position for the next play.
    public static bool PRESEASON = true;
    public static bool READY = false;       // Everyone is in position.
    public static bool SAFETY = false;      // Play over. Two points and kickoff.
    public static bool SLOWMOTION = false;  // Toggle slow motion.
    public static bool SPLASHSCREEN = false; // Interim touchdown or safety splash screen.
    public static bool STARTGAME = false;   // Load and start a new game on the next update.
    public static bool TACKLE = false;
    public static bool TIMEEXPIRED = false; // The game clock has run out.
    public static bool TOUCHDOWN = false;
    public static bool TOUCHBACK = false;   // The ball was carried back over the goal line.
    public static bool TURNOVER = false;
    public static bool WRITECOMPLETED = false; // Has everything been written about the game and sent to the web service?

    public static int clockSec = 0;         // Clock seconds portion
    public static float clockHunSec = 0f;   // Clock hundredth seconds portion
    public static int armClicks = 0;
    public static int bounceClicks = 0;     // Number of loose ball bounce clicks for players to catch.
    public static int deflectionClicks = 0; // Number of deflection clicks over which another player may possess ball
    public static int flightClicks = 0;     // The floating time between the release and the catching.
    public static float flightTime = 0f;    // Incrementing floating time between release and the catching.
    public static float freezeTime = 0f;    // Start counting up after the play stops until freezeTimeMax.
    public static float freezeTimeMax = 3f;
    public static float GOsplashTimer = 0f;   // The game is over. Show the game over screen for a few seconds.
    public static float GOsplashTimeMax = 5f; // Number of seconds to show the game over screen.
    public static int hikeDelayClicks = 0;  // Number of clicks to delay the computer hike.
    public static int passCatchClicks = 0;  // Number of ticks the catch preparation state is active.
    public static int playClicks = 0;       // Tenths of a second elapsed in the current play.
    public static float playTimer = 0f;     // Incrementing each iteration by deltaTime.
    public static float splashTimer = 0f;  // The screen splashes for a while and then goes away.
    public static float splashTimeMax = 5f;
    public static int beforeCanPassClicks = 0;

    public static int ballClaims = 0;   // How many players are contending for possession?
    public static int contestedCount = 0;
    public static string displayAction = ""; // Description of what happened on a play.
    public static int down = 1;         // Which down are we in?

    public static float driveStart = 0f; // Where the drive started.
    public static float driveEnd = 0f; // Where the drive ended. Might be same as driveStart.
    public static string driveTeam = "dummy"; // driving team

    public static string gameMode = "Game On!";
    public static string gameResultFoe = "";   // W, T, L.
    public static string gameResultFriend = ""; // Same as above.
    public static float goalLineN = 10.366f; // Goal line north end zone.
    public static float goalLineS = 89.633f; // Goal line south end zone.
    public static string GOsplash = ""; // Game over message.
    public static int groundingAllowance = 10; // How close must teammates be to the ball to consider it not grounded?
    public static float outOfBoundsN = 0.0f; // North END zone.
    public static float outOfBoundsS = 100.0f; // South END zone.
    public static float outOfBoundsE = 50.0f; // Right side of field, when looking at field from ref spot
    public static float outOfBoundsW = 0.0f; // Left or West side of field, when looking at field from ref spot.
    public static float passDistancePerSecond = 16f; // Distance traveled per second.
    public static float passToSelfPenaltyYardline = 0f; // Used for variable penalty spots like a self-pass.
    public static string[] playersOnOffenseFoe = new string[] { "5", "6", "7", "8", "9" };
    public static string[] playersOnOffenseFriend = new string[] { "0", "1", "2", "3", "4" };
    public static int playsRunFoe = 0;            // For adjusting the play array percentages for calling plays.
    public static int playsRunFriend = 0;         // For adjusting the play array percentages for calling plays.
    public static string screenActive = "Words";  // Which screen do we have active?
    public static int scoreFoe = 0;               // What is the foe score in this game?
    public static int scoreFriend = 0;            // What is the friend score?
    public static string splash = "";            // Touchdown ! or safety ! as appropriate.
    public static float startAtFoe = 20f;         // First hike on possession change.
    public static float startAtFriend = 80f;      // Same as foe but from the other direction to match field.
    public static string whoIsHome = "Friend";
    public static float yardageStart = 0f;        // Where the position was before the play.

    public static bool INDEBUG = false;
    public static bool DEBUGK = false;              // Foe speed stopped.
    public static string debugCovererOfZero = "NA";

    public static int updateCounter = 0;

    /// <summary>
    /// Located on the Field Game Object.
    /// Script to manage game state, scores, toggle pause, etc.
    /// </summary>
    void Start()
    {
        // Overhead, objects, references, and managers.
        Field = GameObject.Find("Field");  // So we can call other scripts and controls elements on the field prefab.
        Football = GameObject.Find("Football");
        AudioMgr = GameObject.Find("AudioManager").GetComponent<AudioMgr>();
        CameraMgr = GameObject.Find("CommonMgr").GetComponent<CameraMgr>();
        CanvasMgr = GameObject.Find("CommonMgr").GetComponent<CanvasMgr>();
        Defense = Field.GetComponent<Defense>();
        Playbook = Field.GetComponent<Playbook>();
        Team = Field.GetComponent<Team>();
        FootballCS = Football.GetComponent<FootballCS>();

        DebugOne = GameObject.Find("CommonMgr").GetComponent<DebugOne>();
        WebStuff = GameObject.Find("CommonMgr").GetComponent<WebStuff>();

        FootballTarget = GameObject.Find("FootballTarget");
        FootballCatchXZ = GameObject.Find("FootballCatchXZ");

        // Set up the player objects so we can reference them by name (the numbers on their shirts).
        playerObjects.Add("0", GameObject.Find("0"));
        playerObjects.Add("1", GameObject.Find("1"));
        playerObjects.Add("2", GameObject.Find("2"));
        playerObjects.Add("3", GameObject.Find("3"));
        playerObjects.Add("4", GameObject.Find("4"));
        playerObjects.Add("5", GameObject.Find("5"));
        playerObjects.Add("6", GameObject.Find("6"));
        playerObjects.Add("7", GameObject.Find("7"));
        playerObjects.Add("8", GameObject.Find("8"));
        playerObjects.Add("9", GameObject.Find("9"));

        // Seed the number generator from the clock.
        Random.InitState((int)System.DateTime.Now.Ticks);

        // Layer mask passed to the raycast.
        int groundLayer = LayerMask.NameToLayer("Water");
        // Bit mask for the single layer named "Water"; the raycasts this mask is passed to test
        // only that layer.
        layerMask = 1 << groundLayer;
    }

    public static void LoadAndPlay()
    {
        GameStats.ClearGameStats();

        // Block 1 - Prepare the game parameters.

        if (PRACTICEOFFENSE || PRACTICEDEFENSE)
        {
            // Practice offense and defense give 60 seconds, a scrimmage gives 90, and a season
            // game 180. The minute and second fields must agree with clockLeft until the first
            // play updates them.
            clockLeft = 60f;
            clockMin = 1;
            clockSec = 00;
        }
        else if (PRACTICEGAME)
        {
            clockLeft = 90f;
            clockMin = 1;
            clockSec = 30;
        }
        else
        {
            clockLeft = 180f;
            clockMin = 3;
            clockSec = 00;
        }
        clockHunSec = 0f;

        FEEDBACKSENT = false;
        GAMEOVER = false;
        IDLE = false;
        PLAYFREEZE = false;
        POSTGAME = false;
        TIMEEXPIRED = false;
        WRITECOMPLETED = false;
        freezeTimeMax = 3f;
        splash = "";
        splashTimer = 0f;
        GOsplash = "";
        GOsplashTimer = 0f;
        scoreFoe = 0;
        scoreFriend = 0;

        down = 1;
        hasBall = null;
        INPLAY = false;

        // BLOCK 2. Prepare game start: who is where, who owns the ball, which teams, season game number, etc.

        if (PRACTICEOFFENSE || PRACTICEGAME)
        {
            whoIsHome = "Friend";
            onOffense = "Friend";
            playersOnOffense = playersOnOffenseFriend;
            lineOfScrimmage = startAtFriend;
            onDefense = "Foe";
            teamWithBall = "Friend";
            teamFriend = "0";
            teamFoe = "5";
            league = "D";

            FileStuff.ReadPlayers(league, teamFriend, teamFoe);
        }
        else if (PRACTICEDEFENSE)
        {
            whoIsHome = "Foe";
            onOffense = "Foe";
            playersOnOffense = playersOnOffenseFoe;
            lineOfScrimmage = startAtFoe;
            onDefense = "Friend";
            teamWithBall = "Foe";
            teamFriend = "0";
            teamFoe = "5";
            league = "D";


            FileStuff.ReadPlayers(league, teamFriend, teamFoe);
        }
        else

        {  // in season game

            Team.ReadTeamLeagueData(league); // So we can get opponent before reading the schedule.

            // Get season stats in order to continue the season.
            seasonGameNumber = FileStuff.ReadSeasonStats(league) + 1;
            GameStats.SeasonStats(seasonGameNumber);

            if (seasonGameNumber > 10) // Game season is over.
            {
                PLAYGAME = false;
                CameraMgr.SwitchCamera("text");
                CanvasMgr.CanvasChangeTo(8);
                return;
            }

            // After a schedule read failure the game is not set up.
            if (FileStuff.ReadSchedule(league, seasonGameNumber) != "playGame")
            {
                // didn't read schedule correctly.
                CanvasMgr.afterNotify = 1;
                CanvasMgr.TMPNotifyWords.text = "Can't read schedule. Restart game, if this does not work send email.";
                CanvasMgr.CanvasChangeTo(99); // take to notifications.
                PLAYGAME = false;
                return;
            }
        }

        // BLOCK3 - Set up the gameplay

        Team.ReadTeamsGameData(league, teamFriend, teamFoe);
        Team.ReadOverrideNames(league);
        FileStuff.ReadPlayers(league, teamFriend, teamFoe);
        Playbook.ReadTeamPlays(league, teamFriend, teamFoe);
        FileStuff.CreateGameRecord(teamFriend, teamFoe);

        // Player "0" is human-controlled and gray. Players 1 to 4 take the friend color and 5 to 9
        // the foe color.
        playerObjects["0"].GetComponent<Renderer>().material.color = Color.gray; // The human player is different.

        for (int i = 1; i <= 4; i++)
        {
            playerObjects[i.ToString()].GetComponent<Renderer>().material.color = Team.colorFriend;
        }

        for (int i = 5; i <= 9; i++)
        {
            playerObjects[i.ToString()].GetComponent<Renderer>().material.color = Team.colorFoe;
        }

        NewPlay();

        // Set after NewPlay, so the first play's setup runs before player "0" is marked as human.
        playerObjects["0"].GetComponent<PlayerAI>().contolledBy = "Human";
    }

    /// <summary>
    /// Actions called at the start of LateUpdate: game start and contested possession handling.
    /// </summary>
    private void CalledUpdate()
    {
        if (STARTGAME)  // From the start button, first, new game load, read stuff.
        {
            STARTGAME = false;
            LoadAndPlay();

            // LoadAndPlay has already run. This only stops the full game and scrimmage modes
            // afterwards, while the practice modes keep running.
            if (!Security.AUTHORIZED)
            {
                PLAYGAME = false;
                PRACTICEGAME = false;
            }
        }

        if (!PLAYGAME && !PRACTICEGAME && !PRACTICEOFFENSE && !PRACTICEDEFENSE)
        { return; }

        // Condition check for first advance for illegal forward pass.

        if (INPLAY && !FIRSTADVANCE && (onOffense == "Friend") && (Football.transform.position.x < lineOfScrimmage))
        { FIRSTADVANCE = true; }

        if (INPLAY && !FIRSTADVANCE && (onOffense == "Foe") && (Football.transform.position.x > lineOfScrimmage))
        { FIRSTADVANCE = true; }

        // Two or more claims in one frame turn into a loose, bouncing ball. bounceClicks is 35 to
        // 154 frames, since the upper bound of Random.Range for ints is excluded.
        if (ballClaims > 1)
        {
            CONTESTED = true;
            PENALTYPTS = false;
            contestedCount++;

            if (INFLIGHT)
            {
                INFLIGHT = false;
                LOOSEBALL = true;
                BOUNCE = true;
                bounceClicks = Random.Range(35, 155);
                displayAction += "Pass breakup.\n";
            }

            else
            {
                LOOSEBALL = true;
                BOUNCE = true;
                bounceClicks = Random.Range(35, 155);
                displayAction += ballClaims + " contentions picking up ball.\n";
            }
        }
        else
        {
            CONTESTED = false;
            contestedCount = 0;
        }
        // Claims are counted afresh each frame, so this reset must come after the check above.
        ballClaims = 0; // reset for next go-round.
        updateCounter++;

    }

    /// <summary>
    /// The main game controller. It handles setting new plays, continuing plays,
    /// recognizing when the play is over and the end of the game.
    /// </summary>
    private void LateUpdate()
    {
        // Make sure we are good to go with play mode.
        if (!PLAYGAME & !PRACTICEGAME & !PRACTICEOFFENSE & !PRACTICEDEFENSE)
        {
            return; // get out of here unless active.
        }

        // CalledUpdate repeats the mode check, so STARTGAME is only seen here when a mode flag is
        // already set.
        CalledUpdate();

        // BLOCK 6 - interim timer to keep the splash screen visible.
        if (SPLASHSCREEN)
        {
            splashTimer += Time.deltaTime;
            if (splashTimer > splashTimeMax)
            {
                SPLASHSCREEN = false;
                splashTimer = 0.0f;
                splash = "";  // Clear text field of previous splash.

            }
        }

        // BLOCK - Special Condition Set -Game Over
        if ((GAMEOVER) & (!IDLE))
        {
            // Runs once per game because WRITECOMPLETED latches. Practice offense and defense
            // never post stats.
            if (!WRITECOMPLETED && PLAYGAME || !WRITECOMPLETED && PRACTICEGAME)

            {  // Write necessary end-of-game data before players leave.

                if (PLAYGAME)  // The practice run must not change the actual win loss record and season data.
                {
                    // Block -- Write the game results to a master file
                    Security.AUTHORIZED = false;
                    gameResultFriend = scoreFriend > scoreFoe ? "W" : scoreFoe > scoreFriend ? "L" : "T";
                    FileStuff.AppendGameRecord(gameResultFriend + " Friend " + scoreFriend.ToString() + "  Foe " + scoreFoe.ToString());

                    // Block -- Update the computer games for later season games
                    Team.PlayComputerGames();

                    // Block -- write the new season stats.
                    FileStuff.WriteSeasonStats(league);
                    FileStuff.WriteTeamStats(league);

                    // Block -- Re-read the season stats for the scoreboard.
                    FileStuff.ReadSeasonStats(league);
                    GameStats.SeasonStats(seasonGameNumber);
                } // PLAYGAME

                // Block -- call web service to write the detailed game stats.
                WebStuff.postGameData = GameStats.PreparePostData();
                StartCoroutine(WebStuff.PostGameStats());

                WRITECOMPLETED = true; // Write the data once.
            } // !WRITECOMPLETED 

            // Any freeze still pending after game over now waits as long as the game over screen.
            freezeTimeMax = GOsplashTimeMax;

            if (PLAYGAME || PRACTICEGAME)
            {

                // + BLOCK GO Message
                GOsplash = "GAME OVER";
                GOsplash += "\n";
                // gameResultFriend is set here again with the message, as it was for the append
                // above.
                if (scoreFriend > scoreFoe)
                {
                    GOsplash += "You Won !";
                    gameResultFriend = "W";
                    gameResultFoe = "L";
                }
                if (scoreFoe > scoreFriend)
                {
                    GOsplash += "You Lost";
                    gameResultFriend = "L";
                    gameResultFoe = "W";
                }
                if (scoreFoe == scoreFriend)
                {
                    GOsplash += "You Tied";
                    gameResultFriend = "T";
                    gameResultFoe = "T";
                }
            }

            // These later assignments replace the won, lost or tied text for practice modes,
            // though the W, L and T results still stand for a scrimmage.
            if (PRACTICEGAME)
            {
                GOsplash = "Scrimmage ended";
            }

            if (PRACTICEOFFENSE || PRACTICEDEFENSE)
            {
                GOsplash = "Practice ended";
            }

            if (GOsplash == "")
            {
                return; // get out of here unless active.
            }

            // The timer is checked before it is added to, so the screen stays up for at least
            // GOsplashTimeMax plus one frame. After IDLE the whole block is skipped.
            if (GOsplashTimer > GOsplashTimeMax)
            {
                GOsplash = "";

                CameraMgr.SwitchCamera("text");

                if (PRACTICEOFFENSE || PRACTICEDEFENSE)
                {
                    CanvasMgr.CanvasChangeTo(5);  // Return to setup screen
                }
                else
                {
                    CanvasMgr.CanvasChangeTo(9);
                }
                IDLE = true;  // WRITECOMPLETED will still be true.
            }
            GOsplashTimer += (Time.deltaTime); // Set a timer so there's time to see the Game Over message.

            // Called every frame until IDLE. It sets the same bench targets each time.
            SendPlayersToBench();
            POSTGAME = true;

        }

        // BLOCK - Special Condition Set - Player Freeze 
        if (PLAYFREEZE)
        { // This freeze allows players to visually complete their movement after a play has ended.
            freezeTime += Time.deltaTime;

            // After game over there is no new play. The freeze just runs out.
            if (freezeTime > freezeTimeMax)
            {
                PLAYFREEZE = false;
                freezeTime = 0f;
                if (!GAMEOVER) // Skip if just freeze on game over.
                { NewPlay(); }
            }
        }

        // BLOCK - computer hike after a delay.

        if (HIKEDELAY && !PREPLAY)
        {
            hikeDelayClicks--;

            // The exact test of == 0 depends on the count starting positive and dropping by one
            // each frame.
            if (hikeDelayClicks == 0)
            {
                HIKEDELAY = false;

                // Place Football in center with center player
                Vector3 footballStartPoint = playerObjects["5"].transform.position;
                Football.GetComponent<FootballCS>().HikeFootball(footballStartPoint);
            }
        }

        // BLOCK - 7 - Count Clicks and game clock.

        if (INPLAY && !PAUSE)
        {
            playTimer += Time.deltaTime; // Every frame time.

            // Tenths of a second since the play started. Example: playTimer 2.37 gives playClicks
            // 23.
            playClicks = Mathf.FloorToInt(playTimer * 10);

            // Block - Keep track of time.
            clockLeft -= Time.deltaTime;
            // Once expired, the display is pinned at zero even though clockLeft keeps falling
            // below zero.
            if (TIMEEXPIRED)
            {
                clockMin = 0;
                clockSec = 0;
                clockHunSec = 0f;
            } // once time is expired, don't update anymore.
            else
            {
                // Splits the remaining seconds. Example: clockLeft 95.42 gives 1 min, 35 sec, 0.42
                // hundredths. Expiry is set when the clock first reads 0:00, which can be up to a
                // second before clockLeft reaches zero.
                clockMin = Mathf.FloorToInt(clockLeft / 60);
                clockSec = Mathf.FloorToInt(clockLeft - (60 * clockMin));
                clockHunSec = clockLeft - (60 * clockMin) - clockSec;
                if (clockMin == 0 && clockSec == 0)
                {
                    TIMEEXPIRED = true;
                    // The game does not end mid-play. EndOfPlay sees TIMEEXPIRED and sets GAMEOVER
                    // only when this play finishes.
                    displayAction += "Time Expired \n"; // so we can end the game at play's end.
                }
            }

            // BLOCK-  Evaluate Ball Distance for evaluating turnover.
            if (INFLIGHT)
            {
                GetImpactDistance();
            }

            GetBallDistance(); // Just calculate it each iteration.

            // Block -- Count down bounce and deflection clicks.
            if (BOUNCE)
            {
                bounceClicks--;
                if ((bounceClicks <= 0))
                {
                    BOUNCE = false;
                    bounceClicks = 0;
                }
            }

            if (INDEFLECTION)
            {
                deflectionClicks--;
                if (deflectionClicks <= 0)
                {
                    INDEFLECTION = false;
                    deflectionClicks = 0;
                }
            }

        }

        // End of Plays - Special State
        if (TOUCHDOWN || TOUCHBACK)
        {
            EndOfPlay();
        }
        else if (TACKLE)
        {
            TACKLE = false;
            GameStats.LogStat(tackler, "tackle");
            GameStats.LogStat(hasBall, "tackled", Football.transform.position.x);
            FootballCS.CheckForTST("-S-"); // Normal Tackle.
            EndOfPlay();
        }
        else if (SAFETY || PENALTY || OUTOFBOUNDS)
        {
            EndOfPlay();
        }


        // BLOCK 9 - Count the number of clicks for enabling the throw by a human.
        beforeCanPassClicks++;

        // If the game is over, no more input handling.
        if (GAMEOVER) { return; }

        ///  BLOCK 10 - User input

        if (Input.GetKeyDown(KeyCode.H))
        {
            MEPASS = !MEPASS;
        }

        if (Input.GetKeyDown(KeyCode.P))
        {
            PAUSE = !PAUSE;
            if (PAUSE)
            {
                CameraMgr.SwitchCamera("text");
                // Clearing INPLAY also stops the clock and play counters. PAUSEINPLAY keeps whether
                // a play was running, so unpausing sets INPLAY again only then.
                PAUSEINPLAY = INPLAY;
                INPLAY = false;
                CanvasMgr.CanvasChangeTo(7);
            }
            else
            {
                CameraMgr.SwitchCamera("player");
                INPLAY = INPLAY || PAUSEINPLAY;  // accept human steering.
                // Canvas 6 is shown when unpausing and canvas 7 while paused.
                CanvasMgr.CanvasChangeTo(6);
            }
        }

        if (Input.GetKeyDown(KeyCode.F5))
        {
            SLOWMOTION = !SLOWMOTION;
            if (SLOWMOTION) { SlowMotion(0.1f); }
            else { SlowMotion(1f); }
        }

        if (Input.GetKeyDown(KeyCode.Tab))
        {
            if (INDEBUG ==false)
            { 
                INDEBUG = true;
                CanvasMgr.CanvasChangeTo(100);
            } // switch to debug mode
            else
            {
                INDEBUG = false;
                CanvasMgr.CanvasChangeTo(101);
            }
        }

        if (Input.GetKeyDown(KeyCode.K))
        {
            if (DEBUGK==false)
            {
                DEBUGK = true;
                DebugOne.FoeSpeed("stop");
            }
            else
            {
                DEBUGK = false;
                DebugOne.FoeSpeed("restore");
            }
        }

        // The keys below start, retry or change a play, and only work between plays.
        if (INPLAY) { return; }

        if (Input.GetKeyDown(KeyCode.F))
        {
            NewPlay();
        }

        if (Input.GetKeyDown(KeyCode.R))
        {
            // Re-try play.
            Playbook.CallPlay();
        }

        if (Input.GetKeyDown(KeyCode.O))
        {
            ChangeOpponentColor();
        }

    }// end update

    /// <summary>
    /// Figure out what we need to do to end the play and prepare for next play.
    /// </summary>
    public void EndOfPlay()
    {
        ////BLOCK A - Ready Preparations
        INPLAY = false;
        // Parks the target markers at y = -3, below the field surface, so they are hidden until
        // the next throw places them.
        AudioMgr.AudioPlay("whistleShort");
        FootballTarget.transform.position = new Vector3(0f, -3f, 0f); // Move this so it does not float on the field.
        FootballCatchXZ.transform.position = new Vector3(0f, -3f, 0f);

        // The time check happens first so every branch below knows whether this is the last play.
        if (TIMEEXPIRED)
        {
            GAMEOVER = true;
        }

        PLAYFREEZE = true; // Freeze game update for enough time to show visual effect and end of play evaluation.

        // BLOCK B - practice scoring
        if (PRACTICEOFFENSE && onDefense == "Foe" && down == 4 && !TOUCHDOWN)
        {
            scoreFoe += 3;
        }

        if (PRACTICEOFFENSE && onOffense == "Foe")
        {
            scoreFoe += 3;
        }

        if (PRACTICEDEFENSE && onOffense == "Foe" && down == 4 && !TOUCHDOWN)
        {
            scoreFriend += 3;
        }

        if (PRACTICEDEFENSE && onDefense == "Foe")
        {
            scoreFriend += 3;
        }

        // SPLASH or OUTPUT SCENARIOS

        if (TOUCHDOWN)
        {
            TOUCHDOWN = false;

            splash = "Touchdown !";
            SPLASHSCREEN = true;

            // A Friend touchdown is scored at goalLineN and the ball restarts at the foe's start
            // line, and the reverse for Foe.
            if (teamWithBall == "Friend")
            {
                scoreFriend += 7;
                GameStats.LogStat(hasBall, "touchdown", goalLineN);
                lineOfScrimmage = startAtFoe;
                if (ONDRIVE)
                {
                    ONDRIVE = false;
                    driveEnd = goalLineN;
                    GameStats.RecordDrive(driveTeam, driveStart, driveEnd);
                }
            }
            else
            {
                scoreFoe += 7;
                GameStats.LogStat(hasBall, "touchdown", goalLineS);
                lineOfScrimmage = startAtFriend;
                if (ONDRIVE)
                {
                    ONDRIVE = false;
                    driveEnd = goalLineS;
                    GameStats.RecordDrive(driveTeam, driveStart, driveEnd);
                }
            }

            // Possession changes after a score only while the game goes on. On the final play the
            // code falls through to the game over handling in Block C.
            if (!GAMEOVER)
            {
                // Makes possession switches so another touchdown is not scored.
                SwitchTeams();
                ClearToggles();
                return;
            }
        }

        if (SAFETY)
        {
            SAFETY = false;
            splash = "Safety !";
            SPLASHSCREEN = true;
            GameStats.LogStat(teamWithBall, "safety");

            // A safety counts against the team that had the ball, and the other team gets the 2
            // points. The drive ends at the carrier's own goal line.
            if (teamWithBall == "Friend")
            {
                scoreFoe += 2;
                lineOfScrimmage = startAtFoe;
                if (ONDRIVE)
                {
                    ONDRIVE = false;
                    driveEnd = goalLineS;
                    GameStats.RecordDrive(driveTeam, driveStart, driveEnd);
                }
            }
            else
            {
                scoreFriend += 2;
                lineOfScrimmage = startAtFriend;
                if (ONDRIVE)
                {
                    ONDRIVE = false;
                    driveEnd = goalLineN;
                    GameStats.RecordDrive(driveTeam, driveStart, driveEnd);
                }
            }

            // Makes possession switches.
            if (!GAMEOVER)
            {
                SwitchTeams();
                ClearToggles();
                return;
            }

        } // end safety handling

        // BLOCK C - Handle normal evaluations.
        if (GAMEOVER)
        {
            displayAction += "Game Over";
            if (ONDRIVE)
            {
                ONDRIVE = false;
                driveEnd = Football.transform.position.x;
                GameStats.RecordDrive(driveTeam, driveStart, driveEnd);
            }
        }
        // Football has been pushed out of bounds.
        else if (OUTOFBOUNDS && !TOUCHBACK)
        {
            OUTOFBOUNDS = false;

            // A ball out past a goal line restarts at a start line, whichever side had it.
            if (Football.transform.position.x <= goalLineN)
            {
                lineOfScrimmage = startAtFoe;
            }
            else if (Football.transform.position.x >= goalLineS)
            {
                lineOfScrimmage = startAtFriend;
            }
            else
            {
                lineOfScrimmage = Football.transform.position.x;
            }

            GameStats.LogStat(teamWithBall, "Out of bounds at " + lineOfScrimmage);

            if (ONDRIVE)
            {
                ONDRIVE = false;
                driveEnd = Football.transform.position.x;
                GameStats.RecordDrive(driveTeam, driveStart, driveEnd);
            }

            // Out of bounds always hands the ball to the other team, whatever down it is.
            SwitchTeams();
            ClearToggles();
        }
        else if (TOUCHBACK)
        {
            TOUCHBACK = false;
            GameStats.LogStat(teamWithBall, "Touchback");

            if (ONDRIVE && teamWithBall == "Friend")
            {
                ONDRIVE = false;
                driveEnd = goalLineS;
                GameStats.RecordDrive(driveTeam, driveStart, driveEnd);
            }
            if (ONDRIVE && teamWithBall == "Foe")
            {
                ONDRIVE = false;
                driveEnd = goalLineN;
                GameStats.RecordDrive(driveTeam, driveStart, driveEnd);
            }

            // SwitchTeams changes teamWithBall, so the line of scrimmage below is set for the new
            // offense.
            SwitchTeams();

            // Reset LOS
            if (teamWithBall == "Friend")
            {
                lineOfScrimmage = startAtFriend;
            }
            else
            {
                lineOfScrimmage = startAtFoe;
            }
            ClearToggles();
        }
        // BLOCK D - Fully ended play evaluations for gain or loss and down.
        else if (teamWithBall != onOffense)
        {
            teamWithBall = onOffense;
            lineOfScrimmage = Football.transform.position.x;
            SwitchTeams();
            ClearToggles();
        }
        else
        {
            // A penalty keeps the line of scrimmage already set for it, while every other play
            // moves the line to the ball.
            if (!PENALTY)
            {
                lineOfScrimmage = Football.transform.position.x;
            }

            // The down only advances when the side that hiked still has the ball.
            if (teamWithBall == hikedBall)
            {
                down++;
            }

            // Evaluate the down counter
            if (down > 4)
            {
                GameStats.LogStat(teamWithBall, "Lost on downs");
                if (ONDRIVE)
                {
                    ONDRIVE = false;
                    driveEnd = Football.transform.position.x;
                    GameStats.RecordDrive(driveTeam, driveStart, driveEnd);
                }
                SwitchTeams();
            }

            ClearToggles();
        }
    } // end of EndOfPlay

    /// <summary>
    /// Change possession.
    /// </summary>
    public void SwitchTeams()
    {
        // Setting down back to 1 makes NewPlay start tracking a new drive for the new offense.
        down = 1;

        if (ONDRIVE)
        {
            ONDRIVE = false;
            driveEnd = Football.transform.position.x;
            GameStats.RecordDrive(driveTeam, driveStart, driveEnd);
            displayAction += "Drive ended.";
        }

        // If teamWithBall is neither "Friend" nor "Foe", for example null, nothing changes.
        if (teamWithBall == "Friend")
        {
            teamWithBall = "Foe";
            onOffense = "Foe";
            playersOnOffense = playersOnOffenseFoe;
            onDefense = "Friend";
        }
        else if (teamWithBall == "Foe")
        {
            teamWithBall = "Friend";
            onOffense = "Friend";
            playersOnOffense = playersOnOffenseFriend;
            onDefense = "Foe";
        }
    }

    /// <summary>
    /// Get the formations and plays together and ready for a new play.
    /// </summary>
    private static void NewPlay()
    {
        // BLOCK A - Practice modes keep the practiced side on offense or defense.

        if (PRACTICEOFFENSE && onOffense == "Foe")
        {
            teamWithBall = "Friend";
            onOffense = "Friend";
            playersOnOffense = playersOnOffenseFriend;
            onDefense = "Foe";
            lineOfScrimmage = startAtFriend;
        }

        if (PRACTICEDEFENSE && onDefense == "Foe")
        {
            teamWithBall = "Foe";
            onOffense = "Foe";
            playersOnOffense = playersOnOffenseFoe;
            onDefense = "Friend";
            lineOfScrimmage = startAtFoe;
        }

        // ONDRIVE is kept, so a drive goes on until a drive end records it; down == 1 starts a new
        // one.
        ClearToggles();  // Reset game modulators for a fresh start.

        // If we have a new drive, start tracking it.
        if (down == 1)
        {
            ONDRIVE = true;
            driveStart = lineOfScrimmage;
            driveTeam = onOffense;
            displayAction += "New drive for " + driveTeam + " at " + lineOfScrimmage + "\n";
        }

        // Send the football to the spawn point.
        hasBall = null;
        passer = null;
        Football.transform.parent = null;

        // Only the computer side gets a hike delay. The human offense hikes by its own input.
        if (teamWithBall == "Foe")
        {
            // Delay the computer hike.
            HIKEDELAY = true;
            // A delay of 60 to 120 frames, since the upper bound of Random.Range for ints is
            // excluded.
            hikeDelayClicks = Random.Range(60, 121);
        }

        Playbook.CallPlay();  // Uses this teams playCounter to select another play.

        // Send defensive team to their spots.
        Defense.SetDefense();

        playTimer = 0;
        playClicks = 0; // Start the counter over.

        // PREPLAY stays set until CheckIfReady counts all ten players.
        PREPLAY = true;
    }


    /// <summary>
    /// Check whether any teammate of the passer is within groundingAllowance of the ball.
    /// Returns true when none is.
    /// </summary>
    public bool CheckForGrounding()
    {
        bool clear = true;

        // A passer key that is not in playerObjects throws here, so this must only be called while
        // a pass is being tracked.
        if (playerObjects[passer].CompareTag("Friend"))
        {
            for (int pn = 0; pn <= 4; pn++)
            {
                Vector3 playerNDxyz = playerObjects[pn.ToString()].transform.position;
                float distance = Vector3.Distance(Football.transform.position, playerNDxyz);
                // The ball counts as not grounded if any teammate, the passer included, is within
                // groundingAllowance.
                if (distance <= groundingAllowance)
                {
                    clear = false;
                }
            }
        }

        if (playerObjects[passer].CompareTag("Foe"))
        {
            for (int pn = 5; pn <= 9; pn++)
            {
                Vector3 playerNDxyz = playerObjects[pn.ToString()].transform.position;
                float distance = Vector3.Distance(Football.transform.position, playerNDxyz);
                if (distance <= groundingAllowance)
                {
                    clear = false;
                }
            }
        }
        return clear;
    }

    private void GetBallDistance()
    {
        // 99 stands in when a team has no tagged player. It then becomes the result whenever the
        // other team is closer.
        float friendDistance = 99f;
        float foeDistance = 99f;
        float distance = 0f;

        // Every lookup by i.ToString() relies on keys "0" to "9" all being present.
        for (int i = 0; i < 10; i++)
        {
            Vector3 playerXYZ = playerObjects[i.ToString()].transform.position;
            distance = Vector3.Distance(Football.transform.position, playerXYZ);
            if (playerObjects[i.ToString()].CompareTag("Friend") && distance < friendDistance)
            { friendDistance = distance; }
            if (playerObjects[i.ToString()].CompareTag("Foe") && distance < foeDistance)
            { foeDistance = distance; }
        }

        // Round to next highest number
        if (friendDistance >= foeDistance)
        { ballDistance = Mathf.Ceil(friendDistance); }

        if (friendDistance <= foeDistance)
        { ballDistance = Mathf.Ceil(foeDistance); }

    }

    private void GetImpactDistance()
    {
        float friendDistance = 99f;
        float foeDistance = 99f;
        float distance = 0f;

        for (int i = 0; i < 10; i++)
        {
            Vector3 playerXYZ = playerObjects[i.ToString()].transform.position;
            distance = Vector3.Distance(FootballCS.targetXZ, playerXYZ);
            if (playerObjects[i.ToString()].CompareTag("Friend") && distance < friendDistance)
            { friendDistance = distance; }
            if (playerObjects[i.ToString()].CompareTag("Foe") && distance < foeDistance)
            { foeDistance = distance; }
        }

        // Round to next highest number
        if (friendDistance >= foeDistance)
        { impactDistance = Mathf.Ceil(friendDistance); }
        else
        { impactDistance = Mathf.Ceil(foeDistance); }
    }

    /// <summary>
    /// Check whether the offense is ready and the defense is on its side of the line.
    /// When all ten players are set, the play is ready.
    /// </summary>
    public void CheckIfReady()
    {
        int readyCounter = 0;

        if (onOffense == "Friend")
        {
            foreach (string p in playersOnOffenseFriend)
            {
                PlayerXtu = playerObjects[p].GetComponent<PlayerTU>();
                if (PlayerXtu.READYFORPLAY)
                { readyCounter++; }
            }

            // Defenders count as set once they are on their own side of the line: x below the line
            // of scrimmage when Friend is on offense, above it when Foe is.
            foreach (string p in playersOnOffenseFoe)
            {
                if (playerObjects[p].transform.position.x < lineOfScrimmage)
                {
                    readyCounter++;
                }
            }

        }

        if (onOffense == "Foe")
        {
            foreach (string p in playersOnOffenseFoe)
            {
                PlayerXtu = playerObjects[p].GetComponent<PlayerTU>();
                if (PlayerXtu.READYFORPLAY)
                { readyCounter++; }
            }
            foreach (string pa in playersOnOffenseFriend)
            {
                if (playerObjects[pa].transform.position.x > lineOfScrimmage)
                {
                    readyCounter++;
                }
            }
        }

        // Make sure everyone has found their spot.
        if (readyCounter == 10)
        { // Everyone has found their position so let's kickoff or hike
            PREPLAY = false;
            READY = true;

            if (onOffense == "Friend") { gameMode = "Ready"; }
        }
    }

    public static void CheckIfAllOnBench()
    {
        int onBenchCounter = 0;
        foreach (string player in playersOnOffenseFriend)
        {
            PlayerXtu = playerObjects[player].GetComponent<PlayerTU>();
            if (PlayerXtu.ONBENCH)
            { onBenchCounter++; }
        }
        foreach (string player in playersOnOffenseFoe)
        {
            PlayerXtu = playerObjects[player].GetComponent<PlayerTU>();
            if (PlayerXtu.ONBENCH)
            { onBenchCounter++; }
        }

        // POSTGAME clears only once all ten players report ONBENCH.
        if (onBenchCounter == 10)
        {
            POSTGAME = false;
        }
    }

    /// <summary>
    /// Clear the receiving state of all players.
    /// </summary>
    public void ClearReceivingToggles()
    {
        foreach (string p in playersOnOffenseFriend)
        {
            PlayerXai = playerObjects[p].GetComponent<PlayerAI>();
            PlayerXai.RECEIVING = false;
        }

        foreach (string p in playersOnOffenseFoe)
        {
            PlayerXai = playerObjects[p].GetComponent<PlayerAI>();
            PlayerXai.RECEIVING = false;
        }
    }

    /// <summary>
    /// Reset the per-play toggles.
    /// </summary>
    private static void ClearToggles()
    {
        BLOCK = false;
        BLOCKHUMAN = false;
        BOUNCE = false;
        CONTESTED = false;
        DEFLECTED = false;
        DROPPED = false;
        FIRSTADVANCE = false;
        HIKE = false;
        HIKEDELAY = false;
        INDEFLECTION = false;
        INFLIGHT = false;
        INHIKE = false;
        INLERP = false;
        INPLAY = false;
        LOOSEBALL = false;
        OUTOFBOUNDS = false;
        PASS = false;
        PASSBALLREADY = false;
        PAUSEINPLAY = false;
        PENALTY = false;
        PENALTYPTS = false;
        POSSESSIONTOUCHDOWN = false;
        PREPARETOPASS = false;
        READY = false;
        SAFETY = false;
        TACKLE = false;
        TOUCHDOWN = false;
        TOUCHBACK = false;
        TURNOVER = false;

    } // End of ClearToggles

    private void SlowMotion(float rate)
    {
        Time.timeScale = rate;
        // Keeps physics steps in proportion to game time. Example: rate 0.1 gives a fixedDeltaTime
        // of 0.002, assuming a base step of 0.02.
        Time.fixedDeltaTime = Time.timeScale * 0.02f;
    }

    private void SendPlayersToBench()
    {
        /// BLOCK 13 - Send players to Bench
        float benchX = 42f;
        float benchZ = 51f;
        foreach (string p in playersOnOffenseFriend)
        {
            playerObjects[p].GetComponent<PlayerAI>().headToPosition = new Vector3(benchX, 0, benchZ);
            benchX += 4f; // space them out.
        }

        benchX = 42f; // Reset to start.
        benchZ = -1f; // other bench
        foreach (string p in playersOnOffenseFoe)
        {
            playerObjects[p].GetComponent<PlayerAI>().headToPosition = new Vector3(benchX, 0, benchZ);
            benchX += 4f; // space them out.
        }
    }

    /// <summary>
    /// Clone the RD0 object as "10" and give player 5 the D0 material.
    /// </summary>
    private void ChangeOpponentColor()
    {
        // Find returns null when RD0 is not in the scene, and Instantiate then throws.
        GameObject RD1 = Instantiate(GameObject.Find("RD0"));   // RD0 is already colored red.
        RD1.name = "10";
        GameObject.Find("5").GetComponent<MeshRenderer>().material = D0;
        Debug.Log("gai 1166 was color red?");
    }

}// end class GameAI
