/*
 * Sets up each play for the side with the ball and holds the play tables it draws from. Start gets
 * the football and its physics components and loads every play line from the OffensivePlays
 * resource. ReadTeamPlays must run before any CallPlay, because it builds each side's weighted
 * play list from the TeamPlays resource. CallPlay puts the ball back on the line of scrimmage and
 * rolls against the cumulative weights of the side with the ball to pick a play name. It then
 * finds that play's line and gives five players a start point, a route and a depth. FormHuddle
 * separately sends the offense to fixed spots by position letter.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Linq;
using UnityEngine.SceneManagement;

public class Playbook : MonoBehaviour
{
    /// <summary>
    /// These fields are static and shared by every instance. Football, FootballRB and
    /// FootballCollider are only set in Start, so CallPlay and FormHuddle need Start to have run
    /// first.
    /// </summary>
    static GameObject Football;
    static PlayerAI PlayerXai;
    static PlayerTU PlayerXtu;
    static PlayerUU PlayerXuu;
    static Rigidbody FootballRB;
    static Collider FootballCollider;
    static Transform PlayerXtransform;
    /// <summary>
    /// Each entry is a play name, a side flag, then five pairs of route key and depth in fields 2
    /// to 11. It holds up to 50 lines.
    /// </summary>
    static string[] AllPlays;
    /// <summary>
    /// Filled by ReadTeamPlays with up to 10 "play,cumulative weight" entries. Slots after the last
    /// entry stay null, which ends CallPlay's scan.
    /// </summary>
    public static string[] FoePlays;
    public static string[] FoeQBPlays;
    static int FoePlayCount;
    /// <summary>
    /// Same layout as FoePlays, with a third field that holds the entry's index.
    /// </summary>
    public static string[] FriendPlays;
    public static string[] FriendQBPlays;
    static int FriendPlayCount;
    /// <summary>
    /// Only overwritten when the roll is below some cumulative weight, so if nothing matches, the
    /// previous play name is reused.
    /// </summary>
    public static string playCall;
    static float depthAvailable;

    // Start is called before the first frame update
    void Start()
    {
        Football = GameObject.Find("Football");
        FootballRB = Football.GetComponent<Rigidbody>();
        FootballCollider = Football.GetComponent<Collider>();

        // Play lines are loaded once at startup. The team lists come later from ReadTeamPlays.
        ReadAllPlays();

    }

    // Update is called once per frame
    void Update()
    {

    }

    public static void CallPlay()
    {
        // The body is kinematic while the ball is moved and turned, then it is returned to physics
        // as a trigger with gravity off. The ball sits at x equal to lineOfScrimmage and z 25, the
        // middle of the 5 to 45 range used for player spots below.
        FootballRB.isKinematic = true;
        Football.transform.position = new Vector3(GameAI.lineOfScrimmage, 1.0f, 25.0f);
        // Yaw 270 for Friend and 90 for Foe face the ball in opposite directions. If neither side
        // holds the ball, the rotation stays as it was.
        if (GameAI.teamWithBall == "Friend")
        { Football.transform.rotation = Quaternion.Euler(0, 270, 0); }
        if (GameAI.teamWithBall == "Foe")
        { Football.transform.rotation = Quaternion.Euler(0, 90, 0); }
        FootballRB.isKinematic = false;
        FootballCollider.isTrigger = true;
        FootballRB.useGravity = false;
        int roll;
        string[] fields;
        float zPosition;

        if (GameAI.teamWithBall == "Foe")
        {
            // The int overload excludes the top, so the roll is 0 to 99. With entries A,40 then
            // B,75 then C,100, a roll of 57 fails 57 < 40, passes 57 < 75 and calls B. If the
            // weights total less than 100 and the roll is at or above that total, nothing matches.
            roll = UnityEngine.Random.Range(0, 100);
            foreach (String pos in FoePlays)
            {
                if (pos == null) break;
                fields = pos.Split(',');
                if (roll < Int32.Parse(fields[1]))
                {
                    playCall = fields[0];
                    break;
                }
            }

            // Range(0, 9) gives 0 to 8, and only 6, 7 or 8 set BLOCKHUMAN, a one in three chance
            // on each Foe play.
            if (UnityEngine.Random.Range(0, 9) > 5)
            {
                GameAI.BLOCKHUMAN = true;
            }
            else
            { GameAI.BLOCKHUMAN = false; }

            // The first AllPlays line whose name matches sets up the play. Foe players 8, 7, 6, 9
            // and 5 take its route and depth pairs in that order.
            foreach (String playLine in AllPlays)
            {
                string playerKey, routeKey;
                fields = playLine.Split(',');

                // Each player block runs the same steps: it resets the PlayerAI, sets forward
                // movement, faces forward with idle arms and picks a start point from the ball's
                // position. It then copies the route name, description and segment list from
                // Routes and parses the depth.
                if (fields[0] == playCall)
                {
                    playerKey = "8";
                    PlayerXai = GameAI.playerObjects[playerKey].GetComponent<PlayerAI>();
                    PlayerXtu = GameAI.playerObjects[playerKey].GetComponent<PlayerTU>();
                    PlayerXai.NewPlayResets();
                    PlayerXtu.moveDirection = "F";
                    PlayerXuu = GameAI.playerObjects[playerKey].GetComponentInChildren<PlayerUU>();
                    PlayerXuu.lookToward = "Forward";
                    PlayerXuu.SetArms("Idle");
                    // The side flag moves only the first player: "L" sends it to z 28 to 45, and
                    // any other value to z 5 to 22. The Friend branch maps the same flag to the
                    // opposite halves.
                    if (fields[1] == "L")
                    {
                        zPosition = UnityEngine.Random.Range(28.0f, 45.0f);
                    }
                    else
                    {
                        zPosition = UnityEngine.Random.Range(5.0f, 22.0f);
                    }
                    // The ball's x was just set to lineOfScrimmage. Foe players start at x offsets
                    // of -3, -1, 0, -1 and -7 from it, and Friend players use the same distances
                    // toward +x.
                    GameAI.playerObjects[playerKey].GetComponent<PlayerAI>().headToPosition = new Vector3(Football.GetComponent<Transform>().position.x - 3, 0, zPosition);
                    routeKey = fields[2];
                    PlayerXai.routeName = routeKey;
                    PlayerXai.routeDescription = Routes.routeDescription[routeKey];
                    PlayerXai.playerRoute = Routes.routeList[routeKey];
                    // Route progress is reset here so the previous play's segment and timer do not
                    // carry over.
                    PlayerXai.routeSegment = -1;
                    PlayerXai.routeSegmentTime = 0;
                    // Int32.Parse throws if the depth field is not a whole number.
                    PlayerXai.routeDepth = Int32.Parse(fields[3]);

                    playerKey = "7";
                    PlayerXai = GameAI.playerObjects[playerKey].GetComponent<PlayerAI>();
                    PlayerXtu = GameAI.playerObjects[playerKey].GetComponent<PlayerTU>();
                    PlayerXai.NewPlayResets();
                    PlayerXtu.moveDirection = "F";
                    PlayerXuu = GameAI.playerObjects[playerKey].GetComponentInChildren<PlayerUU>();
                    PlayerXuu.lookToward = "Forward";
                    PlayerXuu.SetArms("Idle");
                    zPosition = UnityEngine.Random.Range(29.0f, 45.0f);
                    GameAI.playerObjects[playerKey].GetComponent<PlayerAI>().headToPosition = new Vector3(Football.GetComponent<Transform>().position.x - 1, 0, zPosition);
                    routeKey = fields[4];
                    PlayerXai.routeName = routeKey;
                    PlayerXai.routeDescription = Routes.routeDescription[routeKey];
                    PlayerXai.playerRoute = Routes.routeList[routeKey];
                    PlayerXai.routeSegment = -1;
                    PlayerXai.routeSegmentTime = 0;
                    PlayerXai.routeDepth = Int32.Parse(fields[5]);

                    playerKey = "6";
                    PlayerXai = GameAI.playerObjects[playerKey].GetComponent<PlayerAI>();
                    PlayerXtu = GameAI.playerObjects[playerKey].GetComponent<PlayerTU>();
                    PlayerXai.NewPlayResets();
                    PlayerXtu.moveDirection = "F";
                    PlayerXuu = GameAI.playerObjects[playerKey].GetComponentInChildren<PlayerUU>();
                    PlayerXuu.lookToward = "Forward";
                    PlayerXuu.SetArms("Idle");
                    // Player 6 has a fixed spot at z 23, two units from the ball's z of 25, level
                    // with the ball's x.
                    zPosition = 23;
                    GameAI.playerObjects[playerKey].GetComponent<PlayerAI>().headToPosition = new Vector3(Football.GetComponent<Transform>().position.x + 0, 0, zPosition);
                    routeKey = fields[6];
                    PlayerXai.routeName = routeKey;
                    PlayerXai.routeDescription = Routes.routeDescription[routeKey];
                    PlayerXai.playerRoute = Routes.routeList[routeKey];
                    PlayerXai.routeSegment = -1;
                    PlayerXai.routeSegmentTime = 0;
                    PlayerXai.routeDepth = Int32.Parse(fields[7]);

                    playerKey = "9";
                    PlayerXai = GameAI.playerObjects[playerKey].GetComponent<PlayerAI>();
                    PlayerXtu = GameAI.playerObjects[playerKey].GetComponent<PlayerTU>();
                    PlayerXai.NewPlayResets();
                    PlayerXtu.moveDirection = "F";
                    PlayerXuu = GameAI.playerObjects[playerKey].GetComponentInChildren<PlayerUU>();
                    PlayerXuu.lookToward = "Forward";
                    PlayerXuu.SetArms("Idle");
                    zPosition = UnityEngine.Random.Range(5.0f, 20.0f);
                    GameAI.playerObjects[playerKey].GetComponent<PlayerAI>().headToPosition = new Vector3(Football.GetComponent<Transform>().position.x - 1, 0, zPosition);
                    routeKey = fields[8];
                    PlayerXai.routeName = routeKey;
                    PlayerXai.routeDescription = Routes.routeDescription[routeKey];
                    PlayerXai.playerRoute = Routes.routeList[routeKey];
                    PlayerXai.routeSegment = -1;
                    PlayerXai.routeSegmentTime = 0;
                    PlayerXai.routeDepth = Int32.Parse(fields[9]);

                    playerKey = "5";
                    PlayerXai = GameAI.playerObjects[playerKey].GetComponent<PlayerAI>();
                    PlayerXtu = GameAI.playerObjects[playerKey].GetComponent<PlayerTU>();
                    PlayerXai.NewPlayResets();
                    PlayerXtu.moveDirection = "F";
                    PlayerXuu = GameAI.playerObjects[playerKey].GetComponentInChildren<PlayerUU>();
                    PlayerXuu.lookToward = "Forward";
                    PlayerXuu.SetArms("Idle");
                    // Player 5 lines up 7 units toward -x from the ball, at the ball's own z of
                    // 25.
                    GameAI.playerObjects[playerKey].GetComponent<PlayerAI>().headToPosition = new Vector3(Football.GetComponent<Transform>().position.x - 7, 0, 25);
                    routeKey = fields[10];
                    PlayerXai.routeName = routeKey;
                    PlayerXai.routeDescription = Routes.routeDescription[routeKey];
                    PlayerXai.playerRoute = Routes.routeList[routeKey];
                    PlayerXai.routeSegment = -1;
                    PlayerXai.routeSegmentTime = 0;
                    PlayerXai.routeDepth = Int32.Parse(fields[11]);
                    // Once a matching line is found, no later lines are read.
                    break;
                }
            }
        }
        else
        {
            roll = UnityEngine.Random.Range(0, 100);
            foreach (String pos in FriendPlays)
            {
                if (pos == null) break;
                fields = pos.Split(',');
                if (roll < Int32.Parse(fields[1]))
                {
                    playCall = fields[0];
                    break;
                }
            }
            // Only the Friend side's call is written to gameMode, which HumanStats puts on screen
            // every frame.
            GameAI.gameMode = "Play call   " + playCall;
            foreach (String playLine in AllPlays)
            {
                string playerKey, routeKey;
                fields = playLine.Split(',');

                if (fields[0] == playCall)
                {
                    // Friend players 3, 2, 1, 4 and 0 take the same field pairs that Foe players
                    // 8, 7, 6, 9 and 5 take, with mirrored z ranges.
                    playerKey = "3";
                    PlayerXai = GameAI.playerObjects[playerKey].GetComponent<PlayerAI>();
                    PlayerXtu = GameAI.playerObjects[playerKey].GetComponent<PlayerTU>();
                    PlayerXai.NewPlayResets();
                    PlayerXtu.moveDirection = "F";
                    PlayerXuu = GameAI.playerObjects[playerKey].GetComponentInChildren<PlayerUU>();
                    PlayerXuu.lookToward = "Forward";
                    PlayerXuu.SetArms("Idle");
                    if (fields[1] == "L")
                    {
                        zPosition = UnityEngine.Random.Range(5.0f, 22.0f);
                    }
                    else
                    {
                        zPosition = UnityEngine.Random.Range(28.0f, 45.0f);
                    }
                    GameAI.playerObjects[playerKey].GetComponent<PlayerAI>().headToPosition = new Vector3(Football.GetComponent<Transform>().position.x + 3, 0, zPosition);
                    routeKey = fields[2];
                    PlayerXai.routeName = routeKey;
                    PlayerXai.routeDescription = Routes.routeDescription[routeKey];
                    PlayerXai.playerRoute = Routes.routeList[routeKey];
                    PlayerXai.routeSegment = -1;
                    PlayerXai.routeSegmentTime = 0;
                    PlayerXai.routeDepth = Int32.Parse(fields[3]);

                    playerKey = "2";
                    PlayerXai = GameAI.playerObjects[playerKey].GetComponent<PlayerAI>();
                    PlayerXtu = GameAI.playerObjects[playerKey].GetComponent<PlayerTU>();
                    PlayerXai.NewPlayResets();
                    PlayerXtu.moveDirection = "F";
                    PlayerXuu = GameAI.playerObjects[playerKey].GetComponentInChildren<PlayerUU>();
                    PlayerXuu.lookToward = "Forward";
                    PlayerXuu.SetArms("Idle");
                    zPosition = UnityEngine.Random.Range(5.0f, 21.0f);
                    GameAI.playerObjects[playerKey].GetComponent<PlayerAI>().headToPosition = new Vector3(Football.GetComponent<Transform>().position.x + 1, 0, zPosition);
                    routeKey = fields[4];
                    PlayerXai.routeName = routeKey;
                    PlayerXai.routeDescription = Routes.routeDescription[routeKey];
                    PlayerXai.playerRoute = Routes.routeList[routeKey];
                    PlayerXai.routeSegment = -1;
                    PlayerXai.routeSegmentTime = 0;
                    PlayerXai.routeDepth = Int32.Parse(fields[5]);

                    playerKey = "1";
                    PlayerXai = GameAI.playerObjects[playerKey].GetComponent<PlayerAI>();
                    PlayerXtu = GameAI.playerObjects[playerKey].GetComponent<PlayerTU>();
                    PlayerXai.NewPlayResets();
                    PlayerXtu.moveDirection = "F";
                    PlayerXuu = GameAI.playerObjects[playerKey].GetComponentInChildren<PlayerUU>();
                    PlayerXuu.lookToward = "Forward";
                    PlayerXuu.SetArms("Idle");
                    // This fixed z of 27 is on the other side of 25 from Foe player 6's 23.
                    zPosition = 27;
                    GameAI.playerObjects[playerKey].GetComponent<PlayerAI>().headToPosition = new Vector3(Football.GetComponent<Transform>().position.x + 0, 0, zPosition);
                    routeKey = fields[6];
                    PlayerXai.routeName = routeKey;
                    PlayerXai.routeDescription = Routes.routeDescription[routeKey];
                    PlayerXai.playerRoute = Routes.routeList[routeKey];
                    PlayerXai.routeSegment = -1;
                    PlayerXai.routeSegmentTime = 0;
                    PlayerXai.routeDepth = Int32.Parse(fields[7]);

                    playerKey = "4";
                    PlayerXai = GameAI.playerObjects[playerKey].GetComponent<PlayerAI>();
                    PlayerXtu = GameAI.playerObjects[playerKey].GetComponent<PlayerTU>();
                    PlayerXai.NewPlayResets();
                    PlayerXtu.moveDirection = "F";
                    PlayerXuu = GameAI.playerObjects[playerKey].GetComponentInChildren<PlayerUU>();
                    PlayerXuu.lookToward = "Forward";
                    PlayerXuu.SetArms("Idle");
                    zPosition = UnityEngine.Random.Range(30.0f, 45.0f);
                    GameAI.playerObjects[playerKey].GetComponent<PlayerAI>().headToPosition = new Vector3(Football.GetComponent<Transform>().position.x + 1, 0, zPosition);
                    routeKey = fields[8];
                    PlayerXai.routeName = routeKey;
                    PlayerXai.routeDescription = Routes.routeDescription[routeKey];
                    PlayerXai.playerRoute = Routes.routeList[routeKey];
                    PlayerXai.routeSegment = -1;
                    PlayerXai.routeSegmentTime = 0;
                    PlayerXai.routeDepth = Int32.Parse(fields[9]);

                    playerKey = "0";
                    PlayerXai = GameAI.playerObjects[playerKey].GetComponent<PlayerAI>();
                    PlayerXtu = GameAI.playerObjects[playerKey].GetComponent<PlayerTU>();
                    PlayerXai.NewPlayResets();
                    PlayerXtu.moveDirection = "F";
                    PlayerXuu = GameAI.playerObjects[playerKey].GetComponentInChildren<PlayerUU>();
                    PlayerXuu.lookToward = "Forward";
                    PlayerXuu.SetArms("Idle");
                    GameAI.playerObjects[playerKey].GetComponent<PlayerAI>().headToPosition = new Vector3(Football.GetComponent<Transform>().position.x + 7, 0, 25);
                    routeKey = fields[10];
                    PlayerXai.routeName = routeKey;
                    PlayerXai.routeDescription = Routes.routeDescription[routeKey];
                    PlayerXai.playerRoute = Routes.routeList[routeKey];
                    PlayerXai.routeSegment = -1;
                    PlayerXai.routeSegmentTime = 0;
                    PlayerXai.routeDepth = Int32.Parse(fields[11]);
                    break;
                }
            }
        }
    }
    /// <summary>
    /// Moves the ball to the line of scrimmage at height 0.7 and sends each object tagged with the
    /// offense's name to a spot chosen by its position letter. Q goes to line + 8 at z 25, and C,
    /// X, Y and Z go to line + 6 at z 23, 19, 27 and 31. Each player keeps its current y. The
    /// offsets point toward +x for both sides, and players with any other letter keep their old
    /// target.
    /// </summary>
    public void FormHuddle()
    {
        Football.transform.position = new Vector3(GameAI.lineOfScrimmage, 0.7f, 25.0f);
        // Unlike CallPlay, this leaves isTrigger and gravity as they were.
        FootballRB.isKinematic = false;
        GameObject[] players = GameObject.FindGameObjectsWithTag(GameAI.onOffense);
        foreach (GameObject player in players)
        {
            PlayerXtu = player.GetComponent<PlayerTU>();
            if (PlayerXtu.playerPOS == "Q")
            { PlayerXtu.headToPosition = new Vector3(GameAI.lineOfScrimmage + 8, PlayerXtu.transform.position.y, 25); }
            if (PlayerXtu.playerPOS == "C")
            { PlayerXtu.headToPosition = new Vector3(GameAI.lineOfScrimmage + 6, PlayerXtu.transform.position.y, 23); }
            if (PlayerXtu.playerPOS == "X")
            { PlayerXtu.headToPosition = new Vector3(GameAI.lineOfScrimmage + 6, PlayerXtu.transform.position.y, 19); }
            if (PlayerXtu.playerPOS == "Y")
            { PlayerXtu.headToPosition = new Vector3(GameAI.lineOfScrimmage + 6, PlayerXtu.transform.position.y, 27); }
            if (PlayerXtu.playerPOS == "Z")
            { PlayerXtu.headToPosition = new Vector3(GameAI.lineOfScrimmage + 6, PlayerXtu.transform.position.y, 31); }
        }
    }

    /// <summary>
    /// Splits only on '\n' and stores every piece, including an empty last piece after a trailing
    /// newline, in a 50-slot array. A 51st piece throws IndexOutOfRangeException, and unused slots
    /// stay null.
    /// </summary>
    public static void ReadAllPlays()
    {
        string fileName;
        fileName = "TeamFiles/OffensivePlays";
        // Resources.Load looks for the path under a Resources folder, without the file extension.
        // If the file is missing it returns null, and the next line throws.
        var textFile = Resources.Load<TextAsset>(fileName);
        List<string> lines = new List<string>(textFile.text.Split('\n'));
        int index = 0;
        AllPlays = new String[50];
        foreach (String line in lines)
        {
            AllPlays[index] = line;
            index++;
        }
    }


    /// <summary>
    /// Reads lines of league, team, play name and weight, and keeps lines whose league and team
    /// match either side. Weights add up per side, so weights 40, 35 and 25 give thresholds of 40,
    /// 75 and 100 for CallPlay's roll. The Friend test runs first, so if both team names are the
    /// same, every matching line goes to FriendPlays. Each side holds at most 10 entries.
    /// </summary>
    public static void ReadTeamPlays(string league, string teamFriend, string teamFoe)
    {
        string fileName;
        fileName = "TeamFiles/TeamPlays";
        var textFile = Resources.Load<TextAsset>(fileName);
        List<string> lines = new List<string>(textFile.text.Split('\n'));
        int foeTotal = 0;
        int friendCount = 0;
        int foeCount = 0;
        int friendTotal = 0;
        // Both arrays are replaced on every call, so the lists from earlier teams are dropped.
        FoePlays = new String[10];
        FriendPlays = new String[10];
        foreach (String line in lines)
        {
            string[] fields = line.Split(',');
            if (fields[0] == league && fields[1] == teamFriend)
            {
                List<string> entry = new List<string>();
                entry.Add(fields[2]);
                // Int32.Parse throws if a matching line's weight is not a whole number.
                friendTotal = friendTotal + Int32.Parse(fields[3]);
                entry.Add(friendTotal.ToString());
                entry.Add(friendCount.ToString());
                string joined = string.Join(",", entry.ToArray());
                FriendPlays[friendCount] = joined;
                friendCount++;
            }
            else if (fields[0] == league && fields[1] == teamFoe)
            {
                List<string> entry = new List<string>();
                entry.Add(fields[2]);
                foeTotal = foeTotal + Int32.Parse(fields[3]);
                entry.Add(foeTotal.ToString());
                string joined = string.Join(",", entry.ToArray());
                FoePlays[foeCount] = joined;
                foeCount++;
            }
        }
    }
}
