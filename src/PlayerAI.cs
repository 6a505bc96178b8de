using UnityEngine;

public class PlayerAI : MonoBehaviour
{
    //from playerMotion
    public bool AUTOPILOT;

    //nav
    public Vector3 mouseVector;

    //nav
    public Vector3 headToPosition;
    public bool BLITZ;
    public bool BLOCKING;
    private Camera CamPlayer;
    private float directionAdjust;
    public float[] distanceToPlayers;

    private float distanceToTarget;
    public float defAlignmentX;
    public float defAlignmentZ;
    public float defCoverX;
    public float defCoverZ;

    private GameObject Defender;
    private PlayerTU DefenderXtu;
    private PlayerAI OpponentXai;
    private PlayerTU OpponentXtu;
    public string closestOpponent;
    public string coverPlayer;
    private GameAI GameAI;
    private bool GOODPARSE;
    public string passData;
    public float passAimAvoidPct;
    public float PassAimComebackPad;
    public string passAimSelected;
    public float passAimLead;
    public float passLeadMax;
    public float passPadFront;
    public float passPadBack;
    private float[] depthRating;

    //offense
    private GameObject Field;

    //gets
    private static GameObject Football;
    private GameObject FootballTarget;
    private GameObject FootballCatchXZ;

    private GameObject GOrcvrProjectionBox;
    private float[] openRating;
    /// <summary>
    /// The pass-selection percentages feed SetPassParameters and the breakaway fallback; the three
    /// together are expected to cover the 0..98 roll, otherwise the remainder falls to "mostOpen".
    /// </summary>
    public float passToBreakawayPct;
    public float passToBreakawayMin;
    public float passToBreakawayNow;
    public float passToDeepestPct;
    public float passToMostOpenPct;
    public string passToSelected;
    private int playerNbr;
    public int routeSegment;
    public int routeSegmentTime;
    public int routeDepth;
    public float[] passToPct;
    public int[,] playerRoute;
    public bool QBDROPBACK;
    public bool QBMOVE;
    public bool RECEIVING;
    private float newX;
    private float newZ;
    private static FileStuff FileStuff;
    public string routeName;
    public string routeDescription;

    //coaching
    private float scrambleTime;
    public bool SCRAMBLE;
    private GameObject Teammate;
    private PlayerTU TeammateXtu;
    private PlayerAI TeammateXai;

    //interaction
    private Defense Defense;

    public bool TACKLING;
    private int tmpNbr;
    private Vector3 tmpV3;

    private PlayerUU myUU;
    private PlayerTU myTU;

    private CanvasPlayData CanvasPlayData;
    public bool ZONE;
    public int zoneArea;
    private float[] consider;
    public float zoneX;
    public float zoneZ;
    public float zoneTime;

    private void Start()
    {
        Field = GameObject.Find("Field");
        Football = GameObject.Find("Football"); //writes great when static
        FootballTarget = GameObject.Find("FootballTarget");
        FootballCatchXZ = GameObject.Find("FootballCatchXZ");
        GOrcvrProjectionBox = GameObject.Find("passRcvrProjection");
        DebugOne = GameObject.Find("CommonMgr").GetComponent<DebugOne>();

        CamPlayer = GameObject.Find("CamPlayer").GetComponent<Camera>();

        GameAI = Field.GetComponent<GameAI>();
        Defense = Field.GetComponent<Defense>();
        FileStuff = Field.GetComponent<FileStuff>();

        //while assigned in the hiearchy
        //please leave the if/else structure for 
        //convenient breakpoints for testing 
        myTU = gameObject.GetComponent<PlayerTU>();
        if (myTU.CompareTag("Friend"))
        {
            // Friend advances toward lower x, so directionAdjust is -1 for Friend and +1 for Foe;
            // every "(a.x - b.x) * directionAdjust > 0" test below means "a is further up field
            // than b" for this player's team.
            directionAdjust = -1;
        }
        else
        {
            directionAdjust = 1;
        }
        myUU = gameObject.GetComponentInChildren<PlayerUU>();
        // Ten slots indexed by player name "0".."9"; GetDistances fills all ten every frame, so
        // the array must exist before the first Update.
        distanceToPlayers = new float[10];
        CanvasPlayData = GameObject.Find("CanvasPlay-Data").GetComponent<CanvasPlayData>();
    }

    // Update is called once per frame
    private void Update()
    {
        if (GameAI.PREPLAY)
        {
            PrePlayAlignment();
        }

        if (GameAI.GAMEOVER && GameAI.POSTGAME)
        {
            myTU.CalledUpdate();
        }

        // Leaves only when the game is in none of the three active phases, or is paused; the &&
        // chain binds before the ||, so PAUSE alone is enough to stop all player updates.
        if (!GameAI.PREPLAY && !GameAI.INPLAY && !GameAI.READY || GameAI.PAUSE)
        {
            return;
        }

        // This component's own logic runs before PlayerTU and PlayerUU so they read this frame's
        // headToPosition, BLOCKING and TACKLING values.
        CalledUpdate();

        myTU.CalledUpdate();
        myUU.CalledUpdate();
    }

    public bool DEBUG;
    private DebugOne DebugOne;

    private void CalledUpdate()
    {
        if (Input.GetKeyDown(KeyCode.Keypad0) && name == "0")
        {
            DEBUG = !DEBUG;
        }

        if (Input.GetKeyDown(KeyCode.Keypad1) && name == "1")
        {
            DEBUG = !DEBUG;
        }

        if (Input.GetKeyDown(KeyCode.Keypad2) && name == "2")
        {
            DEBUG = !DEBUG;
        }

        if (Input.GetKeyDown(KeyCode.Keypad3) && name == "3")
        {
            DEBUG = !DEBUG;
        }

        if (Input.GetKeyDown(KeyCode.Keypad4) && name == "4")
        {
            DEBUG = !DEBUG;
        }

        if (Input.GetKeyDown(KeyCode.Keypad5) && name == "5")
        {
            DEBUG = !DEBUG;
        }

        if (Input.GetKeyDown(KeyCode.Keypad6) && name == "6")
        {
            DEBUG = !DEBUG;
        }

        if (Input.GetKeyDown(KeyCode.Keypad7) && name == "7")
        {
            DEBUG = !DEBUG;
        }

        if (Input.GetKeyDown(KeyCode.Keypad8) && name == "8")
        {
            DEBUG = !DEBUG;
        }

        if (Input.GetKeyDown(KeyCode.Keypad9) && name == "9")
        {
            DEBUG = !DEBUG;
        }

        //BEGIN CASES THAT WILL RUN WHEN NOT YET IN PLAY

        if (!(name == "0" && GameAI.READY))
        {
            if (!GameAI.INPLAY && !GameAI.PREPLAY)
            {
                return;
            }
        }

        //BEGIN IN PLAY CASES

        //BEGIN USER CONTROLLED SECTION

        if (name == "0" && !GameAI.GAMEOVER)
        {
            // A right click hikes only before play starts and only for the team that owns the
            // ball; once INPLAY the same click is read below as a move order instead.
            if (Input.GetMouseButtonDown(1) && !GameAI.INPLAY && CompareTag(GameAI.teamWithBall) && GameAI.READY)
            {
                Football.GetComponent<FootballCS>().HikeFootball(transform.position);
                GameAI.HIKE = true;
                GameAI.INHIKE = true;
            }

            if (Input.GetKeyDown(KeyCode.Space) && GameAI.onOffense == "Friend")
            {
                GameAI.BLOCK = !GameAI.BLOCK;
            }

            // Everything after this needs the ball live, so before the snap the user player only
            // hikes or toggles blocking.
            if (!GameAI.INPLAY)
            {
                return;
            }

            RaycastHit hit;
            // When the ray misses the layer mask, mouseVector keeps last frame's point rather than
            // being reset.
            if (Physics.Raycast(CamPlayer.ScreenPointToRay(Input.mousePosition), out hit, 200f, GameAI.layerMask))
            {
                mouseVector = new Vector3(hit.point.x, 0f, hit.point.z);
            }

            if (Input.GetMouseButtonDown(1) && GameAI.INPLAY)
            {
                // With AUTOPILOT set, the player runs to the clicked point and stops following the
                // cursor until Q clears it.
                headToPosition = mouseVector;
                AUTOPILOT = true; //set it in order to run to player selected location
                QBMOVE = true;
            }

            if (Input.GetKeyDown(KeyCode.Q))
            {
                AUTOPILOT = false;
            }

            if (!AUTOPILOT)
            {
                headToPosition = mouseVector;
            }

            // A left click passes only when the ball is parented under this player's hierarchy,
            // i.e. this player is carrying it.
            if (Input.GetMouseButtonDown(0) && Football.transform.parent != null && Football.transform.root.name == name)
            {
                PassStartMotion(mouseVector);
            }
        }

        // Both flags are cleared each frame and only set again by the branch that applies, so a
        // player is never left blocking or tackling after the situation ends.
        BLOCKING = false;
        TACKLING = false;
        GetDistances();
        // Must follow GetDistances, because FindClosestOpponent reads the distances it just
        // filled.
        closestOpponent = FindClosestOpponent();

        //BEGIN COMPUTER CONTROLLED SECTION

        if (name != "0")
        {
            if (GameAI.INPLAY)
            {
                //contoller section for having the ball
                if (GameAI.hasBall == name)
                {
                    myUU.hasBallTimer += Time.deltaTime;
                    // Once a throw is being prepared or the ball is out, the carrier stops
                    // steering so the pass animation is not overridden.
                    if (myUU.PREPARINGTOPASS || GameAI.PASS) //wait for hit animation to end, and clean up that code later
                    {
                        return;
                    }

                    //BEGIN NON PASS SECTION OF HAS BALL
                    if (myUU.hasBallTimer > myUU.secBeforePass)
                    {
                        // A computer carrier considers passing only after holding the ball for
                        // secBeforePass seconds.
                        PassIfNeeded();
                    }

                    // PassIfNeeded may have just started a pass; running logic is skipped so it
                    // does not overwrite the aim.
                    if (myUU.PREPARINGTOPASS)
                    {
                        return;
                    }

                    if (myTU.CompareTag("Friend"))
                    {
                        //there's a more sophisticated way to avoid tacklers, like range vs hitbox

                        headToPosition = transform.position + new Vector3(-20f, 0f, 0);
                        Vector3 tmpV3 = GameAI.playerObjects[closestOpponent].transform.position;
                        //if the player is within x distance of opponent, headToPosition will be changed to avoid tackler

                        //idea: after cut, refer to it as "preparingToJuke" as in cutting or changing direction quickly,
                        //so the referee can mark it appropriately for human controlled players

                        if (tmpV3.x < transform.position.x)
                        {
                            float tmpCutAdjust = 10f; //default to cutting up field
                            float cutAdjust = transform.position.z - tmpV3.z;
                            if (cutAdjust < 0)
                            {
                                tmpCutAdjust = -10f;
                            }

                            headToPosition = new Vector3(headToPosition.x, headToPosition.y, headToPosition.z + tmpCutAdjust - cutAdjust);
                            KeepInBounds();
                        }

                        if (Input.GetMouseButtonDown(0) && Football.transform.parent != null && Football.transform.root.name == name)
                        {
                            RaycastHit hit;
                            if (Physics.Raycast(CamPlayer.ScreenPointToRay(Input.mousePosition), out hit, 200f, GameAI.layerMask))
                            {
                                mouseVector = new Vector3(hit.point.x, 0f, hit.point.z);
                                PassStartMotion(mouseVector);
                                // Returning here leaves the new pass untouched for this frame.
                                return; //let flighTime have a few clicks advantage
                            }
                        }
                    }
                    else if (myTU.CompareTag("Foe"))
                    {
                        //disregard this if it's a qb carrying out a run or pass play
                        if (myTU.playerPOS == "Q" && CompareTag(GameAI.onOffense) && !GameAI.FIRSTADVANCE)
                        {
                            RunRoute();
                            return;
                        }

                        headToPosition = transform.position + new Vector3(20f, 0f, 0);
                        Vector3 tmpV3 = GameAI.playerObjects[closestOpponent].transform.position;
                        //if the player is within x distance of opponent, headToPosition will be changed to avoid tackler

                        if (tmpV3.x > transform.position.x)
                        {
                            float tmpCutAdjust = 20f; //default to cutting up field
                            float cutAdjust = transform.position.z - tmpV3.z;
                            if (cutAdjust < 0)
                            {
                                tmpCutAdjust = -20f;
                            }

                            headToPosition = new Vector3(headToPosition.x, headToPosition.y, headToPosition.z + tmpCutAdjust - cutAdjust);
                            KeepInBounds();
                        }
                    }

                    // The carrier never falls through to route, block or defend logic below.
                    return;
                }

                //done with the has ball section

                //controller section for ball in flight
                if (GameAI.INFLIGHT)
                {
                    SCRAMBLE = false;

                    distanceToTarget = Vector3.Distance(FootballCS.targetCatchXZ, transform.position);
                    // Only players within impactDistance of the landing point react to a thrown
                    // ball.
                    if (distanceToTarget <= GameAI.impactDistance)
                    {
                        float reactTime;
                        if (CompareTag(GameAI.teamWithBall))
                        {
                            //receiver
                            reactTime = myTU.reactO;
                        }
                        else
                        {
                            //defender
                            reactTime = myTU.reactD;
                        }

                        // Once flightTime passes this player's reaction time (offensive or
                        // defensive), he runs to the landing point; before that he only marks
                        // himself RECEIVING and keeps his current behaviour.
                        if (GameAI.flightTime > reactTime)
                        {
                            headToPosition = new Vector3(FootballCS.targetCatchXZ.x, 0f, FootballCS.targetCatchXZ.z);
                            return;
                        }
                        else
                        {
                            RECEIVING = true;
                        }
                    }
                }

                //controller section for ball on ground and free

                if (GameAI.LOOSEBALL || (GameAI.DEFLECTED && !GameAI.INDEFLECTION))
                {
                    SCRAMBLE = false;

                    Vector3 ballPosXYZ = new Vector3(Football.transform.position.x, 0f, Football.transform.position.z);
                    distanceToTarget = Vector3.Distance(transform.position, ballPosXYZ);

                    float footballX = Football.transform.position.x;
                    float footballZ = Football.transform.position.z;
                    // FootballCatchXZ is moved to the ball's ground point so other code that reads
                    // it follows the loose ball.
                    FootballCatchXZ.transform.position = new Vector3(footballX, 0f, footballZ);
                    headToPosition = new Vector3(footballX, 0f, footballZ);
                    return;
                }

                //the first doesn't have the game play paused and sitting there while the players stand around
                if (GameAI.FIRSTADVANCE && CompareTag(GameAI.teamWithBall))
                {
                    if (BehindBallCheck())
                    {
                        return;
                    }
                }

                if (CompareTag(GameAI.teamWithBall) && GameAI.hasBall != null)
                {
                    if (CompareTag("Foe") && GameAI.BLOCKHUMAN)
                    {
                        SCRAMBLE = false; //work out blocking scramble logic if needed
                        // Distances are taken to player "0" (the user) and to the carrier; the Foe
                        // team walks up to the user's projected spot when 1 to 5 units away and to
                        // his current spot when within 1 unit, both only while the carrier is
                        // within 7.
                        if (distanceToPlayers[0] > 1f && distanceToPlayers[0] < 5f && distanceToPlayers[GameAI.hasBallInt] < 7)
                        {
                            headToPosition = GameAI.playerObjects["0"].GetComponent<PlayerTU>().beforeCutProjection;
                            //eventually go for pitch about blocker here too
                            BLOCKING = true;
                            return;
                        }
                        else if (distanceToPlayers[0] <= 1f && distanceToPlayers[GameAI.hasBallInt] < 7)
                        {
                            headToPosition = GameAI.playerObjects["0"].transform.position;
                            //eventually go for pitch about blocker here too
                            BLOCKING = true;
                            return;
                        }
                    }

                    //run behind AI defender to set up block if human has pressed space
                    if (CompareTag(GameAI.onOffense) && GameAI.BLOCK && GameAI.hasBall != null && distanceToPlayers[GameAI.hasBallInt] < 10f)
                    {
                        headToPosition = GameAI.playerObjects[closestOpponent].transform.position;
                        BLOCKING = true;
                        SCRAMBLE = false; //work out blocking scramble logic if needed
                        return;
                    }

                    //run to defender to set up block
                    if (distanceToPlayers[GameAI.hasBallInt] < 5f)
                    {
                        headToPosition = GameAI.playerObjects[closestOpponent].transform.position;
                        BLOCKING = true;
                        //run to closest defender for blocking play
                        return;
                    }
                }

                // hikedBall is the team that snapped; when that team still has the ball its
                // players run routes.
                if (GameAI.teamWithBall == GameAI.hikedBall && CompareTag(GameAI.teamWithBall))
                {
                    RunRoute();
                    return;
                }

                // After a change of possession the former defenders head straight for their own
                // scoring end at x 0 (Friend) or x 100 (Foe), and must return so that Defend is
                // not also run for them.
                if (GameAI.teamWithBall != GameAI.hikedBall && CompareTag(GameAI.teamWithBall))
                {
                    if (CompareTag("Friend"))
                    {
                        headToPosition = new Vector3(0f, 0f, transform.position.z);
                    }

                    if (CompareTag("Foe"))
                    {
                        headToPosition = new Vector3(100, 0f, transform.position.z);
                    }

                    return; //never remove
                }

                if (CompareTag(GameAI.onDefense))
                {
                    Defend();
                    return;
                }
            }
        }
    }

    private bool BehindBallCheck()
    {
        // Returns true only when this player is past the ball and has been sent back behind it.
        bool started = false;

        float offsetToBallX = transform.position.x - Football.transform.position.x;
        if (CompareTag("Friend") && offsetToBallX > 0)
        {
            // Moves the target 30 units beyond the ball's x toward this team's own side, on top of
            // the current target rather than from the player's position.
            headToPosition.x -= offsetToBallX + 30;
            started = true;
        }

        if (CompareTag("Foe") && offsetToBallX < 0)
        {
            headToPosition.x += ((offsetToBallX * -1) + 30);
            started = true;
        }

        return started;
    }

    /// <summary>
    /// Near the goal line, receivers by position are sent to fixed lanes at z 10, 20, 30 and 40
    /// across the end zone; a true result means RunRoute should not steer further this frame.
    /// </summary>
    private bool CheckGoallineRoutes()
    {
        bool humanHandlePlayer = false;

        float adjustX = 0f;
        // Friend scores at goalLineN (low x) and Foe at goalLineS (high x); the 5 unit margin
        // starts this before the line is reached.
        if (CompareTag("Friend") && CompareTag(GameAI.onOffense) && this.transform.position.x < GameAI.goalLineN + 5)
        {
            adjustX = 5;
        }
        else if (CompareTag("Foe") && CompareTag(GameAI.onOffense) && this.transform.position.x > GameAI.goalLineS - 5)
        {
            adjustX = 95;
        }

        if (adjustX > 0)
        {
            //even if the target X position doesn't work out, the target Z value will
            if (myTU.playerPOS == "C")
            {
                headToPosition.x = adjustX;
                headToPosition.z = 20;
            }
            else if (myTU.playerPOS == "X")
            {
                headToPosition.x = adjustX;
                headToPosition.z = 10;
            }
            else if (myTU.playerPOS == "Y")
            {
                headToPosition.x = adjustX;
                headToPosition.z = 30;
            }
            else if (myTU.playerPOS == "Z")
            {
                headToPosition.x = adjustX;
                headToPosition.z = 40;
            }

            // Returns true even for positions without a lane, so their route is skipped while they
            // are this close.
            humanHandlePlayer = true;
        }

        return humanHandlePlayer;
    }

    //fed off of CalledUpdate, defensive strategy (AI)
    private void Defend()
    {
        // The user player, if he reaches here, simply follows the mouse.
        if (name == "0")
        {
            headToPosition = mouseVector;
            return;
        }

        // Blitz and zone are one-time pre-advance calls and are cancelled once the first advance
        // starts.
        if (GameAI.FIRSTADVANCE)
        {
            BLITZ = false;
            ZONE = false;
        }

        if (ZONE)
        {
            headToPosition = Defense.Zone(name, zoneArea);
            // Zone holds only until zoneTime; after that the whole defence switches to man to man.
            if (GameAI.playTimer > zoneTime)
            {
                ZONE = false;
                Defense.ManToMan();
            }
            return;
        }

        //Defense --- if the opponent is carrying the football

        if ((GameAI.hasBall != null) && !CompareTag(GameAI.playerObjects[GameAI.hasBall].tag))
        {
            //the defender decides for himself how to cover the opponent based on his skills or other traits
            OpponentXai = GameAI.playerObjects[GameAI.hasBall].GetComponent<PlayerAI>();
            OpponentXtu = GameAI.playerObjects[GameAI.hasBall].GetComponent<PlayerTU>();

            float distanceToBall = Vector3.Distance(transform.position, Football.transform.position);

            if (CompareTag("Friend") && Football.transform.position.x > transform.position.x)
            {
                headToPosition = new Vector3(100, 0f, transform.position.z);
            }

            if (CompareTag("Foe") && Football.transform.position.x < transform.position.x)
            {
                headToPosition = new Vector3(0, 0f, transform.position.z);
            }

            // The nearest defender to the carrier aims at the carrier's projected position rather
            // than his current one.
            if (name == OpponentXai.closestOpponent)
            {
                //head to where the ball carrier is to cover
                headToPosition = OpponentXtu.beforeCutProjection;
            }

            // A man assigned to a dropping quarterback rushes the ball directly.
            if (coverPlayer == GameAI.hasBall && OpponentXtu.playerPOS == "Q" && OpponentXai.QBDROPBACK)
            {
                //run at the qb
                headToPosition = Football.transform.position;
            }

            // Near their own goal (x 77+ for Friend, under 23 for Foe), defenders within 11 units
            // always close on the carrier's projection.
            if (CompareTag("Friend") && transform.position.x > 77f && distanceToBall < 11f)
            {
                headToPosition = OpponentXtu.beforeCutProjection;
            }

            if (CompareTag("Foe") && transform.position.x < 23f && distanceToBall < 11f)
            {
                headToPosition = OpponentXtu.beforeCutProjection;
            }

            // Within 5 units the defender commits to the tackle and skips the coverage and cushion
            // logic below.
            if (distanceToBall < 5f)
            {
                TACKLING = true;
                myUU.lookToward = "Football";
                headToPosition = Football.transform.position;
                return;
            }
            else
            {
                myUU.SetArms("Idle");
                myUU.lookToward = "CoverPlayer";
            }
        }

        if (!string.IsNullOrEmpty(coverPlayer))
        {
            // If the covered player is blocking, the defender engages him instead of holding
            // coverage.
            if (GameAI.playerObjects[coverPlayer].GetComponent<PlayerAI>().BLOCKING)
            {
                headToPosition = GameAI.playerObjects[coverPlayer].transform.position;
                return;
            }
        }

        //defensive cushion
        float adjDefCushionX;
        if (GameAI.onOffense == "Friend")
        {
            // The cushion grows as the defender nears x 0; example: max 10 at x 20 gives 10 * 0.5
            // = 5. At x exactly 0 this divides by zero.
            adjDefCushionX = Team.friendDefCushionXmax * (10f / transform.position.x);
        }
        else
        {
            // Foe cushion is negative and scales with x; example: max 9 at x 45 gives -4.5.
            adjDefCushionX = Team.foeDefCushionXmax * -(transform.position.x / 90f);
        }

        if (!string.IsNullOrEmpty(coverPlayer))
        {
            tmpV3 = GameAI.playerObjects[coverPlayer].GetComponent<PlayerTU>().beforeCutProjection;
            newX = tmpV3.x + adjDefCushionX;
            newZ = tmpV3.z;
            // Shades the coverage spot 2 units toward the field's middle, taken as z 25.
            if (newZ > 25)
            {
                newZ -= 2f;
            }
            else
            {
                newZ += 2f;
            }
            headToPosition = new Vector3(newX, 0f, newZ);
        }
    }

    private string FindClosestOpponent()
    {
        string nearestBy = null;
        // Opponents farther than 99 units are ignored; if all are, the result is null and callers
        // that index playerObjects with it will fail.
        float tmpDistance = 99f;
        //opposing players -- the closest one
        int iStart = 0;
        int iStop = 0;
        if (CompareTag("Friend"))
        {
            // Friend players are named "0"..."4" and Foe players "5"..."9", so each team scans the
            // other five slots.
            iStart = 5;
        }
        else
        {
            iStart = 0;
        }

        iStop = iStart + 5;
        for (int i = iStart; i < iStop; i++)
        {
            if (distanceToPlayers[i] < tmpDistance)
            {
                tmpDistance = distanceToPlayers[i];
                nearestBy = i.ToString();
            }
        }

        return nearestBy;
    }

    public void GetDistances()
    {
        for (int i = 0; i < 10; i++)
        {
            // Players must exist in playerObjects under the keys "0" to "9".
            Vector3 playerXYZ = GameAI.playerObjects[i.ToString()].transform.position;
            distanceToPlayers[i] = Vector3.Distance(transform.position, playerXYZ);
        }
    }

    private void KeepInBounds()
    {
        //keep inbounds - don't want body to go out of bounds
        if (headToPosition.x <= GameAI.outOfBoundsN)
        {
            headToPosition.x = GameAI.outOfBoundsN + 2;
        }

        if (headToPosition.x >= GameAI.outOfBoundsS)
        {
            headToPosition.x = GameAI.outOfBoundsS - 2;
        }

        if (headToPosition.z <= GameAI.outOfBoundsW)
        {
            headToPosition.z = GameAI.outOfBoundsW + 1;
        }

        if (headToPosition.z >= GameAI.outOfBoundsE)
        {
            headToPosition.z = GameAI.outOfBoundsE - 1;
        }
    }

    private Vector3 KeepPassInBounds(Vector3 aimPoint)
    {
        //keep inbounds - don't want the pass to go out of bounds
        if (aimPoint.x <= GameAI.outOfBoundsN)
        {
            aimPoint.x = GameAI.outOfBoundsN + 3;
        }

        if (aimPoint.x >= GameAI.outOfBoundsS)
        {
            aimPoint.x = GameAI.outOfBoundsS - 3;
        }

        if (aimPoint.z <= GameAI.outOfBoundsW)
        {
            aimPoint.z = GameAI.outOfBoundsW + 3;
        }

        if (aimPoint.z >= GameAI.outOfBoundsE)
        {
            aimPoint.z = GameAI.outOfBoundsE - 3;
        }

        return aimPoint;
    }

    private void PassIfNeeded()
    {
        //common prerequisites to passing
        if (CompareTag("Friend") && GameAI.MEPASS)
        {
            return;
        }

        //i.e. not a safety situation
        if (CompareTag("Friend") && myTU.transform.position.x < Team.friendGoalineKeep)
        {
            return;
        }

        if (CompareTag("Foe") && myTU.transform.position.x > Team.foeGoalineKeep)
        {
            return;
        }

        bool passingIsReasonable = false;
        bool giveCallToTeammateComing = false;
        string giveCallToTeammateHere = "none";

        Defender = GameAI.playerObjects[closestOpponent];
        DefenderXtu = Defender.GetComponent<PlayerTU>();

        // Positions one second ahead, using each player's current facing and speed.
        Vector3 myFutureXYZ = transform.position + transform.forward.normalized * myTU.speed;
        Vector3 defFutureXYZ = Defender.transform.position + Defender.transform.forward.normalized * DefenderXtu.speed;

        float distanceToDefender = Vector3.Distance(myFutureXYZ, defFutureXYZ);

        // The defender is in front when he is further up field than the carrier.
        if ((transform.position.x - GameAI.playerObjects[closestOpponent].transform.position.x) * directionAdjust < 0)
        {
            passingIsReasonable = true;
        }

        float goalLineSelect = GameAI.goalLineN;
        if (CompareTag("Foe"))
        {
            goalLineSelect = GameAI.goalLineS;
        }

        float distanceToEndzoneLine = Mathf.Abs(transform.position.x - goalLineSelect);

        //i.e. if the intersection will be longer than the distance to the end zone
        if (distanceToDefender > distanceToEndzoneLine)
        {
            return;
        }

        // passPadFront is used when the defender is judged in front and passPadBack otherwise; a
        // pass is wanted once the gap drops below the pad.
        if (passingIsReasonable && distanceToDefender < passPadFront || !passingIsReasonable && distanceToDefender < passPadBack)
        {
            giveCallToTeammateComing = true;
        }

        if (passToSelected == "breakaway")
        {
            // The stricter passToBreakawayNow threshold can trigger a throw even with no defender
            // pressure.
            giveCallToTeammateHere = PassSelectBreakawayReceiver(passToBreakawayNow);
            if (giveCallToTeammateHere != "none")
            {
                giveCallToTeammateComing = true;
            }

            CanvasPlayData.P5.text = "Now: " + passToBreakawayNow + " breakaway rcvr: " + giveCallToTeammateHere;
        }

        if (QBDROPBACK && GameAI.playClicks > GameAI.qbThrowRunByClicks && !myUU.PREPARINGTOPASS)
        {
            //ANTI FATIGUE DROPBACK
            QBDROPBACK = false;
            headToPosition = new Vector3(98, 0, transform.position.z);
        }

        // A Foe punt on fourth down short of foeFourthDown overrides every other pass choice; it
        // aims 31 units downfield, capped at x 90.5, to whichever sideline z (-2 or 52) the ball
        // is nearer.
        if (GameAI.hikedBall == "Foe" && GameAI.down == 4 && GameAI.lineOfScrimmage < Team.foeFourthDown)
        {
            //for now just hammering out a punt if needed in end game situation or selected by AI
            float tmpX = Football.transform.position.x + 31;
            if (tmpX > 90.5f)
            {
                tmpX = 90.5f;
            }

            Vector3 aimPoint = new Vector3(tmpX, 0f, -2f);
            if (Football.transform.position.z > 25f)
            {
                aimPoint = new Vector3(tmpX, 0f, 52);
            }

            GameAI.displayAction += "Attempting punt to " + tmpX.ToString("F0") + "\n";
            PassStartMotion(aimPoint);
            return;
        }

        if (!giveCallToTeammateComing)
        {
            return;
        }

        if (passToSelected == "breakaway")
        {
            // A second, looser check against passToBreakawayMin; if no breakaway receiver
            // qualifies, the mode is re-rolled between deepest and mostOpen in proportion to their
            // percentages, and the new mode persists for later frames.
            giveCallToTeammateHere = PassSelectBreakawayReceiver(passToBreakawayMin);
            if (giveCallToTeammateHere == "none")
            {
                float random = UnityEngine.Random.Range(0, 99);
                float bar = 100f * passToDeepestPct / (passToDeepestPct + passToMostOpenPct); //not considering passToBreakAwayPct here
                if (random < bar)
                {
                    passToSelected = "deepest";
                }
                else
                {
                    passToSelected = "mostOpen";
                }
            }
        }

        //perform backup plan
        if (passToSelected == "deepest")
        {
            giveCallToTeammateHere = PassSelectDeepest();
        }

        if (passToSelected == "mostOpen")
        {
            giveCallToTeammateHere = PassSelectMostOpen();
        }

        // "none" means no teammate met the depth test, so the carrier keeps the ball.
        if (giveCallToTeammateHere == "none")
        {
            return;
        }

        Vector3 passToXZ = PassSetAimXZ(giveCallToTeammateHere, passToSelected);

        PassStartMotion(passToXZ);
    }

    private string PassSelectBreakawayReceiver(float tmpMinDistance)
    {
        //alt option: find the max he can reach. add in running direction, might need to base this off of speed never mind that's the qb's speed, not the rcv's
        float bestSeparation = 0f;
        string breakawayReceiver = "none";
        // Expects playersOnOffense to hold five names, including this player, who is skipped.
        for (int i = 0; i <= 4; i++) //each on team
        {
            string nextReceiver = GameAI.playersOnOffense[i];
            if (nextReceiver == name)
            {
                continue;
            }
            PlayerTU receiverXtu = GameObject.Find(nextReceiver).GetComponent<PlayerTU>();
            Vector3 receiverXYZ = receiverXtu.transform.position;
            if ((receiverXYZ.x - transform.position.x) * directionAdjust > 0f) //check that the receiver is further along
            {
                //one thing I need is the nearest defender of candidate, and then grade quality of break away potential
                Vector3 teammateDefenderXYZ = GameObject.Find(GameObject.Find(nextReceiver).GetComponent<PlayerAI>().closestOpponent).GetComponent<PlayerTU>().transform.position;
                // A receiver qualifies only if he is at least 1 unit past his nearest defender;
                // among those, the largest separation wins.
                if ((receiverXYZ.x - teammateDefenderXYZ.x) * directionAdjust > 1f) //don't pass the receiver if there's a foe that deep
                {
                    float currentSeparationCandidate = Vector3.Distance(receiverXYZ, teammateDefenderXYZ);
                    if (currentSeparationCandidate > bestSeparation)
                    {
                        //should always trigger on first check since target is initalized to none at 0.0;
                        bestSeparation = currentSeparationCandidate;
                        breakawayReceiver = nextReceiver;
                    }
                }
            }
        }

        // The best separation must reach tmpMinDistance, otherwise no receiver is returned.
        if (bestSeparation < tmpMinDistance)
        {
            breakawayReceiver = "none";
        }

        return breakawayReceiver;
    }

    private string PassSelectDeepest()
    {
        string hereBeTeammate = "none";
        //declare a deepest receiver variable of float 
        float deepestXtravel = 0;
        for (int i = 0; i <= 4; i++) //each on team
        {
            string teammateOne = GameAI.playersOnOffense[i];
            //i.e. me, the teammateCheck
            if (teammateOne == name)
            {
                continue;
            }

            Vector3 teammateOneXYZ = GameAI.playerObjects[teammateOne].transform.position;
            // Only teammates more than 4 units further up field count; the deepest of them is
            // chosen.
            if ((teammateOneXYZ.x - transform.position.x) * directionAdjust > 4f)
            {
                float upFieldDistance = (teammateOneXYZ.x - transform.position.x) * directionAdjust;
                if (upFieldDistance > deepestXtravel)
                {
                    //should always trigger on first check since target is initalized to none at 0.0;
                    deepestXtravel = upFieldDistance;
                    hereBeTeammate = teammateOne;
                }
            }
        }

        return hereBeTeammate; // with none as intiial value, qb muffs football
    }

    private string PassSelectMostOpen()
    {
        string hereBeTeammate = "none";
        //declare a most open receiver variable of float 
        float mostOpenDistance = 0;
        for (int i = 0; i <= 4; i++) //each on team
        {
            string teammateOne = GameAI.playersOnOffense[i];
            if (teammateOne == name)
            {
                continue; //i.e. me, the teammateCheck
            }

            Vector3 teammateOneXYZ = GameAI.playerObjects[teammateOne].transform.position;

            //check that the receiver is a lot further along
            if ((teammateOneXYZ.x - transform.position.x) * directionAdjust > 4)
            {
                //check the teammate against the nearest opponent for that teammate
                string opponentNameStr =
                    GameAI.playerObjects[teammateOne].GetComponent<PlayerAI>().closestOpponent;

                //get the distance to the nearest defender, because split would combine with x distance as well
                Vector3 opPos = GameAI.playerObjects[opponentNameStr].transform.position;

                float finalDistance = Vector3.Distance(teammateOneXYZ, opPos);
                if (finalDistance > mostOpenDistance)
                {
                    //should always trigger on first check since target is initalized to none at 0.0;
                    mostOpenDistance = finalDistance;
                    hereBeTeammate = teammateOne;
                }
            }
        }

        return hereBeTeammate; // with none as intiial value, qb muffs football
    }

    private string PassSelectDeepestMostOpenTeammate()
    {
        return "none";
    }

    private Vector3 PassSetAimXZ(string passTo, string selectMethod)
    {
        //provide for reversing direction if needed to avoid foe
        Vector3 aimPoint = new Vector3(0, 0, 0);

        Teammate = GameAI.playerObjects[passTo];
        Vector3 teammateXYZ = Teammate.transform.position;
        Vector3 teammateFacingXYZ = Teammate.transform.forward;

        TeammateXai = Teammate.GetComponent<PlayerAI>();
        TeammateXtu = Teammate.GetComponent<PlayerTU>();
        Defender = GameAI.playerObjects[TeammateXai.closestOpponent];
        Vector3 defenderXYZ = Defender.transform.position;

        Vector3 vectorBeyondFoe = teammateXYZ - defenderXYZ;
        //normalized -- not including velocity
        Vector3 vectorTowardPointBeyondFoe = vectorBeyondFoe.normalized;

        bool defenderDownField = false;

        // The defender is behind the receiver when the receiver-minus-defender vector points up
        // field.
        if (vectorBeyondFoe.x * directionAdjust > 0)
        {
            defenderDownField = true;
        }

        float foeDist = Vector3.Distance(teammateXYZ, defenderXYZ);
        // Flight time estimate; example: 30 units at passDistancePerSecond 15 gives catchTime 2.
        float catchTime = Vector3.Distance(transform.position, teammateXYZ) / GameAI.passDistancePerSecond;
        float myLeadOnCatch = Random.Range(1f, passLeadMax);

        CanvasPlayData.P7.text = "SetAim Rcvr P" + passTo + " at " + teammateXYZ + " dfndr P" + Defender +
                             " downfield " + defenderDownField.ToString() + " separation: " + foeDist;

        //receiver speed assumed when leading the throw
        float leadSpeed = 7f;

        if (selectMethod == "breakaway")
        {
            //these throws are just bombs, always forward, usually aimed in front of last receiver position
            aimPoint = teammateFacingXYZ * leadSpeed * catchTime;
            aimPoint += vectorTowardPointBeyondFoe * leadSpeed * catchTime * 0.5f;
            aimPoint *= 0.5f;

            // Extends the offset along its own direction by a random 1 to passLeadMax units.
            aimPoint += aimPoint.normalized * myLeadOnCatch;

            //add projected position back when we're done
            aimPoint += teammateXYZ;
        }
        else if (defenderDownField)
        {
            //direct 
            aimPoint = teammateFacingXYZ * leadSpeed * catchTime;
            //lead away from the defender
            aimPoint += vectorTowardPointBeyondFoe * leadSpeed * catchTime;

            // Adds 3 units per second of flight straight down field.
            aimPoint.x += (catchTime * 3) * directionAdjust;

            aimPoint += aimPoint.normalized * myLeadOnCatch;

            //add projected position back when we're done
            aimPoint += teammateXYZ;
        }
        else
        {
            //this particular variable/series creates value for running "away from the defender"
            float normX = vectorTowardPointBeyondFoe.x;
            float normZ = vectorTowardPointBeyondFoe.z;
            // The sign flips give the swapped (z, x) pair below a direction crosswise to the
            // defender-to-receiver line.
            if (vectorTowardPointBeyondFoe.x > 0 && normZ > 0)
            {
                normZ *= -1;
            } //opposite sign 

            if (vectorTowardPointBeyondFoe.x < 0 && normZ < 0)
            {
                normZ *= -1; //for opposite sign
            }

            if (vectorTowardPointBeyondFoe.z > 0 && normX < 0)
            {
                normX *= -1;
            }

            if (vectorTowardPointBeyondFoe.z < 0 && normX > 0)
            {
                normX *= -1;
            }

            //perpendicular to the line from the defender to the receiver
            Vector3 NORMLEADTOAVOIDTACKLER = new Vector3(normZ, 0, normX);

            //the direct trajectory 
            aimPoint = teammateFacingXYZ * TeammateXtu.speed * TeammateXtu.reactO;
            //catch duration is related to maximum amount of forward movement gained during that time
            catchTime = catchTime - TeammateXtu.reactO;
            // Receivers with more than PassAimComebackPad of room are led sideways at top speed;
            // tighter ones only a short step directly away from the defender.
            if (foeDist > PassAimComebackPad)
            {
                aimPoint += NORMLEADTOAVOIDTACKLER.normalized * TeammateXtu.speedMaxF * catchTime;
                aimPoint.x += myLeadOnCatch * directionAdjust;
            }
            else
            {
                //run forward away from the tackler to create a legitimate throw and catch
                aimPoint += vectorTowardPointBeyondFoe * catchTime;
            }

            //add projected position back when we're done
            aimPoint += teammateXYZ;
        }

        //round off any edges
        aimPoint = KeepPassInBounds(aimPoint);

        return aimPoint;
    }

    public void NewPlayResets()
    {
        AUTOPILOT = false;
        BLITZ = false;
        QBDROPBACK = false;
        QBMOVE = false;
        RECEIVING = false;
        SCRAMBLE = false;
        TACKLING = false;
        ZONE = false;
        // 99 appears to mean no zone assigned; Defend only reads zoneArea while ZONE is set.
        zoneArea = 99;

        myTU.PREHIKEROTATE = false;
        myTU.READYFORPLAY = false;
        myTU.STOPPED = false;
        myTU.ballClaim = "";
        myTU.speed = 0;

        myUU.PREPARINGTOPASS = false;
        myUU.LOCKON = false;
        myUU.hasBallTimer = 0f;
    }

    private void PassStartMotion(Vector3 passToXZ)
    {
        myUU.passToXZ = passToXZ;
        myUU.PREPARINGTOPASS = true;
        myUU.SetArms("Pass");
    }

    private void PrePlayAlignment()
    {
        if (CompareTag(GameAI.onDefense))
        {
            headToPosition = new Vector3(defAlignmentX, 0, defAlignmentZ);
        }
    }

    private void RunRoute()
    {
        if (CheckGoallineRoutes())
        {
            return;
        }

        if (Scramble())
        {
            return;
        }

        //immediate stops and restarts should be about the time it takes Football to leave the hands,
        //so the team does a slide stop perpendicular to initial formation position
        if (GameAI.INHIKE)
        {
            if (CompareTag(GameAI.onOffense) && CompareTag("Friend"))
            {
                //pauses movement until ball is hiked
                headToPosition = new Vector3(0f, 0f, transform.position.z);
            }

            if (CompareTag(GameAI.onOffense) && CompareTag("Foe"))
            {
                headToPosition = new Vector3(100, 0f, transform.position.z);
            }
        }

        //progress to next segment of the array if enough time has passed
        if (GameAI.playClicks > routeSegmentTime + routeDepth)
        {
            routeSegment++;
            //Work to not exceed the dimensions as some routes are shorter 
            try
            {
                routeSegmentTime += playerRoute[routeSegment, 2];
            }
            catch (System.Exception e)
            {
                Debug.Log("pai 494 try/catch exception P" + name + " tag " + tag + " routeName " + routeName + " routeSegment: " + routeSegment + " Exception: " + e);
                // Past the route's end the last segment is run again.
                routeSegment--;
                routeSegmentTime += playerRoute[routeSegment, 2];
            }

            // Offsets are subtracted and scaled by directionAdjust so one route table serves both
            // teams.
            headToPosition.x = transform.position.x - playerRoute[routeSegment, 0] * directionAdjust;
            headToPosition.z = transform.position.z - playerRoute[routeSegment, 1] * directionAdjust;
        }

        // Player "5" gets a second scramble check every frame while not carrying the ball.
        if (name == "5" && GameAI.hasBall != "5")
        {
            Scramble();
        }

        KeepInBounds();
        // Runs after KeepInBounds, so end zone lanes can set x beyond the clamped range.
        EndZoneHeadToPosition();
    }

    private void EndZoneHeadToPosition()
    {
        float adjustX = 0f;
        // Same lanes as CheckGoallineRoutes, with a narrower 3 unit margin and without the offense
        // check.
        if (CompareTag("Friend") && transform.position.x < GameAI.goalLineN + 3)
        {
            adjustX = 5;
        }
        else if (CompareTag("Foe") && transform.position.x > GameAI.goalLineS - 3)
        {
            adjustX = 95;
        }

        if (adjustX > 0)
        {
            //even if the target X position doesn't work out, the target Z value will
            if (myTU.playerPOS == "C")
            {
                headToPosition.x = adjustX;
                headToPosition.z = 20;
            }
            else if (myTU.playerPOS == "X")
            {
                headToPosition.x = adjustX;
                headToPosition.z = 10;
            }
            else if (myTU.playerPOS == "Y")
            {
                headToPosition.x = adjustX;
                headToPosition.z = 30;
            }
            else if (myTU.playerPOS == "Z")
            {
                headToPosition.x = adjustX;
                headToPosition.z = 40;
            }
        }
    }

    private bool Scramble()
    {
        bool humanHandlePlayer = false;
        //the QB can start to run about the same time the routes are over
        float distanceToTarget = Vector3.Distance(transform.position, Football.transform.position);
        float random = UnityEngine.Random.Range(0, 20);

        // A scramble starts once the ball is more than 33 units away: 0 to 19 units up field and
        // up to 5 sideways.
        if (!SCRAMBLE && distanceToTarget > 33)
        {
            headToPosition.x = transform.position.x - (random * directionAdjust);
            random = UnityEngine.Random.Range(-5f, 5f);
            headToPosition.z = transform.position.z + random;
            KeepInBounds();

            SCRAMBLE = true;
            humanHandlePlayer = true;
            scrambleTime = GameAI.playTimer;
        }

        // A scramble lasts 2 seconds of play time before it can be chosen again.
        if (GameAI.playTimer > (scrambleTime + 2f))
        {
            SCRAMBLE = false;
        }

        // After 7 seconds into the play the route is always skipped.
        if (GameAI.playTimer > 7f)
        {
            humanHandlePlayer = true;
        }

        return humanHandlePlayer;
    }

    public void SetPassParameters()
    {
        // Integer roll 0 to 98; breakaway takes the first passToBreakawayPct values, deepest the
        // next passToDeepestPct, the rest go to mostOpen.
        int random = UnityEngine.Random.Range(0, 99);
        if (random < passToBreakawayPct)
        {
            passToSelected = "breakaway";
        }
        else if (random < passToBreakawayPct + passToDeepestPct)
        {
            passToSelected = "deepest";
        }
        else
        {
            passToSelected = "mostOpen";
        }
    }

    public string contolledBy = "AI";
}
