/*
 * Moves one player and handles its contact with the ball and with opponents, sharing most of its
 * state through the flags and fields on the Field's GameAI component. Each frame, CalledUpdate
 * takes the target from PlayerAI, settles pre-snap or postgame positioning, and applies keyboard
 * or quarterback drop-back moves. It then measures the turn toward the target and runs TUrotate
 * before TUmove, which in turn use SpeedChange and MovePosition. Physics callbacks only record a
 * pending ballClaim, and LateUpdate resolves it through CatchAndHold, which rolls against the
 * hands rating and calls Possession to give this player the ball.
 */
using UnityEngine;

public class PlayerTU : MonoBehaviour
{
  private GameObject Football;
  private GameObject tempGameObject;
  private GameObject Field;
  private GameObject headToBox0;
  private GameObject headToBox1;
  private GameObject headToBox2;
  private GameObject headToBox3;
  private GameObject headToBox4;
  private GameObject headToBox5;
  private GameObject headToBox6;
  private GameObject headToBox7;
  private GameObject headToBox8;
  private GameObject headToBox9;

  private Camera CamPlayer;
  private PlayerAI myAI;
  private PlayerUU myUU;

  public Rigidbody rb;
  private Collider Collider;

  private GameAI GameAI;
  private Defense Defense;
  private FootballCS FootballCS;
  private FileStuff FileStuff;

  /// <summary>
  /// Heading captured when a turn begins; MovePosition keeps pushing along it by speedBC, so
  /// momentum carries through a cut.
  /// </summary>
  private Vector3 beforeCutForward;
  /// <summary>
  /// Point speedMaxF ahead along the pre-cut heading; manual and drop-back moves reset it to the
  /// current position.
  /// </summary>
  public Vector3 beforeCutProjection;
  private Vector3 headToDirection;
  private Vector3 wasPosition;
  public Vector3 movePosition;
  public Vector3 movementChange;
  public Vector3 targetVector;
  public Vector3 headToPosition;
  private Vector3 tempV3;
  private Quaternion rotateQ;

  /// <summary>
  /// "Y" lets CalledUpdate finish with TUrotate and TUmove; "N" leaves steering to the keyboard or
  /// drop-back code. It persists between frames.
  /// </summary>
  private string movePlayer = "Y";
  /// <summary>
  /// Ongoing yaw direction: "R", "L", or empty for none. TUrotate reads and keeps it across frames.
  /// </summary>
  private string rotateLR = "";

  public bool DEADON;
  public bool INCUT;
  public bool MAJORCUT;
  public bool ONBENCH;
  public bool POSTGAMEROTATE;
  public bool PREHIKEROTATE;
  public bool READYFORPLAY;
  public bool STALLED;
  public bool STOPPED;

  public int teamNbr;

  public string playerPOS;
  public string playerName;
  public string robot;
  public string typeTU;

  /// <summary>
  /// Pending "catch" or "pickup" set by the contact callbacks; LateUpdate consumes it and clears it
  /// every frame.
  /// </summary>
  public string ballClaim = "";

  public float speedMaxF;
  public float speedMaxR;
  public float acceleration;
  public float deceleration;
  public float cutDegreeForSpeed;
  public float cutDegreeForForward;
  public float cutLoss;
  public float rotateSpeed;
  public float stopDist;

  public float effectiveSpeed;
  public float carryReduction;
  public float adrenalineRush;
  public float adrenalineTime;
  public float reactO;
  public float reactD;
  public float psych;
  public float psychReduction;

  public float adrenalineLeft;
  public float cutAngle;
  public float cutAngleAbs;
  public float cutAngleAbsHold;
  public float cutAngleAccumPlus;
  public float cutAngleAccumMinus;
  public float headToDistance;
  public float speed;
  /// <summary>
  /// Speed banked at the start of a sharp cut. MovePosition lowers it by deceleration on each call
  /// until it reaches zero.
  /// </summary>
  public float speedBC;
  public float speedBCHold;
  public float speedLimit;
  public float speedAdjust;

  public string moveDirection = "F";
  public string moveDirectionDefense = "R";

  public  bool DEBUG = false;
  private float DEBUGTIMEBEG;
  private float DEBUGTIMEEND;
  private string pFwdColor;
  public float debugspeedMaxF;
  public float debugspeedMaxR;

  void Awake()
  {
    // Field and Football are found by name. If either is missing, Find returns null and the
    // GetComponent calls that follow throw.
    Field = GameObject.Find("Field");
    GameAI = Field.GetComponent<GameAI>();
    Defense = Field.GetComponent<Defense>();
    FileStuff = Field.GetComponent<FileStuff>();
    Collider = GetComponent<Collider>();
    Football = GameObject.Find("Football");
    FootballCS = Football.GetComponent<FootballCS>();
    myAI = GetComponent<PlayerAI>();
    myUU = GetComponentInChildren<PlayerUU>();
  }

  void Start()
  {
    // Seeds the first effectiveSpeed measurement in TUrotate from the spawn point.
    wasPosition = transform.position;
    CamPlayer = GameObject.Find("CamPlayer").GetComponent<Camera>();
    rb = GetComponent<Rigidbody>();
    // Physics may not spin the body; yaw changes only through MoveRotation in TUrotate.
    rb.freezeRotation = true;
    headToBox0 = GameObject.Find("headToBox0");
    headToBox1 = GameObject.Find("headToBox1");
    headToBox2 = GameObject.Find("headToBox2");
    headToBox3 = GameObject.Find("headToBox3");
    headToBox4 = GameObject.Find("headToBox4");
    headToBox5 = GameObject.Find("headToBox5");
    headToBox6 = GameObject.Find("headToBox6");
    headToBox7 = GameObject.Find("headToBox7");
    headToBox8 = GameObject.Find("headToBox8");
    headToBox9 = GameObject.Find("headToBox9");
  }

  void FixedUpdate()
  {
    if (GameAI.PREPLAY == true)
      return;
    if (GameAI.INPLAY == true)
    {
      return;
    }
  }

  /// <summary>
  /// Public per-frame step rather than a Unity message, so it runs only when some caller invokes
  /// it.
  /// </summary>
  public void CalledUpdate()
  {

    // Outside PREPLAY, INPLAY and POSTGAME the player neither steers nor moves.
    if (GameAI.PREPLAY == false &&
        GameAI.INPLAY == false &&
        GameAI.POSTGAME == false) return;
    // The target is flattened to y = 0, so headToDistance is measured against a ground-level
    // point.
    headToPosition = new Vector3(myAI.headToPosition.x,
                                  0,
                                  myAI.headToPosition.z);
    headToDistance = Vector3.Distance(headToPosition, transform.position);

    if (GameAI.PREPLAY == true)
    {
      // The 0.05 tolerance matches TUmove's snap distance. Once the player is settled and has
      // signalled ready, nothing more runs.
      if (READYFORPLAY == true && headToDistance < 0.05f) return;
      if (headToDistance < 0.05f)
      {
        // Arriving starts the face-forward turn in TUrotate. Being pushed off the spot clears
        // readiness, so the player must re-settle and turn again.
        PREHIKEROTATE = true;
      }
      else
      {
        PREHIKEROTATE = false;
        READYFORPLAY = false;
      }
    }

    if (GameAI.POSTGAME == true)
    {
      // Same settle-then-turn cycle as pre-snap, ending with ONBENCH instead of READYFORPLAY.
      if (ONBENCH == true && headToDistance < 0.05f) return;
      if (headToDistance < 0.05f)
      {
        POSTGAMEROTATE = true;
      }
      else
      {
        POSTGAMEROTATE = false;
        ONBENCH = false;
      }
    }

    // User Controls
    if (name == "0" && !GameAI.POSTGAME)
    {
      // After a Friend hike and before FIRSTADVANCE, player "0" is keyboard driven. W toggles
      // QBMOVE; S, D and A add 2 units along +x, +z and -z. Holding S and D aims at an offset of
      // (2,0,2), and at a fixedDeltaTime of 0.02 the step is 3 × 0.02 = 0.06 units.
      if (GameAI.hikedBall == "Friend" && !GameAI.FIRSTADVANCE)
      {
        movePlayer = "N";
        if (Input.GetKeyDown(KeyCode.W))
        {
          myAI.QBMOVE = !myAI.QBMOVE;
        }

        Vector3 KeyboardMove = new Vector3(0f, 0f, 0f);
        if (Input.GetKey(KeyCode.S))
        {
           KeyboardMove += new Vector3(2,0,0);
        }
        if (Input.GetKey(KeyCode.D))
        {
          KeyboardMove += new Vector3(0,0,2);
        }
        if (Input.GetKey(KeyCode.A))
        {
          KeyboardMove += new Vector3(0,0,-2);
        }
        Vector3 targetVector = transform.position + KeyboardMove;
        float step = 3 * Time.fixedDeltaTime;
        Vector3 newPos = Vector3.MoveTowards(transform.position,
                                             targetVector,
                                             step);
        rb.MovePosition(newPos);
        beforeCutProjection = transform.position;
        // Automatic steering is kept only while QBMOVE is toggled on or before the snap.
        if (myAI.QBMOVE == true || GameAI.PREPLAY == true)
        {
          movePlayer = "Y";
        }
      }
      else movePlayer = "Y";
    }


    if (name == "5")
    {
      movePlayer = "Y";
    }
    // QBDROPBACK is set by a caught hike in CatchAndHold, so this runs only while "5" holds the
    // snapped ball.
    if (name == "5" && GameAI.hasBall == "5" && myAI.QBDROPBACK == true)
    {
      float QBMOVESTEP = 3f;
      bool QBMOVE = false;
      Vector3 targetVector = new Vector3(0f, 0f, 0f);
      // On route "QAD" the player evades the closest opponent. A foe under 7 away and within 3 in
      // z adds a back step (-x). Any foe under 10 away adds a sidestep away from it in z. A foe 6
      // away, 1 lower in z, gives (-3,0,3).
      if (myAI.routeName == "QAD")
      {
        Vector3 oppPos = GameObject.Find(myAI.closestOpponent).transform.position;
        float oppDist = Vector3.Distance(transform.position,
                                          oppPos);
        if (oppDist < 7f && Mathf.Abs(oppPos.z - transform.position.z) < 3f)
        {
          targetVector += new Vector3(-QBMOVESTEP,0,0);
          QBMOVE = true;
        }
        if (oppDist < 10f)
        {
          if (transform.position.z > oppPos.z)
          {
            targetVector += new Vector3(0,0,QBMOVESTEP);
            QBMOVE = true;
          }
          else if (transform.position.z < oppPos.z)
          {
            targetVector += new Vector3(0,0,-QBMOVESTEP);
            QBMOVE = true;
          }
        }
      }
      else
      {
        // With a 0.3 dead zone, the player backs off in -x unless the target lies more than 0.3
        // ahead in x, and shifts in z toward it. With QBToHead = (1,0,-0.5), only the -z step is
        // added.
        Vector3 QBToHead = headToPosition - transform.position;
        if (QBToHead.x < 0.3f)
        {
          targetVector += new Vector3(-QBMOVESTEP,0,0);
          QBMOVE = true;
        }
        if (QBToHead.z > 0.3f)
        {
          targetVector += new Vector3(0,0,QBMOVESTEP);
          QBMOVE = true;
        }
        if (QBToHead.z < -0.3f)
        {
          targetVector += new Vector3(0,0,-QBMOVESTEP);
          QBMOVE = true;
        }
      }
      if (QBMOVE == true) // Do the drop back
      {
        Vector3 targetMove = transform.position + targetVector;
        // Moves at 5 units per second. Setting movePlayer to "N" skips the steering below, so
        // facing stays unchanged during the drop-back.
        float step = 5f * Time.fixedDeltaTime;
        Vector3 newPos = Vector3.MoveTowards(transform.position,
                                             targetMove,
                                             step);
        rb.MovePosition(newPos);
        beforeCutProjection = transform.position;
        movePlayer = "N";
      }
    }


    if (movePlayer == "Y" || GameAI.POSTGAME == true)
    {
      headToDirection = headToPosition - transform.position;
      // The angle is signed about the up axis. A positive value means a positive yaw, the "R"
      // rotation in TUrotate, turns toward the target.
      cutAngle = Vector3.SignedAngle(transform.forward,
                                     headToDirection,
                                     Vector3.up);
      cutAngleAbs = Mathf.Abs(cutAngle);

      // An angle exactly equal to cutDegreeForSpeed leaves INCUT as it was last frame.
      if (cutAngleAbs < cutDegreeForSpeed)
      {
        INCUT = false;
      }
      if (cutAngleAbs > cutDegreeForSpeed)
      {
        INCUT = true;
      }
      // A turn sharper than cutDegreeForForward banks the current speed into speedBC, keeping the
      // larger value, and stops forward speed. MovePosition then carries the player along
      // beforeCutForward.
      if (cutAngleAbs > cutDegreeForForward)
      {
        if(speed > speedBC)
        {
          speedBC = speed;
        }
        speed = 0f;
      }

      // Rotation runs first so that DEADON and INCUT reflect this frame's angle when TUmove reads
      // them.
      TUrotate();
      TUmove();
    }
  }


  // Triggers vs Collision:
  // Trigger requires a RB player OR RB ANYWHERE ELSE
  // .. and does not physically stop either object
  // Collision only requires a RB on one object and physically stops objects
  void OnTriggerEnter(Collider triggeredBy)
  {
    if (GameAI.INPLAY == false ) return;

    // A later contact in the same frame replaces an earlier claim, because each callback starts
    // from an empty claim.
    ballClaim = "";

    // A null hasBall means no one holds the ball. A hike is caught at once. A pass becomes
    // catchable only after flightClicks exceed passCatchClicks, and a ball that is not flying,
    // deflecting or bouncing can be picked up.
    if (triggeredBy.name == "Football" && GameAI.hasBall == null)
    {
        if (GameAI.INHIKE == true)
        {
          GameAI.INHIKE = false;
          CatchAndHold("hike");
        }
        else if (GameAI.INFLIGHT == true && GameAI.INDEFLECTION == false &&
                 GameAI.flightClicks > GameAI.passCatchClicks &&
                 ballClaim == "")
        {
          GameAI.ballClaims++;
          ballClaim = "catch";
        }
        else if (GameAI.INFLIGHT == false && GameAI.INDEFLECTION == false &&
                 GameAI.BOUNCE == false &&
                 ballClaim == "")
        {
          GameAI.ballClaims++;
          ballClaim = "pickup";
        }
    }
  }

  void OnCollisionEnter(Collision collision)
  {
    if (GameAI.INPLAY == false ) return;

    // Some deflections are from pass coming in
    if (collision.collider.name == "Football" && GameAI.hasBall == null)
    {
      if (GameAI.INHIKE == true)
      {
        GameAI.INHIKE = false;
        CatchAndHold("hike");
      }

      else if (GameAI.INFLIGHT == true && GameAI.INDEFLECTION == false &&
             GameAI.flightClicks > GameAI.passCatchClicks)
      {
        if (ballClaim == "")
        {
          GameAI.ballClaims++;
          ballClaim = "catch";
        }
      }

      else if (GameAI.INFLIGHT == true && GameAI.INDEFLECTION == false)
      {
        // The hit is credited by team. An opponent of the passer logs a deflection. If the
        // passer's own body blocks the pass, the closest opponent gets the credit. A teammate's
        // hit is only reported.
        if (!CompareTag(GameAI.playerObjects[GameAI.passer].tag))
        {
          GameStats.LogStat(name, "deflection");
          GameAI.displayAction += "deflection!\n";
        }
        else if (GameAI.passer == name)
        {
          GameAI.displayAction +=  "### FIX ### Blocked by someone other than P"  + name + "\n";
          GameStats.LogStat(myAI.closestOpponent, "deflection");
          GameAI.displayAction +=  "### FIX ### P" + myAI.closestOpponent + " deflection!\n";
        }
        else
        {
          GameAI.displayAction += "Bounced off teammate! P" + name + "\n";
        }

        FootballCS.Deflection();
        // Returning here skips the tackle check below for this contact.
        return;
      }

      else if (GameAI.BOUNCE == false
               && GameAI.INDEFLECTION == false &&
               ballClaim == "")
      {
          GameAI.ballClaims++;
          ballClaim = "pickup";
      }
    }

    // Touching the carrier of the other tag is a tackle and ends the play at once.
    if (collision.collider.name == GameAI.hasBall &&
        ! collision.collider.CompareTag(tag))
    {
      GameAI.TACKLE = true;
      GameAI.tackler = name;
      GameAI.INPLAY = false;
      Vector3 forwardB = GameAI.playerObjects[collision.collider.name].transform.forward;
      Vector3 forwardA = transform.forward;
      // A negative dot product means the two facings point more than 90 degrees apart. With the
      // carrier's speed rounded to 2 decimals, anything above 1 is reported as a big hit.
      float dot = Vector3.Dot(forwardB, forwardA);
      if (dot < 0.0f)
      {
        float velocityB = GameAI.playerObjects[collision.collider.name].GetComponent<Rigidbody>().velocity.magnitude;

        velocityB = (float)System.Math.Round(velocityB, 2);

        if (velocityB > 1f)
        {
          GameAI.displayAction += "Tackle with BIG HIT!\n";
        }
      }
    }
  }

   void OnCollisionStay(Collision collision)
  {
    if (GameAI.INPLAY == false ) return;

    // While contact lasts, a resting ball is claimed again each physics step, so a muffed pickup
    // gets another roll. A ball in flight makes no claim here.
    if (collision.collider.name == "Football" && GameAI.hasBall == null)
    {
      if (GameAI.INFLIGHT == true && GameAI.INDEFLECTION == false &&
          GameAI.flightClicks > GameAI.passCatchClicks)
      {
        return;
      }
      else if (GameAI.INFLIGHT == true && GameAI.INDEFLECTION == false &&
               GameAI.flightClicks > GameAI.passCatchClicks )
      {
        return;
      }
      else if  (GameAI.INFLIGHT == false && GameAI.BOUNCE == false &&
          GameAI.INDEFLECTION == false &&
          ballClaim == "")
      {
        GameAI.ballClaims++;
        ballClaim = "pickup";

      }
    }
  }

  void LateUpdate()
  {
    if (GameAI.INPLAY == false ) return;

    // Runs after the frame's physics callbacks. Outside a contest, or once contestedCount passes
    // 3, the claim is resolved; otherwise it is only reported. Either way the claim is cleared.
    if (!string.IsNullOrEmpty(ballClaim))
    {
      if (GameAI.CONTESTED == false || GameAI.contestedCount > 3)
      {
        CatchAndHold(ballClaim);
        GameAI.contestedCount = 0;

      }
      else
      {
          GameAI.displayAction = GameAI.displayAction + "Player " + name + " contested possession WITH CLAIM: " + ballClaim + "\n";
      }
    }

    ballClaim = "";

  }

  /// <summary>
  /// Resolves "hike", "catch" or "pickup". The integer overload of Random.Range excludes its
  /// maximum, so varA is 0 to 98. A hands rating of 70 succeeds on 70 of the 99 values.
  /// </summary>
  public void CatchAndHold(string action)
  {
    // The flight, hike and loose flags are cleared before the roll, so any failure restarts the
    // ball through LooseBall.
    GameAI.ClearReceivingToggles();
    string switchTeams = "no";
    GameAI.INFLIGHT = false;
    GameAI.INHIKE = false;
    GameAI.LOOSEBALL = false;
    float varA = UnityEngine.Random.Range(0, 99);

    if (action == "hike")
    {

      // A caught hike sets the gain's starting point to the line of scrimmage and enables the
      // drop-back in CalledUpdate.
      if (varA < myUU.hands)
      {
        Possession(switchTeams);
        GameAI.yardageStart = GameAI.lineOfScrimmage;
        GameAI.yardageReason = "run";
        myAI.QBDROPBACK = true;
      }
      else
      {
          GameAI.displayAction = GameAI.displayAction + "Player " + name + " failed to catch hike.\n";
          FootballCS.LooseBall();
      }
    }

    if (action == "catch")
    {
      if (varA < myUU.hands)
      {
        // A catch counts as a completion when the catcher shares the passer's tag. Otherwise it is
        // an interception: any open drive is recorded, the teams switch, and the defense goes to
        // man coverage.
        if (GameAI.playerObjects[GameAI.passer].CompareTag(tag))
        {
          GameStats.LogStat(name, "catch", Football.transform.position.x);
          GameAI.yardageStart = Football.transform.position.x;
          GameAI.yardageReason = "yac";
          Possession(switchTeams);
          // Possession sets POSSESSIONTOUCHDOWN when its touchdown check succeeds, and that
          // overrides the gain reason.
          if (GameAI.POSSESSIONTOUCHDOWN == true)
          {
            GameAI.yardageReason = "possTD";
          }
        }
        else
        {
          GameStats.LogStat(name, "intercept", Football.transform.position.x);
          GameAI.yardageStart = Football.transform.position.x;
          GameAI.yardageReason = "intRet";
          if (GameAI.ONDRIVE)
          {
            GameAI.ONDRIVE = false;
            GameStats.RecordDrive(GameAI.driveTeam, GameAI.driveStart, Football.transform.position.x);
          }
          switchTeams = "yes";
          Possession(switchTeams);
          Defense.ManToMan();
        }
      }
      else
      {
        GameAI.displayAction = GameAI.displayAction + "Player " + name + " dropped a pass.\n";
        GameAI.DROPPED = true;
        FootballCS.LooseBall();
      }
      // The passer is cleared after every catch attempt, whether it succeeds or not.
      GameAI.passer = null;
    }

    if (action == "pickup")
    {
      // With PENALTYPTS on, a passer picking up their own pass ends the play with a penalty at
      // passToSelfPenaltyYardline.
      if (GameAI.passer == name && GameAI.PENALTYPTS)
      {
        GameAI.INPLAY = false;
        GameAI.PENALTY = true;
        GameStats.LogStat(GameAI.teamWithBall, "ptsPenalty");
        GameAI.displayAction += "Penalty - Thrown to self - down where thrown.";
        GameAI.lineOfScrimmage = GameAI.passToSelfPenaltyYardline;
        GameAI.hasBall = name;
        FootballCS.CheckForTST("-S-");
      }

      else if (varA < myUU.hands)
      {
        // A pickup by the team without the ball is a turnover. turnovers[1] counts Friend
        // recoveries and turnovers[0] counts Foe recoveries.
        if (!CompareTag(GameAI.teamWithBall))
        {
          if (CompareTag("Friend")) GameStats.turnovers[1]++;
          else if (CompareTag("Foe")) GameStats.turnovers[0]++;

          if (GameAI.ONDRIVE)
          {
            GameAI.ONDRIVE = false;
            GameStats.RecordDrive(GameAI.driveTeam, GameAI.driveStart, Football.transform.position.x);
          }
          GameAI.yardageReason = "puRet";
          switchTeams = "yes";
        }
        else
        {
          GameAI.yardageReason = "run";
        }

        Possession(switchTeams);

        if (switchTeams == "yes") Defense.ManToMan();
        GameStats.LogStat(name, "pickup", Football.transform.position.x);
        GameAI.yardageStart = Football.transform.position.x;
        // The slowdown can make speed negative; SpeedChange clamps it back to 0.
        speed = speed - 3;
      }
      else
      {
          GameAI.displayAction = GameAI.displayAction + "Player " + name + " muffed pickup.\n";
          FootballCS.LooseBall();
      }
    }
  }

  private void Possession(string switchTeams)
  {
    // The ball stops responding to physics, and its collider becomes a trigger, so it no longer
    // collides while held.
    Football.GetComponent<Rigidbody>().isKinematic = true;
    Football.GetComponent<Collider>().isTrigger = true;
    GameAI.LOOSEBALL = false;
    GameAI.DEFLECTED = false;
    GameAI.PREPARETOPASS = false;
    GameAI.beforeCanPassClicks = 0;
    GameAI.hasBall = name;
    // hasBallInt is parsed from the player's name; a non-numeric name leaves it at 0.
    int.TryParse(GameAI.hasBall, out GameAI.hasBallInt);
    // When possession crosses to the other tag, the "--T" check runs first. If that check ended
    // the play, the team switch and the rest are skipped.
    if (!CompareTag(GameAI.teamWithBall))
    {
      FootballCS.CheckForTST("--T");
      if (GameAI.INPLAY == false)
      {
        return;
      }
    }
    if (switchTeams == "yes")
    {
      GameAI.SwitchTeams();
    }

    FootballCS.CheckForTST("T--");
    // On a touchdown, the run setup below is skipped.
    if (GameAI.TOUCHDOWN == true)
    {
      GameAI.POSSESSIONTOUCHDOWN = true;
      return;
    }

    // A new carrier gets a full adrenaline timer, forward movement, and running arm and look
    // settings.
    adrenalineLeft = adrenalineTime;
    moveDirection = "F";
    myAI.SetPassParameters();
    myUU.SetArms("Run");
    myUU.lookToward = "Forward";
    myUU.hasBallTimer = 0f;
  }

  /// <summary>
  /// Branches are tried in priority order. Blocking, receiving, tackling or a loose ball always
  /// accelerate. Within 3 units of the target while dead on, speed is held near 2.
  /// </summary>
  private void SpeedChange(float change)
  {
    if (myAI.BLOCKING == true || myAI.RECEIVING == true ||
        myAI.TACKLING == true ||
        GameAI.LOOSEBALL == true)
    {
      speed += acceleration;
    }

    else if (headToDistance < 3f && DEADON)
    {
      // Stay right on top
      if (speed > 2f) speed -= deceleration;
      if (speed < 2f) speed += acceleration;
    }

    else if (headToDistance < stopDist)
    {
      // Inside stopDist, speed is eased toward speedMaxF × distance / stopDist. With speedMaxF 8,
      // stopDist 4 and distance 2, the cap is 4. A manually driven player "0" keeps its speed
      // unchanged here.
      if (name != "0" ||
          (name == "0" && myAI.AUTOPILOT == true) ||
          (name == "0" && GameAI.PREPLAY == true)
        )
      {
        if (speed > speedMaxF * (headToDistance/stopDist)) speed -= deceleration;
        else speed += acceleration;
      }
    }

    else speed += change;

    // The floor is 0, and the ceiling is the lower of speedMaxF and this frame's speedLimit.
    if (speed < 0f) speed = 0f;
    if (speed > speedMaxF) speed = speedMaxF;
    if (speed > speedLimit) speed = speedLimit;
  }

  private void TUmove()
  {
    // Within 0.05 the player snaps onto the target once and stays STOPPED until moved more than
    // 0.05 away. Restarting takes a fresh heading snapshot.
    if (headToDistance <= 0.05f && STOPPED == false)
    {
      speed = 0f;
      STOPPED = true;
      transform.position = headToPosition;
      return;
    }

    if (STOPPED == true && headToDistance > 0.05f)
    {
      STOPPED = false;
      beforeCutForward = transform.forward;
    }

    if (STOPPED == true) return; // Continue to STOP!

    speedLimit = speedMaxF;
    speedAdjust = 0f;

    // Carrying the ball costs carryReduction, offset by an adrenaline bonus that fades linearly.
    // With adrenalineRush 2, adrenalineTime 4 and 1 second left, the bonus is +0.5.
    if (GameAI.hasBall == name)
    {
      speedAdjust = -carryReduction;
      speedAdjust += adrenalineRush * (adrenalineLeft/adrenalineTime);
      adrenalineLeft -= Time.deltaTime;
      if (adrenalineLeft < 0)
      {
        adrenalineLeft = 0;
      }
    }
    else
    {
      adrenalineLeft = 0f;
    }

    // Each point of psych costs 0.3 speed, capped at -4. Psych 10 costs 3, psych 20 is capped at
    // 4, and negative psych adds speed.
    float p = psych * -0.3f;
    if (p < -4f) p = -4f;
    speedAdjust += p;

    if (cutAngleAbs > cutDegreeForSpeed)
    {
      speedAdjust -= cutLoss;
    }

    speedLimit = speedLimit + speedAdjust;

    // A typeTU of "Z" never moves here.
    if (typeTU != "Z")
    {
      // Facing the target within 2 degrees moves straight at it, bypassing MovePosition and any
      // banked speedBC.
      if (DEADON == true)
      {
        SpeedChange(acceleration);
        transform.position = Vector3.MoveTowards(transform.position,
                                                headToPosition,
                                                speed * Time.deltaTime);
        return;
      }
      else if (cutAngleAbs > cutDegreeForForward)
      {
        // A sharp cut adds no acceleration and moves only along the pre-cut heading.
        SpeedChange(0);
        MovePosition("beforeCutForward");

      }
      else if (cutAngleAbs < cutDegreeForSpeed)
      {
        SpeedChange(acceleration);
        MovePosition("forward");
      }
      else // We are in between: continue slowing due to cut
      {
        SpeedChange(acceleration * 0.5f);
        MovePosition("forward");
      }

    }
  }

  private void TUrotate()
  {
    // Before the snap, Friend faces toward x = 0 and Foe toward x = 100 at its own z. Within 3
    // degrees the player snaps, becomes ready and notifies GameAI. The local angle variables leave
    // the fields untouched.
    if (PREHIKEROTATE == true)
    {
      Vector3 readyHeadTo = new Vector3(0, 0, 0);
      if (CompareTag("Friend")) readyHeadTo = new Vector3(0, 0, transform.position.z);
      if (CompareTag("Foe")) readyHeadTo = new Vector3(100, 0, transform.position.z);
      headToDirection = readyHeadTo - transform.position;
      float cutAngle = Vector3.SignedAngle(transform.forward,
                                           headToDirection,
                                           Vector3.up);
      float cutAngleAbs = Mathf.Abs(cutAngle);

      if (cutAngleAbs >= 0 && cutAngleAbs <=3)
      {
        transform.LookAt(readyHeadTo);
        rotateLR = "";
        PREHIKEROTATE = false;
        READYFORPLAY = true;
        GameAI.CheckIfReady();
      }

      else if (cutAngle > (3f))
      {
        rotateLR = "R";
      }

      else if (cutAngle < (-3f))
      {
        rotateLR = "L";
      }
    }

    else if (POSTGAMEROTATE == true)
    {
      // After the game, Friend faces toward z = 0 and Foe toward z = 50 at its own x.
      Vector3 postgameHeadTo = new Vector3(0, 0, 0);
      if (CompareTag("Friend")) postgameHeadTo = new Vector3(transform.position.x, 0, 0);
      if (CompareTag("Foe")) postgameHeadTo = new Vector3(transform.position.x, 0, 50);
      headToDirection = postgameHeadTo - transform.position;
      float cutAngle = Vector3.SignedAngle(transform.forward,
                                           headToDirection,
                                           Vector3.up);
      float cutAngleAbs = Mathf.Abs(cutAngle);

      if (cutAngleAbs >= 0 && cutAngleAbs <=3)
      {
        transform.LookAt(postgameHeadTo);
        rotateLR = "";
        POSTGAMEROTATE = false;
        ONBENCH = true;
      }

      else if (cutAngle > (3f))
      {
        rotateLR = "R";
      }

      else if (cutAngle < (-3f))
      {
        rotateLR = "L";
      }
    }

    else
    {
      // Do not do a cut until player has fully collided into cut
      if(INCUT == false)
      {
        rotateLR = "";
        beforeCutForward = transform.forward;
        beforeCutProjection = transform.position + transform.forward * (speedMaxF);
      }

      // 0-2 degree calculated range for being 'Dead On'
      if (cutAngleAbs >= 0 && cutAngleAbs < 2f)
      {
        transform.LookAt(headToPosition);
        DEADON = true;
        rotateLR = "";
      }
      else
      {
        DEADON = false;
      }

      // Set-up to start a cut
      if (cutAngle > (2f))
      {
        if (rotateLR == "L")
        {
          beforeCutForward = transform.forward;
          beforeCutProjection = transform.position + transform.forward * (speedMaxF);
        }
        rotateLR = "R";
      }
      if (cutAngle < (-2f))
      {
        if (rotateLR == "R")
        {
          beforeCutForward = transform.forward;
          beforeCutProjection = transform.position + transform.forward * (speedMaxF);
        }
        rotateLR = "L";
      }
    }

    // rb rotation
    if (rotateLR == "R")
    {
      // rotateSpeed is in degrees per second, scaled by the frame time.
      rotateQ = Quaternion.Euler(0f, rotateSpeed * Time.deltaTime, 0f);
    }
    else if (rotateLR == "L")
    {
      rotateQ = Quaternion.Euler(0f, -rotateSpeed * Time.deltaTime, 0f);
    }
    if (rotateLR != "")
    {
      rb.MoveRotation(rb.rotation * rotateQ);
    }

    // effectiveSpeed is the distance covered since the last call divided by deltaTime, and
    // debugspeedMaxF keeps its peak.
    float distMoved = Vector3.Distance(transform.position, wasPosition);
    effectiveSpeed = distMoved / Time.deltaTime;
    wasPosition = transform.position;
    if (effectiveSpeed > debugspeedMaxF)
    {
      debugspeedMaxF = effectiveSpeed;
    }
  }

  private void MovePosition(string whatHeadTo)
  {
    // Builds a target point from the banked momentum, optionally blends in the current heading,
    // then moves toward it.
    movePosition = transform.position; // Start from Player
    // Carry over effect of cut
    if (speedBC <= 0)
    {
      speedBC = 0;
      cutAngleAbsHold = 0f;
      MAJORCUT = false;
    }
    // totalSpeed is taken before speedBC decays, so the step uses this frame's banked speed.
    float totalSpeed = speed + speedBC;

    // Add speedBC back into position
    if (speedBC > 0)
    {
      movePosition += beforeCutForward * speedBC;
      speedBC -= deceleration;
    }

    // Move Straight Forward using speed as override head
    if (whatHeadTo == "forward")
    {
      // The momentum point is averaged with a point speed units ahead. From the origin, with
      // speedBC 2 along +x and speed 4 along +z, the target is (1,0,2). At deltaTime 0.02 the
      // player moves up to 6 × 0.02 = 0.12 toward it.
      movePosition = (movePosition +
                     (transform.position + transform.forward * speed))
                     * 0.5f;
    }

    // In "beforeCutForward" mode with no banked speed, the target is the current position, so the
    // player stays put.
    transform.position = Vector3.MoveTowards(transform.position,
                                            movePosition,
                                            totalSpeed * Time.deltaTime);
  }
}
