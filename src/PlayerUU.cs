/*
 * Drives one player's facing, arm pose and pass throw, whether quarterback or receiver. Another
 * script calls CalledUpdate each frame. It picks a look target from the GameAI phase flags, the
 * player's name and tag, lookToward and PREPARINGTOPASS, then turns the body a small step toward
 * that target and snaps to it once within 2 degrees, setting LOCKON. While PREPARINGTOPASS is set,
 * the first locked-on call throws: PassWhenLockedOn derives an aim point and a force from the
 * distance and hands them to FootballCS. SetArms poses the eight arm bones found in Start, and its
 * run and pass poses also attach the football to a hand through SetBall.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class PlayerUU : MonoBehaviour
{
	// Both QB and WR use this script

	public bool PREPARINGTOPASS;
	/// <summary>
	/// Set once the facing comes within 2 degrees of lookAtXZ. In this file only PassWhenLockedOn
	/// clears it, so it can stay true across later calls and into later phases.
	/// </summary>
	public bool LOCKON;
	public bool DEBUG;
	/// <summary>
	/// Degrees turned per CalledUpdate call while more than 10 degrees off target; rotateSpeedAdj
	/// holds the amount actually applied.
	/// </summary>
	float rotateSpeed = 1f;
	float rotateSpeedAdj;
	/// <summary>
	/// Look mode for every player except "0". The code reads "QB", "Football", "CoverPlayer" or
	/// "Forward"; any other value leaves lookAtXZ unchanged.
	/// </summary>
	public string lookToward = "Forward";
	public float turnAngle;
	public float hasBallTimer;
	public float passForce;
	/// <summary>
	/// Only "L" or "R" produce the Run and Pass poses; any other value makes those two poses do
	/// nothing.
	/// </summary>
	public string howHanded;

	public PlayerAI PlayerAI;
	private FootballCS FootballCS;
	private Collider Collider;
	private GameObject Football;
	private GameObject Parent;
	private Camera CamPlayer;

	public float UUreact;
	public Vector3 lookAtXZ;
	/// <summary>
	/// Pass target on the ground plane. While PREPARINGTOPASS is set it is the look target, and
	/// when the pass goes out it is the base of the aim point.
	/// </summary>
	public Vector3 passToXZ;
	public Vector3 passAimPoint;
	public Vector3 myXZ;
	public Vector3 myForwardXZ;

	public int hands;

	/// <summary>
	/// Arm bones under the parent object, found by path in Start; SetArms only ever sets their
	/// local rotations.
	/// </summary>
	private Transform LU;
	private Transform LL;
	private Transform LF;
	private Transform LT;
	private Transform RU;
	private Transform RL;
	private Transform RF;
	private Transform RT;

	/// <summary>
	/// Static, so every instance's Start rewrites the same mask, which holds only the bit of the
	/// layer named "Water".
	/// </summary>
	static int layerMask;
	public float secBeforePass;
	public float maxPassDistance;
	public float passAccuracy;

	void Start()
	{
		// Important references
		Collider = GetComponent<Collider>();
		// These lookups need a parent carrying PlayerAI and a scene object named "Football".
		// Football is used by CalledUpdate and LateUpdate, so Start must have run before either of
		// them.
		PlayerAI = GetComponentInParent<PlayerAI>();
		Football = GameObject.Find("Football");
		FootballCS = Football.GetComponent<FootballCS>();

		int groundLayer = LayerMask.NameToLayer("Water");
		layerMask = 1 << groundLayer;

		CamPlayer = FindObjectOfType<Camera>();

		// Player looks toward 3 degrees from start ~ hack but works
		lookAtXZ = new Vector3(3f, 0f, 0f);
		myXZ = new Vector3(0f, 0f, 0f);

		// All arm pieces to control limbs
		Parent = GameObject.Find(transform.parent.name);
		// Parent is found by the name of this object's parent, so it is the first scene object
		// with that name. The bone paths are relative to it, and each deeper path nests under the
		// one before.
		LU = Parent.transform.Find("U/LU");
		LL = Parent.transform.Find("U/LU/LL");
		LF = Parent.transform.Find("U/LU/LL/LF");
		LT = Parent.transform.Find("U/LU/LL/LT");
		RU = Parent.transform.Find("U/RU");
		RL = Parent.transform.Find("U/RU/RL");
		RF = Parent.transform.Find("U/RU/RL/RF");
		RT = Parent.transform.Find("U/RU/RL/RT");
	}

	/// <summary>
	/// Unity does not call this method itself; the calling script controls when it runs. Outside
	/// PREPLAY, INPLAY and POSTGAME it returns without turning or passing.
	/// </summary>
	public void CalledUpdate()
	{

		if (!(GameAI.PREPLAY || GameAI.INPLAY || GameAI.POSTGAME))
			return;

		// Mouse and Input control
		if (transform.parent.name == "0")
		{
			// Player "0" looks at x = 0 on its own z line before the snap. In play it follows
			// PlayerAI.mouseVector, except while a pass is being prepared, when lookAtXZ keeps its
			// last value.
			if (GameAI.PREPLAY)
			{
				lookAtXZ = new Vector3(0f, 0f, Parent.transform.position.z);
			}
			else if (!PREPARINGTOPASS)
			{
				// Look at mouse point
				lookAtXZ = new Vector3(PlayerAI.mouseVector.x, 0f, PlayerAI.mouseVector.z);
			}
		}
		else
		{
			// All but mouse player
			if (PlayerAI.TACKLING == true)
			{
				// Switching lookToward here makes the branch chain below pick the football in this
				// same call, and the mode stays "Football" after tackling ends. The collider is
				// solid only while tackling and is a trigger otherwise.
				lookToward = "Football";
				SetArms("Tackle");
				Collider.isTrigger = false;
			}
			else Collider.isTrigger = true;
			// Calculate where to look
			if (PREPARINGTOPASS)
			{
				// 1. PreparingToPass ~ used by the QB
				lookAtXZ = passToXZ;
			}
			else if (lookToward == "QB" && GameAI.INPLAY == false)
			{
				// These are live 0-5  indexs for out of play
				if (gameObject.CompareTag("Friend"))
				{
					// Friends face the object named "0" and foes face the object named "5". When
					// lookToward is "QB" during play, no branch runs, so lookAtXZ keeps its last
					// value.
					lookAtXZ = GameObject.Find("0").transform.position;
				}
				if (gameObject.CompareTag("Foe"))
				{
					lookAtXZ = GameObject.Find("5").transform.position;
				}
			}
			else if (lookToward == "Football")
			{
				// 3. Look at where the football is now
				lookAtXZ = new Vector3(Football.transform.position.x, 0f, Football.transform.position.z);
			}
			else if (lookToward == "CoverPlayer")
			{
				// 4. Defense usually static when in play
				lookAtXZ = GameAI.playerObjects[PlayerAI.coverPlayer].transform.position;
			}
			else if (lookToward == "Forward")
			{
				// 5. Where we think we are going
				lookAtXZ = new Vector3(Parent.transform.forward.x * 7f, 0f, Parent.transform.forward.z * 7f) + transform.position;
			}
		}

		// Players 0 - 5 on postgame look downfield
		if (GameAI.POSTGAME) {
			// Postgame overrides any target chosen above: Friends face z = 0 and Foes face z = 50,
			// each from its own x.
			if (gameObject.CompareTag("Friend")) {
				lookAtXZ = new Vector3 (transform.position.x, 0f, 0f);
			}
			if (gameObject.CompareTag("Foe")) {
				lookAtXZ = new Vector3 (transform.position.x, 0f, 50f);
			}
			// LOCKON here may be left over from an earlier call, because it is set further down
			// and not cleared in this branch.
			if(LOCKON){
				SetArms("Idle");
				GameAI.CheckIfAllOnBench();
			}
		}
		// Start rotating to lookAtXZ
		myXZ = new Vector3(transform.position.x, 0f, transform.position.z);
		// Both vectors have y = 0, so the signed angle about the up axis measures only the
		// horizontal turn still needed.
		Vector3 relativePos = lookAtXZ - myXZ;
		myForwardXZ = new Vector3(transform.forward.x * 7f, 0f, transform.forward.z * 7f);
		turnAngle = Vector3.SignedAngle(relativePos, myForwardXZ, Vector3.up);

		// when close enough lockon
		if (turnAngle >= 0 && turnAngle <= 2)
		{
			transform.LookAt(lookAtXZ);
			LOCKON = true;
		}
		if (turnAngle <= 0 && turnAngle >= -2)
		{
			transform.LookAt(lookAtXZ);
			LOCKON = true;
		}
		// Slow down a little when close to the target angle
		if (turnAngle < 10 && turnAngle > -10)
		{
			// Example: at a turnAngle of 30 the body turns 1 degree per call, below 10 it turns
			// 0.6 per call, and within 2 either way it snaps with LookAt.
			rotateSpeedAdj = rotateSpeed * .6f;
		}
		else
		{
			rotateSpeedAdj = rotateSpeed;
		}
		// For a still target, a step of at most 1 degree cannot jump across the window of plus or
		// minus 2, so the turn ends in the snap rather than swinging back and forth.
		if (turnAngle > 2)
		{
			transform.Rotate(0f, (-rotateSpeedAdj), 0f);
		}
		if (turnAngle < -2)
		{
			transform.Rotate(0f, rotateSpeedAdj, 0f);

		}

		// Checked after the turn so the pass goes out in the same call that reaches LOCKON.
		if (PREPARINGTOPASS)
		{
			// Wait till rotation finished, ~ USED BY QB
			PassWhenLockedOn();
		}
	}

	private void LateUpdate()
	{
		// The touchdown pose goes to the player whose parent name matches the name of the
		// football's top-level object.
		if (GameAI.TOUCHDOWN)
		{
			if (Football.transform.root.name == transform.parent.name)
			{
				SetArms("Touchdown");
			}
		}
	}


	/// <summary>
	/// Each pose is a separate if block, so an unknown name changes nothing. Only Run and Pass move
	/// the football, placing it in a hand through SetBall; the other poses leave the ball where it
	/// is.
	/// </summary>
	public void SetArms(string position)
	{
		/************************ Run *******************************/
		if (position == "Run")
		{
			// Left Hand
			if (howHanded == "L")
            {
				SetBall("RunLeft");
				LU.transform.localRotation = Quaternion.Euler(50f, 56f, -24f);
				LL.transform.localRotation = Quaternion.Euler(-54f, 248f, 88f);
				LF.transform.localRotation = Quaternion.Euler(0f, 0f, 15f);
				LT.transform.localRotation = Quaternion.Euler(0f, 0f, 70f);

				// Right Hand
				RU.transform.localRotation = Quaternion.Euler(-90f, 0f, 0f);
				RL.transform.localRotation = Quaternion.Euler(0f, -90f, 0f);
				RF.transform.localRotation = Quaternion.Euler(0f, 0f, 90f);
				RT.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
			}
			if (howHanded == "R")
			{
				SetBall("RunRight");
				LU.transform.localRotation = Quaternion.Euler(-90f, 0f, 0f);
				LL.transform.localRotation = Quaternion.Euler(0f, 90f, 0f);
				LF.transform.localRotation = Quaternion.Euler(0f, 0f, -90f);
				LT.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);

				RU.transform.localRotation = Quaternion.Euler(50f, -56f, 24f);
				RL.transform.localRotation = Quaternion.Euler(-54f, 112f, -88f);
				RF.transform.localRotation = Quaternion.Euler(0f, 0f, -15f);
				RT.transform.localRotation = Quaternion.Euler(0f, 0f, -70f);
			}
		}
		/************************ Pass *******************************/
		if (position == "Pass")
		{
			// Left Hand
			if (howHanded == "L")
			{
				SetBall("PassLeft");
				LU.transform.localRotation = Quaternion.Euler(-80f, 0f, -90f);
				LL.transform.localRotation = Quaternion.Euler(6f, 242f, 90f);
				LF.transform.localRotation = Quaternion.Euler(0f, 0f, 15f);
				LT.transform.localRotation = Quaternion.Euler(0f, 0f, 70f);

				// Right Hand
				RU.transform.localRotation = Quaternion.Euler(-90f, 0f, 0f);
				RL.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
				RF.transform.localRotation = Quaternion.Euler(0f, 0f, 50f);
				RT.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
			}
			if (howHanded == "R")
			{
				SetBall("PassRight");
				LU.transform.localRotation = Quaternion.Euler(-90f, 0f, 0f);
				LL.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
				LF.transform.localRotation = Quaternion.Euler(0f, 0f, -50f);
				LT.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);

				RU.transform.localRotation = Quaternion.Euler(15f, 0f, 90f);
				RL.transform.localRotation = Quaternion.Euler(-173f, 43f, 80f);
				RF.transform.localRotation = Quaternion.Euler(0f, 0f, -32f);
				RT.transform.localRotation = Quaternion.Euler(0f, 0f, -78f);
			}
		}
		/************************ Idle *******************************/
		if (position == "Idle")
		{
			LU.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
			LL.transform.localRotation = Quaternion.Euler(-40f, 0f, 0f);
			LF.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
			LT.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);

			RU.transform.localRotation = Quaternion.Euler(0f, 1f, 0f);  // needed to stop the blinnking of looking forward
			RL.transform.localRotation = Quaternion.Euler(-40f, 0f, 0f);
			RF.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
			RT.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
		}
		/************************ Catch *******************************/
		if (position == "Catch")
		{
			LU.transform.localRotation = Quaternion.Euler(-140f, 0f, 0f);
			LL.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
			LF.transform.localRotation = Quaternion.Euler(0f, 0f, 15f);
			LT.transform.localRotation = Quaternion.Euler(0f, 0f, 70f);

			RU.transform.localRotation = Quaternion.Euler(-140f, 0f, 0f);
			RL.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
			RF.transform.localRotation = Quaternion.Euler(0f, 0f, 15f);
			RT.transform.localRotation = Quaternion.Euler(0f, 0f, -70f);
		}
		/**************************** Tackle *******************************/
		if (position == "Tackle")
		{
			LU.transform.localRotation = Quaternion.Euler(-90f, 0f, -15f);
			LL.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
			LF.transform.localRotation = Quaternion.Euler(0f, 0f, -50f);
			LT.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);

			RU.transform.localRotation = Quaternion.Euler(-90f, 0f, 15f);
			RL.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
			RF.transform.localRotation = Quaternion.Euler(0f, 0f, 50f);
			RT.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
		}
		if (position == "OpenLeftHand")
		{
			LU.transform.localRotation = Quaternion.Euler(0f, 0f, -140f);
			LL.transform.localRotation = Quaternion.Euler(0f, 270f, 0f);
			LF.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
			LT.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);

			RU.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
			RL.transform.localRotation = Quaternion.Euler(-40f, 0f, 0f);
			RF.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
			RT.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
		}
		if (position == "OpenRightHand")
		{
			LU.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
			LL.transform.localRotation = Quaternion.Euler(-40f, 0f, 0f);
			LF.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
			LT.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);

			RU.transform.localRotation = Quaternion.Euler(0f, 0f, 140f);
			RL.transform.localRotation = Quaternion.Euler(0f, 90f, 0f);
			RF.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
			RT.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
		}
		if (position == "Block")
		{
			LU.transform.localRotation = Quaternion.Euler(-65f, 0f, -30f);
			LL.transform.localRotation = Quaternion.Euler(-40f, 0f, 50f);
			LF.transform.localRotation = Quaternion.Euler(0f, 0f, 66f);
			LT.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);

			RU.transform.localRotation = Quaternion.Euler(-65f, 0f, 30f);
			RL.transform.localRotation = Quaternion.Euler(-40f, 0f, -50f);
			RF.transform.localRotation = Quaternion.Euler(0f, 0f, -66f);
			RT.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
		}
		if (position == "Pickup")
		{
			LU.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
			LL.transform.localRotation = Quaternion.Euler(-40f, 0f, 0f);
			LF.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
			LT.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);

			RU.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
			RL.transform.localRotation = Quaternion.Euler(-40f, 0f, 0f);
			RF.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
			RT.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
		}
		if (position == "Touchdown")
		{
			LU.transform.localRotation = Quaternion.Euler(-170f, 0f, -20f);
			LL.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
			LF.transform.localRotation = Quaternion.Euler(0f, 0f, 15f);
			LT.transform.localRotation = Quaternion.Euler(0f, 0f, 70f);

			RU.transform.localRotation = Quaternion.Euler(190f, 0f, 20f);
			RL.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
			RF.transform.localRotation = Quaternion.Euler(0f, 0f, -15f);
			RT.transform.localRotation = Quaternion.Euler(0f, 0f, -70f);
		}
	}

	/// <summary>
	/// Re-parents the football to the chosen hand bone so it follows the arm. It then sets an
	/// offset and a 180-degree turn about y in that hand's local space; an unknown location does
	/// nothing.
	/// </summary>
	private void SetBall(string location)
    {
		if (location == "PassLeft")
		{
			Football.transform.parent = null;
			Football.transform.parent = LF.transform;
			Football.transform.localPosition = new Vector3(.4f, 0f, -0.1f);
			Football.transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
		}
		if (location == "PassRight")
		{
			Football.transform.parent = null;
			Football.transform.parent = RF.transform;
			Football.transform.localPosition = new Vector3(-.4f, 0f, -0.1f);
			Football.transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
		}
		if (location == "RunLeft")
		{
			Football.transform.parent = null;
			Football.transform.parent = LF.transform;
			Football.transform.localPosition = new Vector3(.4f, 0f, -0.04f);
			Football.transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
		}
		if (location == "RunRight")
		{
			Football.transform.parent = null;
			Football.transform.parent = RF.transform;
			Football.transform.localPosition = new Vector3(-.4f, 0f, -0.004f);
			Football.transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
		}

	}

	/************** Helpers **********************/
	public void PassWhenLockedOn()
	{
		// Player rotating to correct angle, when reached send pass

		if (LOCKON)
		{
			// Both flags are cleared before the throw, so one prepare gives one pass, and the next
			// pass has to turn and lock on again.
			PREPARINGTOPASS = false;
			LOCKON = false;
			// Distance uses this object's full position while passToXZ sits at y = 0, so the
			// player's height adds slightly to it.
			float distance = Vector3.Distance(passToXZ, transform.position);
			Vector3 newVector = PasserAimPoint(passToXZ, distance);
			float passForce = SetPassForce(distance);
			// The aim point lies above the target, raised by PasserAimPoint. The local passForce
			// shadows the field of the same name, and the pass stats are written after the throw.
			Football.GetComponent<FootballCS>().PassFootball(newVector, passForce, Parent.name);

			// write to pass data file
			FileStuff.WritePassStats(PlayerAI.passData);
		}
	}

	/// <summary>
	/// Force is a piecewise function of distance: a fixed 2.33 beyond 40, otherwise a band base
	/// plus a slope. Examples: 37 gives 2.15 + 2 * 0.04 = 2.23, 8 gives 1.3 + 3 * 0.08 = 1.54, 3
	/// gives 1 + 3 * 0.06 = 1.18, and zero gives 1.
	/// </summary>
	private float SetPassForce(float distance)
	{
		float passForce; // in speed 
		if (distance > 40)
		{
			passForce = 2.33f;
		}
		else if (distance > 35)
		{
			passForce = 2.15f + ((distance - 35) * .04f);
		}
		else if (distance > 30)
		{
			passForce = 2.03f + ((distance - 30) * .03f);
		}
		else if (distance > 25)
		{
			passForce = 1.9f + ((distance - 25) * .03f);
		}
		else if (distance > 20)
		{
			passForce = 1.8f + ((distance - 20) * .02f);
		}
		else if (distance > 15)
		{
			passForce = 1.75f + ((distance - 15) * .01f);
		}
		else if (distance > 10)
		{
			passForce = 1.7f + ((distance - 10) * .01f);
		}
		else if (distance > 5)
		{
			passForce = 1.3f + ((distance - 5) * .08f);
		}
		else
		{
			passForce = 1f + ((distance) * .06f);
		}

		return passForce;
	}

	/// <summary>
	/// The launch angle in degrees is the distance plus 5, capped at 45, and the returned point is
	/// the target raised by tan(angle) times the distance. Examples: 20 gives 25 degrees and about
	/// 9.33 up, while 50 or more gives 45 degrees, so the height equals the distance.
	/// </summary>
	private Vector3 PasserAimPoint(Vector3 passTargetXZ, float distance)
	{
		// Ball will fall to targetXZ at right speed, considering angle and curving parabola
		float launchAngle = distance + 5;
		if (launchAngle > 45)
		{
			launchAngle = 45;
		}
		float y = Mathf.Tan((launchAngle * Mathf.PI) / 180) * distance;

		return new Vector3(passTargetXZ.x, y, passTargetXZ.z);

	}
}
