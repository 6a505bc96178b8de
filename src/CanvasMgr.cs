/*
 * Drives the menu and screen flow. Awake stores every canvas, text and input field, found by scene
 * name, in static fields, and Start switches to the text camera and fills the screen texts from
 * Resources text files. UI buttons call ButtonPushed with a string key, which checks input through
 * Security, sets GameAI mode flags, starts WebStuff coroutines and calls CanvasChangeTo to show a
 * numbered screen. The notify screen (99) returns to the screen stored in afterNotify when its
 * button sends "AfterNotify".
 */
using System; 
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class CanvasMgr : MonoBehaviour {
	public static bool NOINTERNET;
	private WebStuff WebStuff;
	private GameObject CoreObject;
	private CameraMgr CameraMgr;
	private GameObject Field;
	private GameObject BackgroundCube;
	private FileStuff FileStuff;
	private bool FEEDBACK;
	private bool LOGIN;
	private bool REGISTER;
	private static Canvas CanvasIntro;
	private static TextMeshProUGUI TMPIntroWords;
	private static Canvas CanvasRegister;
	private static TextMeshProUGUI TMPRegisterWords;
	public static TMP_InputField InputEmail;
    public static TMP_InputField InputPassword;
	private static Canvas CanvasWelcome;
	private static TextMeshProUGUI TMPWelcomeWords;
	private static Canvas CanvasDocs;
	private static TextMeshProUGUI TMPDocWords;
	private static Canvas CanvasChooseGame;
	private static TextMeshProUGUI TMPChooseWords;
	public static TextMeshProUGUI TMPChooseMsg;
	private static Canvas CanvasScoreboard;
	private static Canvas CanvasPlay;
	private static Canvas CanvasPause;
	private static TextMeshProUGUI TMPPauseWords;
	private static Canvas CanvasStats;
	public static TextMeshProUGUI TMPStatsWords;
	public static TextMeshProUGUI TMPstatistics;
	private static Canvas CanvasFeedback;
	private static TextMeshProUGUI TMPFeedbackWords;
	private static TMP_InputField InputFeedback;
	private static Canvas CanvasTeam;
	private static TextMeshProUGUI TMPTeamWords;
	private static TMP_InputField InputTeamName;
	private static TMP_InputField InputPlayerName0;
	private static TMP_InputField InputPlayerName1;
	private static TMP_InputField InputPlayerName2;
	private static TMP_InputField InputPlayerName3;
	private static TMP_InputField InputPlayerName4;
	private static Canvas CanvasNotify;
	public static TextMeshProUGUI TMPNotifyWords;
	/// <summary>
	/// Screen number that "AfterNotify" shows next. It must be set before switching to screen 99.
	/// </summary>
	public static int afterNotify;
	private static Canvas CanvasDebug;
    /// <summary>
    /// GameObject.Find only returns active objects. A renamed, missing or inactive object makes the
    /// chained GetComponent throw NullReferenceException.
    /// </summary>
    private void Awake() {
		CameraMgr = GameObject.Find("CommonMgr").GetComponent<CameraMgr>();
		Field = GameObject.Find("Field");
		FileStuff = Field.GetComponent<FileStuff>();
		BackgroundCube = GameObject.Find("BackgroundCube");
		CanvasIntro = GameObject.Find("CanvasIntro").GetComponent<Canvas>();
		TMPIntroWords = GameObject.Find("TMPIntroWords").GetComponent<TextMeshProUGUI>();
		CanvasRegister = GameObject.Find("CanvasRegister").GetComponent<Canvas>();
		TMPRegisterWords = GameObject.Find("TMPRegisterWords").GetComponent<TextMeshProUGUI>();
		InputEmail = GameObject.Find("TMPInputEmail").GetComponent<TMP_InputField>();
		InputPassword = GameObject.Find("TMPInputPwd").GetComponent<TMP_InputField>();
		CanvasWelcome = GameObject.Find("CanvasWelcome").GetComponent<Canvas>();
		TMPWelcomeWords = GameObject.Find("TMPWelcomeWords").GetComponent<TextMeshProUGUI>();
		CanvasDocs = GameObject.Find("CanvasDocs").GetComponent<Canvas>();
		TMPDocWords = GameObject.Find("TMPDocWords").GetComponent<TextMeshProUGUI>();
		CanvasChooseGame = GameObject.Find("CanvasChooseGame").GetComponent<Canvas>();
		TMPChooseWords = GameObject.Find("TMPChooseWords").GetComponent<TextMeshProUGUI>();
		TMPChooseMsg = GameObject.Find("TMPChooseMsg").GetComponent<TextMeshProUGUI>();
		CanvasScoreboard = GameObject.Find("CanvasScoreboard").GetComponent<Canvas>();
		CanvasPlay = GameObject.Find("CanvasPlay").GetComponent<Canvas>();
		CanvasPause = GameObject.Find("CanvasPause").GetComponent<Canvas>();
		TMPPauseWords = GameObject.Find("TMPPauseWords").GetComponent<TextMeshProUGUI>();
		CanvasStats = GameObject.Find("CanvasStats").GetComponent<Canvas>();
		TMPStatsWords = GameObject.Find("TMPStatsWords").GetComponent<TextMeshProUGUI>();
		TMPstatistics = GameObject.Find("TMPstatistics").GetComponent<TextMeshProUGUI>();
		CanvasFeedback = GameObject.Find("CanvasFeedback").GetComponent<Canvas>();
		TMPFeedbackWords = GameObject.Find("TMPFeedbackWords").GetComponent<TextMeshProUGUI>();
		InputFeedback = GameObject.Find("TMPInputFeedback").GetComponent<TMP_InputField>();
		CanvasTeam = GameObject.Find("CanvasTeam").GetComponent<Canvas>();
		TMPTeamWords = GameObject.Find("TMPTeamWords").GetComponent<TextMeshProUGUI>();
		InputTeamName = GameObject.Find("TMPInputTeamName").GetComponent<TMP_InputField>();
		InputPlayerName0 = GameObject.Find("TMPInputPlayerName0").GetComponent<TMP_InputField>();
		InputPlayerName1 = GameObject.Find("TMPInputPlayerName1").GetComponent<TMP_InputField>();
		InputPlayerName2 = GameObject.Find("TMPInputPlayerName2").GetComponent<TMP_InputField>();
		InputPlayerName3 = GameObject.Find("TMPInputPlayerName3").GetComponent<TMP_InputField>();
		InputPlayerName4 = GameObject.Find("TMPInputPlayerName4").GetComponent<TMP_InputField>();
		CanvasNotify = GameObject.Find("CanvasNotify").GetComponent<Canvas>();
		TMPNotifyWords = GameObject.Find("TMPNotifyWords").GetComponent<TextMeshProUGUI>();
		CanvasDebug = GameObject.Find("CanvasDebug").GetComponent<Canvas>();
	}
    void Start() {
		// Menus start on the text camera, and "player" is selected only when a mode starts.
		CameraMgr.SwitchCamera("text"); 
		TMPIntroWords.text = LoadTextAsset("Intro");
		TMPDocWords.text = LoadTextAsset("Doc");
		TMPRegisterWords.text = LoadTextAsset("Register");
		TMPTeamWords.text = LoadTextAsset("Team");
		TMPDocWords.text = LoadTextAsset("Doc");
		TMPChooseWords.text = LoadTextAsset("Choose");
		TMPPauseWords.text = LoadTextAsset("Pause");
		TMPStatsWords.text = LoadTextAsset("Stats");
		TMPFeedbackWords.text = LoadTextAsset("Feedback");
	}
	/// <summary>
	/// Each key is compared exactly and case-sensitively by its own if, not else-if, so an unknown
	/// key does nothing.
	/// </summary>
	public void ButtonPushed(string btnCall) {
		if(btnCall == "Exit") { 
			Application.Quit();
		}
		// Registered users skip registration and go straight to the docs screen (4). Everyone else
		// goes to the register screen (2).
		if(btnCall == "PlayBall") {
			if(Security.REGISTERED) {
				CanvasChangeTo(4);
			} else {
				CanvasChangeTo(2); }
		}
		if(btnCall == "Register") {
			string eMsg;
			// Counts the fields that return the "~good~" marker. A failing field gets its message
			// written into its own input box, and both must pass (count 2) before anything is
			// sent.
			int validationPass = 0;
			string useEmail = InputEmail.text;
			eMsg = Security.ValidateEmail(useEmail);
			if(eMsg == "~good~") { validationPass++; } else { InputEmail.text = eMsg; }
			string usePwd = InputPassword.text;
			eMsg = Security.ValidatePassword(usePwd);
			if(eMsg == "~good~") { validationPass++; } else { InputPassword.text = eMsg; }
			if(validationPass == 2) {
				// WebStuff is never assigned in this class; its coroutines are static, so the call
				// needs no instance.
				StartCoroutine(WebStuff.Register(useEmail, usePwd));
				FileStuff.AppendLogFile("Sent to web - email: " + InputEmail.text);
				TMPWelcomeWords.text = LoadTextAsset("WelcomeUser");
				CanvasChangeTo(3);
			}
		}
		if(btnCall == "Later") { 
			TMPWelcomeWords.text = LoadTextAsset("WelcomeLater");
			CanvasChangeTo(3);
		}
		if(btnCall == "Proceed") { 
			CanvasChangeTo(4); }
		if(btnCall == "Instructions") { 
			TMPDocWords.text = LoadTextAsset("Instructions"); }
		if(btnCall == "Controls") { 
			TMPDocWords.text = LoadTextAsset("Controls"); }
		if(btnCall == "VictoryTips") { 
			TMPDocWords.text = LoadTextAsset("VictoryTips"); }
		// When the build has expired, a notice is shown instead of the game menu, and afterNotify
		// 1 makes its button return to the intro screen.
		if(btnCall == "Play" && !Security.EXPIRED) { 
			CanvasChangeTo(5); }
		else if(btnCall == "Play" && Security.EXPIRED) {
			TMPNotifyWords.text = "<br><br><br><br><br><br>"
			+"It appears this Beta program has expired. Download the latest "
			+"version at gridiron-game.example!";
			afterNotify = 1;
		    CanvasChangeTo(99); // NOTIFY
		}
		// Each practice or game key sets exactly one of the four mode flags, raises STARTGAME,
		// shows the scoreboard and play canvases (6) and switches to the player camera.
		if(btnCall == "PracticeO") {
			CanvasChangeTo(6);
			GameAI.PRACTICEOFFENSE = true;
            GameAI.PRACTICEDEFENSE = false;
            GameAI.PRACTICEGAME = false; 
            GameAI.PLAYGAME = false; 
            GameAI.STARTGAME = true;
        	CameraMgr.SwitchCamera("player");
		}
		if(btnCall == "PracticeD") {
			CanvasChangeTo(6);
			GameAI.PRACTICEOFFENSE = false;
            GameAI.PRACTICEDEFENSE = true;
            GameAI.PRACTICEGAME = false; 
            GameAI.PLAYGAME = false; 
            GameAI.STARTGAME = true;
        	CameraMgr.SwitchCamera("player");
		}
		// Unauthorized users stay on the choose screen (5), where CanvasChangeTo writes the
		// practice-only message.
		if(btnCall == "Scrimmage") {
			if(Security.AUTHORIZED) {
			    CanvasChangeTo(6);
				GameAI.PRACTICEOFFENSE = false;
	            GameAI.PRACTICEDEFENSE = false;
	            GameAI.PRACTICEGAME = true;
	            GameAI.PLAYGAME = false; 
	            GameAI.STARTGAME = true;
	        	CameraMgr.SwitchCamera("player");		
	        } else {
				CanvasChangeTo(5);
	        } 
		}
		if(btnCall == "Resume") {
			CameraMgr.SwitchCamera("player");
			CanvasChangeTo(6);
			// Play resumes as live if it was live or was paused mid-play. For example, INPLAY
			// false with PAUSEINPLAY true gives true.
			GameAI.INPLAY = GameAI.INPLAY || GameAI.PAUSEINPLAY;
			GameAI.PAUSE = false;
		}
		if(btnCall == "Docs") { 
			CameraMgr.SwitchCamera("text");
			CanvasChangeTo(4); }

		// Both keys lead to the feedback screen (9).
		if(btnCall == "ToggleStats" || btnCall == "NextGame") { 
			CameraMgr.SwitchCamera("text");
			CanvasChangeTo(9); }

		// Clears the league's stored season stats and reads them back before
		// GameStats.SeasonStats(0) runs. Screen 8 then also switches to the text camera.
		if(btnCall == "ClearSeason") { 
			FileStuff.ClearSeasonStats(GameAI.league);
			FileStuff.ReadSeasonStats(GameAI.league);
			GameStats.SeasonStats(0);
			CanvasChangeTo(8); }

		// ValidateFeedback runs first, and the coroutine is then given Security.userFeedback.
		// Sending happens only when the input box is not empty, and the feedback screen is shown
		// either way.
		if(btnCall == "SendFeedback") {
			string tmpSanitizedField = Security.ValidateFeedback(InputFeedback.text);
			Debug.Log("tmpSanitizedField " + tmpSanitizedField);
			Debug.Log("InputFeedback " + InputFeedback.text);
			if(!String.IsNullOrEmpty(InputFeedback.text)) {
				StartCoroutine(WebStuff.SendFeedback(Security.userFeedback)); 
				CameraMgr.SwitchCamera("text");
				TMPFeedbackWords.text = $"Thank you, we think. Your feedback " +
				    "should have been sent in this Beta version.";
				// Emptying the box means a second press with no new text sends nothing.
				InputFeedback.text = ""; 
			}
			CanvasChangeTo(9);
		}
		if(btnCall == "PlayAgain") { 
			CanvasChangeTo(5); }
		if(btnCall == "FBexit") { 
			Application.Quit();
		}
		// Each of the six names must pass ValidateName with the limits 1 and 12. Any failure puts
		// its message into that box and keeps the user on the team screen.
		if(btnCall == "TeamDone") { 
			string tmpSanitizedField;
			int validationPass = 0;		
			string tmpTeamName = InputTeamName.text;
			tmpSanitizedField = Security.ValidateName(tmpTeamName, 1, 12);
			if(tmpSanitizedField == "~good~") { validationPass++; } else {InputTeamName.text = tmpSanitizedField;}
			string tmpPlayerName0 = InputPlayerName0.text;
			tmpSanitizedField = Security.ValidateName(tmpPlayerName0, 1, 12);
			if(tmpSanitizedField == "~good~") { validationPass++; } else {InputPlayerName0.text = tmpSanitizedField;}
			string tmpPlayerName1 = InputPlayerName1.text;
			tmpSanitizedField = Security.ValidateName(tmpPlayerName1, 1, 12);
			if(tmpSanitizedField == "~good~") { validationPass++; } else {InputPlayerName1.text = tmpSanitizedField;}
			string tmpPlayerName2 = InputPlayerName2.text;
			tmpSanitizedField = Security.ValidateName(tmpPlayerName2, 1, 12);
			if(tmpSanitizedField == "~good~") { validationPass++; } else {InputPlayerName2.text = tmpSanitizedField;}
			string tmpPlayerName3 = InputPlayerName3.text;
			tmpSanitizedField = Security.ValidateName(tmpPlayerName3, 1, 12);
			if(tmpSanitizedField == "~good~") { validationPass++; } else {InputPlayerName3.text = tmpSanitizedField;}
			string tmpPlayerName4 = InputPlayerName4.text;
			tmpSanitizedField = Security.ValidateName(tmpPlayerName4, 1, 12);
			if(tmpSanitizedField == "~good~") { validationPass++; } else {InputPlayerName4.text = tmpSanitizedField;}						
			if(validationPass == 6) {
			    // The values saved are the original typed strings. Team.overridePlayerNames must
			    // have at least five slots.
			    Team.overrideTeamName = tmpTeamName;
			    Team.overridePlayerNames[0] = tmpPlayerName0;
			    Team.overridePlayerNames[1] = tmpPlayerName1;
			    Team.overridePlayerNames[2] = tmpPlayerName2;
			    Team.overridePlayerNames[3] = tmpPlayerName3;
			    Team.overridePlayerNames[4] = tmpPlayerName4;
			    // Overrides are written for the current league before the choose screen (5) opens.
			    Team.WriteOverrideNames(GameAI.league);
			    CanvasChangeTo(5);
			}
		}
		if(btnCall == "AfterNotify") { 
			CanvasChangeTo(afterNotify);
			CameraMgr.SwitchCamera("text");
		}
		// Restarts the game-stats upload, and afterNotify 5 sends the notify button on to the
		// choose screen.
		if(btnCall == "Retry") { 
			StartCoroutine(WebStuff.PostGameStats());
            TMPNotifyWords.text = "<br><br>Resending game results.";
			TMPNotifyWords.text = "<br><br>Please wait for screen to change automatically.";
			afterNotify = 5;		    
		}
	}
	/// <summary>
	/// Codes 100 and 101 only show or hide the debug canvas and leave every other canvas as it is.
	/// For any other code, each of screens 1 to 10 is on only when its number matches, and 6 turns
	/// on both scoreboard and play. A code such as 0 hides them all.
	/// </summary>
	public void CanvasChangeTo(int showCanvas) {
		if(showCanvas == 100) { 
			CanvasDebug.enabled = true;
			return;		
		} 
		if(showCanvas == 101) { 
			CanvasDebug.enabled = false;
			return;		
		} 		
		if(showCanvas == 1) {
	    		CanvasIntro.enabled = true;}
		    else {CanvasIntro.enabled = false;
		}
		if(showCanvas == 2) {
	    		CanvasRegister.enabled = true;}
		    else {CanvasRegister.enabled = false;
		}
		if(showCanvas == 3) {
	    		CanvasWelcome.enabled = true;}
		    else {CanvasWelcome.enabled = false;
		}
		if(showCanvas == 4) {
	    		CanvasDocs.enabled = true;}
		    else {CanvasDocs.enabled = false;
		}
		if(showCanvas == 5) {
	    		CanvasChooseGame.enabled = true;
		    // Only unauthorized users get this message. Authorized users see whatever TMPChooseMsg
		    // already holds.
		    if(!Security.AUTHORIZED)  {
		    	TMPChooseMsg.text = "As a non-registered user you may practice offense and defense.";
			}
	    }else {
				CanvasChooseGame.enabled = false;
	    }
		if(showCanvas == 6) {
	    		CanvasScoreboard.enabled = true;
	    		CanvasPlay.enabled = true;}
		    else {CanvasScoreboard.enabled = false;
		    	  CanvasPlay.enabled = false;
		}
		if(showCanvas == 7) {
	    		CanvasPause.enabled = true;}
		    else {CanvasPause.enabled = false;
		}
		if(showCanvas == 8) {
	    		CameraMgr.SwitchCamera("text");
	    		CanvasStats.enabled = true;}
		    else {CanvasStats.enabled = false;
		}
		if(showCanvas == 9) {
	    		CanvasFeedback.enabled = true;}
		    else {CanvasFeedback.enabled = false;
		}
		if(showCanvas == 10) {
	    		CanvasTeam.enabled = true;}
		    else {CanvasTeam.enabled = false;
		}
		// Screen 99 shows the notify canvas alone, since every other numbered screen was just
		// turned off.
		if(showCanvas == 99) {
			CanvasNotify.enabled = true;
			return; }			
		else {CanvasNotify.enabled = false; }
	}
	/// <summary>
	/// Loads Resources/TextFiles/&lt;fileName&gt;. A missing asset makes Load return null, and
	/// ToString then throws.
	/// </summary>
	static private string LoadTextAsset(string fileName) {
		return (Resources.Load<TextAsset>("TextFiles/"+fileName).ToString());
    }

}
