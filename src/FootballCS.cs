/*
 * Drives the football's physics and moves play between game states through shared flags on the
 * GameAI component found on the Field object. HikeFootball and PassFootball only prepare vectors,
 * reset GameAI.armClicks and raise HIKE or PASS; FixedUpdate then applies force over a few physics
 * steps and switches the flags to INPLAY or INFLIGHT. While the ball is in play, each step checks
 * it against the field bounds; once it is out of bounds, it is tested for a safety and a
 * touchback, and while a player carries it, for a touchdown. A ball in flight or from a hike that
 * lands on the field becomes a loose ball, and a landed pass is logged as incomplete and may be
 * called as grounding. Start must run first, because it caches the components and scene objects
 * used everywhere else.
 */
using UnityEngine;
using TMPro;

public class FootballCS : MonoBehaviour
{
    public float gravity = 9.81f;
    /// <summary>
    /// Static, so other scripts can read the pass aim point at ground level (y set to 0 by
    /// PassFootball) without holding a reference to this component.
    /// </summary>
    public static Vector3 targetXZ;
    /// <summary>
    /// Ground-level catch point: the aim point itself, or a point 40 m along the horizontal pass
    /// direction when the aim is more than 42 m away.
    /// </summary>
    public static Vector3 targetCatchXZ;
    /// <summary>
    /// Unit direction from the ball to a point 2 units above the hike target, scaled by hikeForce
    /// on each hike step.
    /// </summary>
    public static Vector3 hikeVector;
    public static Vector3 aimTargetXYZ;
    /// <summary>
    /// Horizontal distance from the ball to the aim point at the moment of the throw, since both
    /// points have y set to 0.
    /// </summary>
    public static float passDistance;
    public static Vector3 footballPositionXZ;
    private Rigidbody rb;
    private Transform tf;
    private Collider Collider;
    private GameAI GameAI;
    private GameObject FootballTarget;
    private GameObject FootballCatchXZ;
    private GameObject Field;
    private AudioMgr AudioMgr;
    private FileStuff FileStuff;
    private Vector3 formerBallCarrierPosition;
    /// <summary>
    /// Applied as a continuous force (the default force mode) on each of the first two hike steps.
    /// </summary>
    private float hikeForce = 150f;
    /// <summary>
    /// Applied as an impulse along transform.forward on each of the first three pass steps, so the
    /// ball receives three times this value in total.
    /// </summary>
    public float passForce;
    public float launchAngleRadians;
    public float debugTimeInAir;
    public float debugTimeBeg;
    public float debugTimeEnd;

    private void Start()
    {
        rb = GetComponent<Rigidbody>();
        tf = GetComponent<Transform>();
        Collider = GetComponent<Collider>();
        // Objects are found by exact name; if Field or AudioManager is missing, the chained
        // GetComponent calls throw.
        FootballTarget = GameObject.Find("FootballTarget");
        FootballCatchXZ = GameObject.Find("FootballCatchXZ");
        Field = GameObject.Find("Field");
        GameAI = Field.GetComponent<GameAI>();
        AudioMgr = GameObject.Find("AudioManager").GetComponent<AudioMgr>();
        FileStuff = Field.GetComponent<FileStuff>();
        targetXZ = new Vector3(0f, 0f, 0f);
    }

    void FixedUpdate()
    {
        // After game over, no hike, pass, flight or bounds logic runs for the ball.
        if (GameAI.GAMEOVER) return;

        if (GameAI.HIKE)
        {
            // armClicks counts physics steps since HikeFootball set it to 0: steps 1 and 2 push
            // the ball, and step 3 ends the hike.
            GameAI.armClicks++;
            if (GameAI.armClicks == 1)
            {
                // On the first step the collider becomes solid and gravity is enabled, so the
                // hiked ball can fall and bounce.
                Collider.isTrigger = false;
                rb.useGravity = true;
            }
            if (GameAI.armClicks < 3)
            {
                rb.AddForce(hikeVector * hikeForce);
            }
            else
            {
                // The hike is over: the ball is now live in the air (INHIKE) until it is caught or
                // hits the field.
                GameAI.HIKE = false;
                GameAI.INHIKE = true;
                GameAI.READY = false;
                GameAI.PREPLAY = false;
                GameAI.INPLAY = true;
                // Both branches record onOffense as hikedBall; only the team's play counter
                // differs.
                if (GameAI.onOffense == "Friend")
                {
                    GameAI.playsRunFriend++;
                    GameAI.hikedBall = GameAI.onOffense;
                }
                else
                {
                    GameAI.playsRunFoe++;
                    GameAI.hikedBall = GameAI.onOffense;
                }
                GameAI.displayAction = "";
                GameStats.LogStat("hike");
            }
        }

        if (GameAI.PASS)
        {
            // Same step counting as the hike: impulses on steps 1 to 3, then release on step 4.
            GameAI.armClicks++;
            if (GameAI.armClicks == 1)
            {
                rb.isKinematic = false;
                Collider.isTrigger = false;
            }
            if (GameAI.armClicks < 4)
            {
                rb.AddForce(transform.forward * passForce, ForceMode.Impulse);
            }
            else
            {
                GameAI.PASS = false;
                GameAI.INFLIGHT = true;
                // Clearing hasBall marks that nobody holds the ball while it is in flight.
                GameAI.hasBall = null;
                GameAI.BLOCK = false;
                GameAI.BLOCKHUMAN = false;
                GameAI.PENALTYPTS = true;

                GameAI.playerObjects[GameAI.passer].GetComponentInChildren<PlayerUU>().SetArms("Idle");
                // Only the player keyed "0" gets QBMOVE turned back on after throwing.
                if (GameAI.passer == "0") GameAI.playerObjects["0"].GetComponent<PlayerAI>().QBMOVE = true;
                GameStats.LogStat(GameAI.passer, "pass", transform.position.x);
                // Start time used on landing to compute debugTimeInAir.
                debugTimeBeg = Time.time;
            }
        }
        if (GameAI.INFLIGHT)
        {
            // Adds 60 per second of frame time, so flightClicks counts sixtieths of a second; with
            // a 0.02 s step it adds 1.2 per step, and flightClicks reaches 60 after 50 steps.
            GameAI.flightTime += 60 * Time.deltaTime;
            GameAI.flightClicks = Mathf.FloorToInt(GameAI.flightTime);
            transform.rotation = Quaternion.LookRotation(rb.velocity); // Align football with movement axis while in flight
        }

        if (GameAI.INPLAY)
        {
            // CheckForOOB clears INPLAY and sets OUTOFBOUNDS, which the next block reads in the
            // same step.
            CheckForOOB();
        }
        if (GameAI.OUTOFBOUNDS)
        {
            // Safety is tested before touchback; both tests run even after INPLAY is false.
            CheckForTST("-S-");
            CheckForTST("--T");
        }
        // A ball below ground is lifted 0.1 per step; for example, one at y = -0.25 needs three
        // steps to get back to y ≥ 0.
        if (transform.position.y < 0)
        {
            transform.position = new Vector3(transform.position.x, transform.position.y + .1f, transform.position.z);
        }
        // A parent means a player is carrying the ball; the touchdown test itself also requires
        // INPLAY.
        if (transform.parent != null)
        {
            CheckForTST("T--");
        }
    } // End FixedUpdate()

    private void OnTriggerEnter(Collider ballCollider)
    {
        if (!GameAI.INPLAY) return;
        if (ballCollider.CompareTag("Friend"))
        {
        }
        if (ballCollider.CompareTag("Foe"))
        {
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        if (!GameAI.INPLAY) return;
        if (collision.collider.CompareTag("Field"))
        {
            AudioMgr.AudioPlay("bounce");
            // A pass that reaches the field is always logged as incomplete before the grounding
            // check.
            if (GameAI.INFLIGHT)
            {
                GameAI.INFLIGHT = false;
                GameAI.flightClicks = 0;
                GameStats.LogStat(GameAI.passer, "incomplete");
                // Grounding is only considered for an undeflected pass; if called, the play stops
                // and the line of scrimmage goes back to yardageStart.
                if (!GameAI.DEFLECTED && GameAI.CheckForGrounding()) // If the pass was not deflected, check for grounding.
                {
                    GameAI.PENALTY = true;
                    GameAI.INPLAY = false;
                    GameAI.displayAction += "PENALTY-Grounding! Ball placed where thrown.\n";
                    GameAI.lineOfScrimmage = GameAI.yardageStart;
                }
                // Deflection flags are cleared so that the next pass starts without them.
                GameAI.DEFLECTED = false;
                GameAI.INDEFLECTION = false;
                LooseBall();
                debugTimeEnd = Time.time;
                debugTimeInAir = debugTimeEnd - debugTimeBeg;
                FileStuff.WritePassStats("Incomplete after " + debugTimeInAir.ToString("F1") + " seconds, target was " + targetXZ + " ball at " + transform.position);
            }
            // A hiked ball that reaches the ground becomes a loose ball in the same way.
            if (GameAI.INHIKE)
            {
                GameAI.INHIKE = false;
                LooseBall();
            }
        }
    } // End OnCollisionEnter()

    void OnCollisionStay(Collision collision)
    {
        if (!GameAI.INPLAY) return;
        if (GameAI.INPLAY)
        {

            if (collision.collider.CompareTag("Field"))
            {
            }
        }
    } // End OnCollisionStay()

    /// <summary>
    /// Inverts the projectile range formula d = v² sin(2θ) / g: for g = 9.81, d = 20 and v = 20,
    /// the Asin argument is 0.4905 and the result is about 0.256 rad. Arguments above 1 make Asin
    /// return NaN.
    /// </summary>
    private float LaunchAngleR(float gravity, float distance, float initialVelocity)
    {
        return 0.5f * Mathf.Asin(gravity * distance / (initialVelocity * initialVelocity));
    }

    public void HikeFootball(Vector3 target)
    {
        hikeVector = (target + new Vector3(0f, 2f, 0f) - transform.position).normalized;
        rb.isKinematic = false;
        // Resetting armClicks restarts the step count that FixedUpdate uses to time the hike.
        GameAI.armClicks = 0;
        GameAI.HIKE = true;
    }

    public void PassFootball(Vector3 passAimPoint, float force, string passer)
    {
        // Only the current ball holder can pass; any other caller returns with nothing changed.
        if (GameAI.hasBall == passer)
        {
            GameAI.passer = passer;
        }
        else
        {
            return;
        }
        targetXZ = new Vector3(passAimPoint.x, 0f, passAimPoint.z); // passAimPoint is where the mouse and/or arrow shows. 
        // Detaching from the passer lets physics move the ball and stops the per-step touchdown
        // check.
        transform.parent = null;
        // Sets transform.forward toward the aim point, including its height, which gives the
        // direction of the pass impulses.
        transform.LookAt(passAimPoint);
        FootballTarget.transform.position = targetXZ;
        footballPositionXZ = new Vector3(transform.position.x, 0.0f, transform.position.z);
        Vector3 targetPassXZDir;
        // The 42 m test is a 3D distance from the ball, including its height, while the 40 m
        // offset is horizontal; for example, a 50 m aim puts the catch marker 40 m out, and a 30 m
        // aim puts it on the aim point.
        if (Vector3.Distance(FootballTarget.transform.position, transform.position) > 42f) // If pass longer than 42 m, use a catch point 40 m away, else the aim point.
        {
            targetPassXZDir = FootballTarget.transform.position - transform.position;
            targetPassXZDir.y = 0;

            Vector3 passFromHere = new Vector3(transform.position.x, 0f, transform.position.z); // Just to get the next line to fit in on one line
            FootballCatchXZ.transform.position = passFromHere + (targetPassXZDir.normalized * 40);
        }
        else
        {
            FootballCatchXZ.transform.position = FootballTarget.transform.position;
        }
        targetCatchXZ = new Vector3(FootballCatchXZ.transform.position.x, 0f, FootballCatchXZ.transform.position.z);


        GameAI.PASS = true;

        GameAI.armClicks = 0;
        GameAI.flightTime = 0;
        GameAI.passCatchClicks = 20;
        // Records the x position where the ball was thrown.
        GameAI.passToSelfPenaltyYardline = transform.position.x;
        passForce = force;

        passDistance = Vector3.Distance(targetXZ, footballPositionXZ);
        FileStuff.WritePassStats("fb 265 P" + GameAI.passer + " passed atYL: " + transform.position.x.ToString("F1") + " Distance: " + passDistance.ToString("F1") + " lookAt: " + passAimPoint + " passCatchClicks: " + GameAI.passCatchClicks);
    } // End PassFootball()

    public void LooseBall()
    {
        GameAI.LOOSEBALL = true;
        GameAI.hasBall = null;
        GameAI.BOUNCE = true;
        // Integer Random.Range excludes its upper bound, so bounceClicks lies between 5 and 34.
        GameAI.bounceClicks = Random.Range(5, 35);
        transform.rotation = Random.rotation;
    } // End LooseBall()

    public void Deflection()
    {
        GameAI.DEFLECTED = true;
        GameAI.INDEFLECTION = true;
        AudioMgr.AudioPlay("deflection");
        // Lies between 35 and 54; PENALTYPTS is turned off for a deflected ball.
        GameAI.deflectionClicks = Random.Range(35, 55);

        GameAI.PENALTYPTS = false;
        rb.isKinematic = false;
    } // End Deflection()

    public bool IsBallSleeping()
    {
        return rb.IsSleeping();
    }

    /// <summary>
    /// The check string selects the test: "T--" for a touchdown, "-S-" for a safety and "--T" for a
    /// touchback; any other string does nothing. Goal lines lie along x, with goalLineN on the
    /// low-x side.
    /// </summary>
    public void CheckForTST(string check)
    {
        if (check == "T--" && GameAI.INPLAY)
        {
            if (transform.parent != null)
            {
                // Friend scores past goalLineN (lower x), and Foe scores past goalLineS (higher
                // x).
                if (transform.root.CompareTag("Friend") && (transform.position.x < GameAI.goalLineN))
                {
                    GameAI.TOUCHDOWN = true;
                    GameAI.INPLAY = false;
                }
                if (transform.root.CompareTag("Foe") && (transform.position.x > GameAI.goalLineS))
                {
                    GameAI.TOUCHDOWN = true;
                    GameAI.INPLAY = false;
                }
            }
            return;
        }

        if (check == "-S-")
        {
            // With no holder, the team comes from teamWithBall; otherwise it comes from the tag of
            // the holding player's object.
            if (GameAI.hasBall is null)
            {
                if ((GameAI.teamWithBall == "Friend") && (transform.position.x > GameAI.goalLineS))
                {
                    GameAI.SAFETY = true;
                    GameAI.INPLAY = false;
                }
                if ((GameAI.teamWithBall == "Foe") && (transform.position.x < GameAI.goalLineN))
                {
                    GameAI.SAFETY = true;
                    GameAI.INPLAY = false;
                }
                return;
            }
            else
            {
                if ((GameAI.playerObjects[GameAI.hasBall].CompareTag("Friend")) && (transform.position.x > GameAI.goalLineS))
                {
                    GameAI.SAFETY = true;
                    GameAI.INPLAY = false;
                    transform.parent = null;
                }
                if ((GameAI.playerObjects[GameAI.hasBall].CompareTag("Foe")) && (transform.position.x < GameAI.goalLineN))
                {
                    GameAI.SAFETY = true;
                    GameAI.INPLAY = false;
                    transform.parent = null;
                }
            }
            return;
        }

        if (check == "--T")
        {
            // With no holder, Friend is tested past goalLineN and Foe past goalLineS; with a
            // holder, the comparisons are the same as in the safety test.
            if (GameAI.hasBall is null)
            {
                if ((GameAI.teamWithBall == "Friend") && (transform.position.x < GameAI.goalLineN))
                {
                    GameAI.TOUCHBACK = true;
                    GameAI.INPLAY = false;
                }
                if ((GameAI.teamWithBall == "Foe") && (transform.position.x > GameAI.goalLineS))
                {
                    GameAI.TOUCHBACK = true;
                    GameAI.INPLAY = false;
                }
                return;
            }
            else
            {
                if ((GameAI.playerObjects[GameAI.hasBall].CompareTag("Friend")) && (transform.position.x > GameAI.goalLineS))
                {
                    GameAI.TOUCHBACK = true;
                    GameAI.INPLAY = false;
                    transform.parent = null;
                }
                if ((GameAI.playerObjects[GameAI.hasBall].CompareTag("Foe")) && (transform.position.x < GameAI.goalLineN))
                {
                    GameAI.TOUCHBACK = true;
                    GameAI.INPLAY = false;
                    transform.parent = null;
                }
            }
            return;
        }
    }

    private void CheckForOOB()
    {
        // The ball is in bounds only while outOfBoundsN ≤ x ≤ outOfBoundsS and outOfBoundsW ≤ z ≤
        // outOfBoundsE.
        if ((transform.position.x < GameAI.outOfBoundsN) || (transform.position.z > GameAI.outOfBoundsE) || (transform.position.z < GameAI.outOfBoundsW) || (transform.position.x > GameAI.outOfBoundsS))
        {
            GameAI.OUTOFBOUNDS = true;
            GameAI.INPLAY = false;
            // Making the ball kinematic freezes it where it crossed the line, and detaching it
            // releases it from the carrier.
            rb.isKinematic = true;
            transform.parent = null;
        }
    }
}
