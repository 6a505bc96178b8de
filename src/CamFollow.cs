/*
 * Finds the human player named "0" and the football when it wakes, and sets a fixed camera offset
 * in Start.
 */
using UnityEngine;

public class CamFollow : MonoBehaviour {
    private GameObject humanPlayer;
    private GameObject Football;
    private Vector3 offset;
    private float adjustBy;
    private float newX;
    private float useX;
    private void Awake() {
        humanPlayer = GameObject.Find("0");
        Football = GameObject.Find("Football");
    }
    private void Start() {
        offset = new Vector3(15, 20, 0);
    }
}
