/*
 * Keeps an on-screen stat panel in step with the game each frame. Start caches the route labels'
 * RectTransforms, the GameStats component beside this script and the player objects named "1" to
 * "4" and "6", and gives each Text its first caption. Update rebuilds the captions from GameStats
 * arrays, reading slot 0 for the P0 lines and summing slots 0 to 4 for team totals. While one side
 * is both on offense and holding the ball, four route labels slide sideways to follow four of that
 * side's players and show their routes; otherwise the labels are blanked.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;
using UnityEngine.UI;

public class HumanStats : MonoBehaviour
{
    /// <summary>
    /// Found by name in Start. The Friend branch of Update uses objects "1" to "4" for labels P1 to
    /// P4, and object "6" takes the P1 label in the Foe branch.
    /// </summary>
    GameObject GOp1;
    GameObject GOp2;
    GameObject GOp3;
    GameObject GOp4;
    GameObject GOp6;
    GameObject PlayerObject;
    GameStats GameStats;
    /// <summary>
    /// Cached in Start so that Update can move the route labels through anchoredPosition.
    /// </summary>
    RectTransform ShowRoute1;
    RectTransform ShowRoute2;
    RectTransform ShowRoute3;
    RectTransform ShowRoute4;

    /// <summary>
    /// Nothing in this script assigns these fields, so all of them must be set before Start runs.
    /// Start reads p1Route to p4Route's rectTransform and writes every caption.
    /// </summary>
    public Text p0Passing;
    public Text p0Passing2;
    public Text p0Receiving;
    public Text p0Running;
    public Text p0Defense;
    public Text p0Defense2;
    public Text teamOffense;
    public Text teamDefense;
    public Text lostOnDowns;
    public Text turnovers;
    public Text GOsplash;
    public Text gameMode;
    public Text p1Route;
    public Text p2Route;
    public Text p3Route;
    public Text p4Route;

    // Start is called before the first frame update
    void Start()
    {
        GOp1 = GameObject.Find("1");
        GOp2 = GameObject.Find("2");
        GOp3 = GameObject.Find("3");
        GOp4 = GameObject.Find("4");
        GOp6 = GameObject.Find("6");
        ShowRoute1 = p1Route.rectTransform;
        ShowRoute2 = p2Route.rectTransform;
        ShowRoute3 = p3Route.rectTransform;
        ShowRoute4 = p4Route.rectTransform;

        // GameStats must be on the same GameObject, because each line of Update that reads it
        // would throw on a null component.
        GameStats = this.gameObject.GetComponent<GameStats>();

        p0Passing.text = "";
        p0Passing2.text = "";
        p0Receiving.text = "";
        p0Running.text = "";
        p0Defense.text = "";
        p0Defense2.text = "";
        teamDefense.text = "";
        teamOffense.text = "";
        teamDefense.text = "";
        // Update overwrites these captions from its first frame on. The route labels keep them
        // only until one side both is on offense and has the ball.
        lostOnDowns.text = "Lost on downs: ";
        turnovers.text = "Turnovers: ";
        GOsplash.text = "";
        gameMode.text = "Game";
        p1Route.text = "P1 route";
        p2Route.text = "P2 route";
        p3Route.text = "P3 route";
        p4Route.text = "P4 route";
    }

    // Update is called once per frame
    void Update()
    {
        p0Passing.text = "P0 pass att/cmp/int: " + GameStats.passes[0] + " / " + GameStats.completes[0] + " / " + GameStats.interceptions[0];
        // The cast makes the division fractional: 7 completions on 10 passes gives 0.7, which
        // becomes 70 after scaling and rounding. With no passes yet, 0 / 0 yields NaN, and
        // Mathf.Round keeps it as NaN.
        float completePercentage = (float)GameStats.completes[0] / GameStats.passes[0];
        completePercentage = Mathf.Round(completePercentage * 100);
        p0Passing2.text = "P0 pct - yds: " + completePercentage + "% - " + GameStats.passYards[0];
        p0Receiving.text = "P0 catches/yac: " + GameStats.catches[0] + " / " + GameStats.yac[0];
        // runYards is a float, so 7 yards on 2 runs shows 3.5; before the first run it shows NaN
        // or Infinity.
        float yardsPerCarry = GameStats.runYards[0] / GameStats.runs[0];
        p0Running.text = "P0 runs/yds/ypc: " + GameStats.runs[0] + " / " + GameStats.runYards[0] + " / " + yardsPerCarry;
        p0Defense.text = "P0 tack/deflect/int: " + GameStats.tackles[0] + " / " + GameStats.deflections[0] + " / " + GameStats.intercepts[0];
        // P0's interception return yards and pickup return yards are shown as one figure.
        float defYards = GameStats.interceptReturnYards[0] + GameStats.pickupReturnYards[0];
        p0Defense2.text = "P0 pu/int/yards: " + GameStats.pickups[0] + " / " + GameStats.intercepts[0] + " / " + defYards;

        // Adds slots 0 to 4 of run yards, catch yards, yards after catch and pickup advance yards,
        // so every one of these arrays must have at least five entries.
        float offYards = GameStats.runYards[0] + GameStats.runYards[1] + GameStats.runYards[2] + GameStats.runYards[3] + GameStats.runYards[4];
        offYards += GameStats.catchYards[0] + GameStats.catchYards[1] + GameStats.catchYards[2] + GameStats.catchYards[3] + GameStats.catchYards[4];
        offYards += GameStats.yac[0] + GameStats.yac[1] + GameStats.yac[2] + GameStats.yac[3] + GameStats.yac[4];
        offYards += GameStats.pickupAdvanceYards[0] + GameStats.pickupAdvanceYards[1] + GameStats.pickupAdvanceYards[2] + GameStats.pickupAdvanceYards[3] + GameStats.pickupAdvanceYards[4];
        teamOffense.text = "Offense yards: " + offYards;

        // Adds interception and pickup return yards over the same five slots.
        float totDefYards = GameStats.interceptReturnYards[0] + GameStats.interceptReturnYards[1] + GameStats.interceptReturnYards[2] + GameStats.interceptReturnYards[3] + GameStats.interceptReturnYards[4];
        totDefYards += GameStats.pickupReturnYards[0] + GameStats.pickupReturnYards[1] + GameStats.pickupReturnYards[2] + GameStats.pickupReturnYards[3] + GameStats.pickupReturnYards[4];
        teamDefense.text = "Defense yards: " + totDefYards;
        lostOnDowns.text = "Lost on downs: " + GameStats.lostOnDowns[0];
        turnovers.text = "Turnovers: " + GameStats.turnovers[0];

        GOsplash.text = GameAI.GOsplash.ToString();
        gameMode.text = GameAI.gameMode;
        float xPos;
        string playerRoute;

        // Both conditions must match the same side. The Friend branch uses the objects cached in
        // Start.
        if (GameAI.onOffense == "Friend" && GameAI.teamWithBall == "Friend")
        {
            // Maps the player's z coordinate to the label's horizontal anchor, so z 25 gives 25 *
            // 20 + 150 = 650. The fixed y values -490, -510, -530 and -510 put the labels in three
            // rows, and P2 and P4 share a row.
            xPos = GOp1.transform.position.z * 20 + 150;
            ShowRoute1.anchoredPosition = new Vector3(xPos, -490, 0);
            playerRoute = GOp1.GetComponent<PlayerAI>().routeDescription;
            p1Route.text = "P1 " + playerRoute;
            xPos = GOp2.transform.position.z * 20 + 150;
            ShowRoute2.anchoredPosition = new Vector3(xPos, -510, 0);
            playerRoute = GOp2.GetComponent<PlayerAI>().routeDescription;
            p2Route.text = "P2 " + playerRoute;
            xPos = GOp3.transform.position.z * 20 + 150;
            ShowRoute3.anchoredPosition = new Vector3(xPos, -530, 0);
            playerRoute = GOp3.GetComponent<PlayerAI>().routeDescription;
            p3Route.text = "P3 " + playerRoute;
            xPos = GOp4.transform.position.z * 20 + 150;
            ShowRoute4.anchoredPosition = new Vector3(xPos, -510, 0);
            playerRoute = GOp4.GetComponent<PlayerAI>().routeDescription;
            p4Route.text = "P4 " + playerRoute;
        }
        else if (GameAI.onOffense == "Foe" && GameAI.teamWithBall == "Foe")
        {
            // Foe players 6 to 9 reuse the P1 to P4 labels. Player 6 comes from the object cached
            // in Start, and players 7 to 9 are looked up in GameAI.playerObjects on every frame.
            xPos = GOp6.transform.position.z * 20 + 150;
            ShowRoute1.anchoredPosition = new Vector3(xPos, -490, 0);
            playerRoute = GOp6.GetComponent<PlayerAI>().routeDescription;
            p1Route.text = "P1 " + playerRoute;
            xPos = GameAI.playerObjects["7"].transform.position.z * 20 + 150;
            ShowRoute2.anchoredPosition = new Vector3(xPos, -510, 0);
            playerRoute = GameAI.playerObjects["7"].GetComponent<PlayerAI>().routeDescription;
            p2Route.text = "P2 " + playerRoute;
            xPos = GameAI.playerObjects["8"].transform.position.z * 20 + 150;
            ShowRoute3.anchoredPosition = new Vector3(xPos, -530, 0);
            playerRoute = GameAI.playerObjects["8"].GetComponent<PlayerAI>().routeDescription;
            p3Route.text = "P3 " + playerRoute;
            xPos = GameAI.playerObjects["9"].transform.position.z * 20 + 150;
            ShowRoute4.anchoredPosition = new Vector3(xPos, -510, 0);
            playerRoute = GameAI.playerObjects["9"].GetComponent<PlayerAI>().routeDescription;
            p4Route.text = "P4 " + playerRoute;
        }
        else
        {
            // This covers any other mix, such as one side holding the ball while the other is on
            // offense. It clears the four label texts and leaves their positions where they were.
            p1Route.text = "";
            p2Route.text = "";
            p3Route.text = "";
            p4Route.text = "";
        }
    }
}
