/*
 * Keeps the player camera following the action and swaps between the player and text cameras.
 * Awake finds both cameras, the player named "0" and the football by name, and Start sets the
 * offset. LateUpdate runs after movement and places CamPlayer each frame, but only during a game
 * or practice mode. SwitchCamera turns on one camera, turns off the other and records the choice
 * in a static flag.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class CameraMgr : MonoBehaviour {
    static private bool PLAYERCAM;
    private Camera CamText;
    private Camera CamPlayer;
    private GameObject humanPlayer;
    private GameObject Football;
    private Vector3 cameraOffset;
    private float adjustBy;
    private float newX;
    private float useX;
    private void Awake() {
        humanPlayer = GameObject.Find("0");
        Football = GameObject.Find("Football");
        CamPlayer = GameObject.Find("CamPlayer").GetComponent<Camera>();
        CamText = GameObject.Find("CamText").GetComponent<Camera>();
    }
    private void Start() {
        cameraOffset = new Vector3(15, 20, 0);
    }
    private void LateUpdate() {
        if(!GameAI.PLAYGAME && !GameAI.PRACTICEGAME && !GameAI.PRACTICEOFFENSE && !GameAI.PRACTICEDEFENSE) { return; }
        // The camera follows whichever of the ball and the human player is farther along +x.
        if(Football.transform.position.x > humanPlayer.transform.position.x) { 
            newX = Football.transform.position.x; 
        } else { 
            newX = humanPlayer.transform.position.x; }
        // While the other team has the ball, the lead grows by 0.05 per frame until it reaches
        // about 10. From 0 that takes 200 frames. Otherwise it eases back toward 0 at the same
        // rate.
        if(GameAI.teamWithBall == "Foe") {
            if(adjustBy < 10) { adjustBy += 0.05f; }
        } else {
            if(adjustBy > 0) { adjustBy -= 0.05f; }
        }
        // With newX 30, adjustBy 0 and player y 0, the camera lands at (45, 20, 25).
        CamPlayer.transform.position = new Vector3(
            newX+adjustBy, humanPlayer.transform.position.y, 25
        ) + cameraOffset;
    }
    /// <summary>
    /// Any string other than "player" or "text" leaves both cameras and the flag unchanged.
    /// </summary>
    public void SwitchCamera(string location) {
        if(location == "player") {
        	CamPlayer.enabled = true;
        	CamText.enabled = false;
        	PLAYERCAM = true;
        }
        if(location == "text") {
        	CamText.enabled = true;
        	CamPlayer.enabled = false;
        	PLAYERCAM = false;
        }
    }
}
