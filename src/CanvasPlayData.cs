/*
 * Fills the in-game text labels every frame from GameAI and GameStats statics: action and splash
 * messages, pass and catch counts, receiver psych, route labels, yard totals, mode and active
 * toggles. Start clears the labels and finds receivers "1" to "4", player "0", the football and
 * the Defense component by name. Once the game is over and splashTimer passes splashTimeMax,
 * Update refreshes only the splash texts.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasPlayData : MonoBehaviour {
    private GameObject Football;
    private GameObject PlayerObject;
    private GameObject FootballTarget;
    private GameObject FootballAimXZ;
    private GameObject GOp1;
    private GameObject GOp2;
    private GameObject GOp3;
    private GameObject GOp4;
    private GameObject GOp6;
    private RectTransform ShowRoute1;
    private RectTransform ShowRoute2;
    private RectTransform ShowRoute3;
    private RectTransform ShowRoute4;
    private Defense Defense;
    public  Text showAction;
    public  Text splash;
    public  Text GOsplash;
    public  Text P0;
    public  Text P1;
    public  Text P2;
    public  Text P3;
    public  Text P4;
    public  Text P5;
    public  Text P6;
    public  Text P7;
    public  Text P8;
    public  Text P9;
    public  Text p1Route;
    public  Text p2Route;
    public  Text p3Route;
    public  Text p4Route;
    public  Text gameStats;
    public  Text gameMode;
    public  Text toggles;
    private GameAI GameAI;
    private PlayerAI Player0AI;
    private int saveFlightClicks;
    void Start() {
        showAction.text = "";
        splash.text = "";
        GOsplash.text = "testing";
        P0.text = ""; 
        P1.text = ""; 
        P2.text = ""; 
        P3.text = ""; 
        P4.text = ""; 
        P5.text = ""; 
        P6.text = ""; 
        P7.text = ""; 
        P8.text = ""; 
        P9.text = ""; 
        // Receivers are found by name. If one is missing, Update throws when it draws its route
        // label.
        GOp1 = GameObject.Find("1");
        GOp2 = GameObject.Find("2");
        GOp3 = GameObject.Find("3");        
        GOp4 = GameObject.Find("4");
        GOp6 = GameObject.Find("6");
        ShowRoute1 = p1Route.rectTransform; 
        ShowRoute2 = p2Route.rectTransform; 
        ShowRoute3 = p3Route.rectTransform; 
        ShowRoute4 = p4Route.rectTransform;
        p1Route.text = "P1 route";
        p2Route.text = "P2 route";
        p3Route.text = "P3 route";
        p4Route.text = "P4 route";
        gameStats.text = "";
        gameMode.text = "gameMode";
        toggles.text = "";
        Football = GameObject.Find("Football"); 
        Defense = GameObject.Find("Field").GetComponent<Defense>(); 
        Player0AI = GameObject.Find("0").GetComponent<PlayerAI>();
    }
    void Update() {
        // These two are set before the game-over check so they keep updating after the other
        // labels freeze.
        splash.text = GameAI.splash.ToString();
        GOsplash.text = GameAI.GOsplash.ToString();
        if(GameAI.GAMEOVER && GameAI.splashTimer > GameAI.splashTimeMax) { return; }
        showAction.text = GameAI.displayAction.ToString();
        splash.text = GameAI.splash.ToString();
        P0.text = 
            "P0 att-cmp-int: "  
            + GameStats.passes[0].ToString() + "-"
            + GameStats.completes[0].ToString() + "-"
            + GameStats.interceptions[0].ToString();   
        // Psych is shown with its sign flipped, so -3 shows as 3. playerObjects must hold keys "1"
        // to "4", each with a PlayerTU, or every frame throws.
        float usePsych = GameAI.playerObjects["1"].GetComponent<PlayerTU>().psych * -1;        
        P1.text = "P1 catches: " 
            + GameStats.catches[1] + " Psych: " + usePsych;
        usePsych = GameAI.playerObjects["2"].GetComponent<PlayerTU>().psych * -1;        
        P2.text = "P2 catches: " 
            + GameStats.catches[2] + " Psych: " + usePsych;
        usePsych = GameAI.playerObjects["3"].GetComponent<PlayerTU>().psych * -1;        
        P3.text = "P3 catches: " 
            + GameStats.catches[3] + " Psych: " + usePsych;
        usePsych = GameAI.playerObjects["4"].GetComponent<PlayerTU>().psych * -1;        
        P4.text = "P4 catches: " 
            + GameStats.catches[4] + " Psych: " + usePsych;
        // Route labels appear only while the human's team is on offense and has the ball, and
        // FIRSTADVANCE is false. In every other case they are blanked.
        if(!GameAI.FIRSTADVANCE && GameAI.onOffense == "Friend" && GameAI.teamWithBall == "Friend") {
            // Each label scales z by about 17 with an offset.
            float showRouteStart = -425f+(GOp1.transform.position.z*17);
            // A receiver at z 10 puts its label at x -255 (-425 + 170).
            ShowRoute1.anchoredPosition = new Vector3(showRouteStart, 50, 0);
            string useRoute = GOp1.GetComponent<PlayerAI>().routeDescription;
            // Depth is shown at one tenth, so a routeDepth of 50 shows as 5.
            float routeDepth = (GOp1.GetComponent<PlayerAI>().routeDepth * .1f);  
            p1Route.text = "P1 " + useRoute + " - " + routeDepth;
            showRouteStart = -425f+(GOp2.transform.position.z*17);
            ShowRoute2.anchoredPosition = new Vector3(showRouteStart, 50, 0);
            useRoute = GOp2.GetComponent<PlayerAI>().routeDescription;
            routeDepth = (GOp2.GetComponent<PlayerAI>().routeDepth * .1f);  
            p2Route.text = "P2 " + useRoute + " - " + routeDepth;
            // Receiver 3 uses its own scale and a lower row (y 30), so z 10 gives about -261.6.
            showRouteStart = -436f+(GOp3.transform.position.z*17.44f);
            ShowRoute3.anchoredPosition = new Vector3(showRouteStart, 30, 0);
            useRoute = GOp3.GetComponent<PlayerAI>().routeDescription;
            routeDepth = (GOp3.GetComponent<PlayerAI>().routeDepth * .1f);  
            p3Route.text = "P3 " + useRoute + " - " + routeDepth;
            showRouteStart = -425f+(GOp4.transform.position.z*17);
            ShowRoute4.anchoredPosition = new Vector3(showRouteStart, 50, 0);
            useRoute = GOp4.GetComponent<PlayerAI>().routeDescription;
            routeDepth = (GOp4.GetComponent<PlayerAI>().routeDepth * .1f);  
            p4Route.text = "P4 " + useRoute + " - " + routeDepth;
        } else if(!GameAI.FIRSTADVANCE && GameAI.onOffense == "Foe" && GameAI.teamWithBall == "Foe") {
            p1Route.text = ""; 
            p2Route.text = "";
            p3Route.text = "";        
            p4Route.text = "";
        } else {
            p1Route.text = ""; 
            p2Route.text = "";
            p3Route.text = "";        
            p4Route.text = "";
        }
        gameStats.text = 
        "My Total Yards: " + GameStats.friendTotalYards 
        + "    Their Total Yards: " + GameStats.foeTotalYards ;
        gameMode.text = GameAI.gameMode;
        // The toggle list is rebuilt from empty each frame so entries don't pile up.
        toggles.text = "";
        if(Player0AI.AUTOPILOT) { toggles.text += " AUTOPILOT ";}
        if(GameAI.BLOCK) { toggles.text += " BLOCK ";}
        if(GameAI.MEPASS) { toggles.text += " MEPASS ";}
        if(GameAI.PRACTICEOFFENSE) { toggles.text += " Practice-O ";}
        if(GameAI.PRACTICEDEFENSE) { toggles.text += " Practice-D ";}
        if(GameAI.PRACTICEGAME) { toggles.text += " Practice-Game ";}
        if(GameAI.SLOWMOTION) { toggles.text += " SLOWMOTION ";}
    }
}
