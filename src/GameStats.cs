/*
 * Keeps a football game's statistics in static arrays and turns play events into counts, yardage,
 * log lines and screen text. Per-player arrays use slots 0–4 for Friend players, 5–9 for Foe
 * players, and 10 and 11 for the Friend and Foe team totals. Two-slot arrays hold Friend at 0 and
 * Foe at 1. The LogStat overloads are the entry points: they update counters, pass gains to
 * RecordYardage, call SetPsych after a catch, and append text both to GameAI.displayAction and to
 * the game record through FileStuff. AccumulateTotals sums players into the team slots,
 * PreparePostData and SeasonStats format results, and ClearGameStats resets everything.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameStats : MonoBehaviour {

	/// <summary>
	/// LogStat uses the parsed player number directly as the index, so a numeric player string must
	/// be 0–11 or the increment throws IndexOutOfRangeException.
	/// </summary>
	public static int[] catches = new int[12];
	public static float[] catchYards = new float[12];
	public static int[] completes = new int[12];
	public static int[] deflections = new int[12];
	public static int[] forcedFumbles = new int[12];
	public static int[] incompletes = new int[12];
	public static int[] interceptions = new int[12];
	public static int[] intercepts = new int[12];
	public static float[] interceptReturnYards = new float[12];
	public static int[] passes = new int[12];
	public static float[] passYards = new float[12];
	public static int[] pickups = new int[12];
	public static float[] pickupAdvanceYards = new float[12];
	public static float[] pickupReturnYards = new float[12];
	public static int[] psych = new int[5];
	public static int[] runs = new int[12];
	public static float[] runYards = new float[12];
	/// <summary>
	/// SetPsych reads slots 1–4 and PsychClusterA copies slots 0–4, yet ClearGameStats resets this
	/// array along with the per-game ones.
	/// </summary>
	public static int[] seasonCatches = new int[12];
	public static int[] strips = new int[12];
	public static int[] tackles = new int[12];
	public static int[] touchdowns = new int[12];
	public static float[] yac = new float[12];

	/// <summary>
	/// RecordDrive increments drives before writing drivePoints[team, drives[team]], so column 0
	/// stays unused and columns 1–29 hold a team's drives.
	/// </summary>
	public static int[] drives = new int[2]; 
	public static float[,] drivePoints = new float[2,30];

	public static int[] groundings = new int[2];
	public static int[] lostOnDowns = new int[2];
	public static int[] ptsPenalties = new int[2];
	public static int[] safeties = new int[2];
	public static int[] turnovers = new int[2];

    /// <summary>
    /// nbr and nbrP are scratch values written by int.TryParse in LogStat. yardage keeps the last
    /// gain the three-argument LogStat computed. Methods with an nbr parameter hide the field.
    /// </summary>
    static int nbr = 10;
    static int nbrP = 10;
    static float yardage = 0;
	private static AudioMgr AudioMgr;
	private static GameObject Field;
	private static FileStuff FileStuff;
	private static string logAction;

    /// <summary>
    /// friendTotalYards and foeTotalYards grow during play inside RecordYardage. The Off/Def yard
    /// fields are only set by AccumulateTotals.
    /// </summary>
    public static float friendOffYards = 0;
    public static float friendDefYards = 0;
    public static float friendOffRating = 0;
    public static float friendDefRating = 0;
    public static float friendTotalYards = 0;

    public static float foeOffYards = 0;
    public static float foeDefYards = 0;
    public static float foeOffRating = 0;
    public static float foeDefRating = 0;
    public static float foeTotalYards = 0;

    /// <summary>
    /// The static LogStat methods use AudioMgr and FileStuff, which are only assigned here, so this
    /// Start must run before any stat is logged. The objects are looked up by the names "Field" and
    /// "AudioManager".
    /// </summary>
    void Start() {
        Field = GameObject.Find("Field");
        AudioMgr = GameObject.Find("AudioManager").GetComponent<AudioMgr>();
        FileStuff = Field.GetComponent<FileStuff>();
    }

    /// <summary>
    /// "hike" moves yardageStart to the line of scrimmage and sets the reason to run, so gains
    /// after the snap count as a run until a pass or pickup changes the reason.
    /// </summary>
    public static void LogStat(string action) {
		if (action == "hike") {
			GameAI.yardageStart = GameAI.lineOfScrimmage;
			GameAI.yardageReason = "run";
		}
		// Converts field x to a displayed yard line that folds past 40. For example, x 35 gives
		// 25, and x 65 gives 55, which folds to 40 − 15 = 25.
		float pyardline = GameAI.lineOfScrimmage - 10f;
		if (pyardline > 40f) {
			pyardline = 40f - (pyardline - 40f);
		}
		logAction = action + " at YL " + pyardline + "\n";
		// Each record line is the wall-clock time, "PC:" with the play-click count, two spaces,
		// then the text.
		FileStuff.AppendGameRecord(System.DateTime.Now.ToString("HH:mm:ss") + " PC:" + GameAI.playClicks + "  " + logAction);
		GameAI.displayAction = GameAI.displayAction + logAction;
    }
	/// <summary>
	/// The player string picks the branch: "EndOfGame" only writes the record, "Friend"/"Foe"
	/// update team counters and the display, and anything else must parse as a player number.
	/// </summary>
	public static void LogStat(string player, string action) {
		if (player == "EndOfGame") {
			FileStuff.AppendGameRecord(System.DateTime.Now.ToString("HH:mm:ss") + " PC:" + GameAI.playClicks + "  " + action);			
		} else if (player == "Friend" || player == "Foe") {
			// Only an action starting with "Out of bounds", or exactly "Touchback", counts as a
			// turnover. Unmatched team actions still reach the display text, but they are not
			// written to the game record.
			if (action.StartsWith("Out of bounds") || action == "Touchback") {
				if (player == "Friend") {
					GameStats.turnovers[0]++;
				} else if (player == "Foe") {
					GameStats.turnovers[1]++;
				}
			} else if (action == "Lost on downs") {
				if (player == "Friend") {
					GameStats.lostOnDowns[0]++;
				} else if (player == "Foe") {
					GameStats.lostOnDowns[1]++;
				}
			} else if (action == "safety") {
				if (player == "Friend") {
					GameStats.safeties[0]++;
				} else if (player == "Foe") {
					GameStats.safeties[1]++;
				}
			} else if (action == "ptsPenalty") {
				if (player == "Friend") {
					GameStats.ptsPenalties[0]++;
				} else if (player == "Foe") {
					GameStats.ptsPenalties[1]++;
				}
			}
			GameAI.displayAction = GameAI.displayAction + action + "\n";
		} else {
			// A player string that is neither a team name nor a number is dropped with no counter
			// change and no log line.
			if (!int.TryParse(player, out nbr)) {
				return;
			}
			// Each action bumps at most one of these counters. Any other action, such as a custom
			// string, is still logged with the player number.
			if (action == "deflection") {
				GameStats.deflections[nbr]++;
			}
			if (action == "forcedFumble") {
				GameStats.forcedFumbles[nbr]++;
			}
			if (action == "incomplete") {
				GameStats.incompletes[nbr]++;
			}
			if (action == "tackle") {
				GameStats.tackles[nbr]++;
			}
			logAction = "Player " + nbr + " " + action + "\n";
			FileStuff.AppendGameRecord(System.DateTime.Now.ToString("HH:mm:ss") + " PC:" + GameAI.playClicks + "  " + logAction);
			GameAI.displayAction = GameAI.displayAction + logAction;
		}
	}
	public static void LogStat(string player, string action, float footballX) {
		if (GameAI.teamWithBall == "Friend") {
			// Friend advances toward lower x, so its gain is start minus ball x: a start of 50 and
			// a ball at 42 give 8. Foe is mirrored. If neither team has the ball, yardage keeps
			// its previous value.
			yardage = Mathf.Round(GameAI.yardageStart - footballX);	
	    }

		if (GameAI.teamWithBall == "Foe") {
			yardage = Mathf.Round(footballX - GameAI.yardageStart);
	      }

	    // On a touchdown, the part of the run past the goal line is removed. For example, Friend
	    // from 30 to x 5 with goalLineN 10 gives 25 − 5 = 20.
	    if (GameAI.POSSESSIONTOUCHDOWN) {
			if (footballX < GameAI.goalLineN) {
				yardage = yardage - Mathf.Round(GameAI.goalLineN - footballX);
			}
			else if (footballX > GameAI.goalLineS) {
				yardage = yardage - Mathf.Round(footballX - GameAI.goalLineS);
			}
      	}

        // yardage is already updated before this check, but a non-numeric player returns without
        // counting or logging anything.
        if (!int.TryParse(player, out nbr)) {
            return;
        }

        if (action == "pass")	{
            AudioMgr.AudioPlay("pass");
            GameStats.passes[nbr]++;
            if (nbr < 5) {
                GameStats.passes[10]++;
            }
            else {
				GameStats.passes[11]++;
            }
           	if (GameAI.FIRSTADVANCE) {
           		RecordYardage(nbr, yardage, action);
				GameAI.yardageStart = footballX;
			} else {
				GameAI.yardageStart = GameAI.lineOfScrimmage;
			}
			GameAI.yardageReason = "pass";
		}					

		if (action == "touchdown") {
			AudioMgr.AudioPlay("touchdown");
			GameStats.touchdowns[nbr]++;
			GameAI.displayAction = GameAI.displayAction + "Touchdown total is " + GameStats.touchdowns[nbr] + "\n";

			// This early return also skips the yard-line log at the end of the method, so a pickup
			// touchdown run writes no "Player n touchdown" line.
			if (GameAI.POSSESSIONTOUCHDOWN && GameAI.yardageReason == "run") {
				return; // do not add yardage for pickup TD run
			}
			RecordYardage(nbr, yardage, action);
		}

		// A tackle credits the gain to whatever bucket yardageReason names. If the reason is still
		// "pass", no bucket matches and only the display line is written.
		if (action == "tackled")
        {
			RecordYardage(nbr, yardage, GameAI.yardageReason);
        }

        // The same yardage is credited twice: to the receiver as catch yards, and to the passer
        // (if GameAI.passer parses) as passed yards along with a completion.
        if (action == "catch") {
			AudioMgr.AudioPlay("catch");
			catches[nbr]++;
			seasonCatches[nbr]++;
			RecordYardage(nbr, yardage, action);
			if (nbr < 5) {
				catches[10]++;
			}
			else {
				catches[11]++;
			}
			if (int.TryParse(GameAI.passer, out nbrP)) {
				RecordYardage(nbrP, yardage, "passed");
            	completes[nbrP]++;
            }
			string sps = "P" + nbr + " caught ball for " + yardage + " yards.";
			SetPsych(nbr);
			FileStuff.WritePassStats(sps);
		}

		if (action == "intercept") {
			AudioMgr.AudioPlay("catch");
			intercepts[nbr]++;
			// The parse result is ignored. On failure TryParse sets nbrP to 0, so slot 0 is
			// charged the interception.
			int.TryParse(GameAI.passer, out nbrP);
			interceptions[nbrP]++;
			// Team slots are crossed: a Foe player (5–9) intercepting is a thrown interception for
			// Friend (interceptions[10]) and an intercept for Foe (intercepts[11]), and the
			// reverse for Friend.
			if (nbr > 4) {
				interceptions[10]++;
				intercepts[11]++;
			}
			else {
				interceptions[11]++;
				intercepts[10]++;
			}
			GameAI.splash = "Interception !";
            GameAI.SPLASHSCREEN = true;
		}

		if (action == "pickup") {
			pickups[nbr]++;
			GameAI.yardageStart = footballX;
			// The recovering player's GameObject tag is compared with the team on offense. An
			// own-team recovery credits the gain so far as pickup advance and continues as a run.
			// A recovery by the other side sets puRet, so the later tackle goes to
			// pickupReturnYards. yardage was computed earlier from the old start.
			if (GameAI.onOffense == GameAI.playerObjects[nbr.ToString()].tag)
            {
				GameAI.yardageReason = "run";
				RecordYardage(nbr, yardage, "puAdv");
			} else 
            {
				GameAI.yardageReason = "puRet";
			}
		}

		float pyardline = footballX - 10f;
		if (pyardline > 40f) {
			pyardline = 40f - (pyardline - 40f);
		}
		logAction = "Player " + nbr + " " + action + " at yardline " + pyardline + "\n";
		FileStuff.AppendGameRecord(System.DateTime.Now.ToString("HH:mm:ss") + " PC:" + GameAI.playClicks + "  " + logAction);
		GameAI.displayAction = GameAI.displayAction + logAction;

	}

	public static void ShowCounts(int nbr)
    {
    }
	
	/// <summary>
	/// Adds yardage to one bucket chosen by reason, feeds the team running totals, and echoes the
	/// result to the display.
	/// </summary>
	static void RecordYardage(int nbr, float yardage, string reason) {
        float yards = 0;
        // "pass" and "touchdown" are resolved to the current yardageReason. For example, a
        // touchdown while the reason is run adds to runs and runYards.
        if (reason == "pass") {
			reason = GameAI.yardageReason;
		}
		if (reason == "touchdown") {
			reason = GameAI.yardageReason;
		}
		// Only run, yac, catch and puAdv add to yards. passed, puRet and intRet update player
		// arrays only, so a completion reaches the team total once, through the receiver's catch.
		if (reason == "run") {
			GameStats.runs[nbr]++;
			runYards[nbr]  = runYards[nbr] + yardage;
            yards += yardage;
        }
		if (reason == "yac") {
			yac[nbr] = yac[nbr] + yardage;
            yards += yardage;
        }
		if (reason == "catch") {
			catchYards[nbr] = catchYards[nbr] + yardage;
            yards += yardage;
        }
		if (reason == "passed") {
			passYards[nbr] = passYards[nbr] + yardage;
        }
		if (reason == "puRet") {
			pickupReturnYards[nbr] = pickupReturnYards[nbr] + yardage;
        }
		if (reason == "puAdv") {
			pickupAdvanceYards[nbr] = pickupAdvanceYards[nbr] + yardage;
            yards += yardage;
        }
		if (reason == "intRet") {
			interceptReturnYards[nbr] = interceptReturnYards[nbr] + yardage;
        }

        // A reason matching no bucket, such as possTD, leaves yards at 0, so the team totals do
        // not change.
        if (nbr <= 4 && reason != "possTD")
        { // nbr 0..4 friendly
            friendTotalYards += yards;
        } else if (nbr  > 4 && reason != "possTd")
        {
            foeTotalYards += yards;
        }

        if (reason == "possTD") {
            return;
        }
        GameAI.displayAction = GameAI.displayAction + "***** Player " + nbr + " " + reason + " " + yardage + " yds\n";
    }
    public static void SetPsych(int nbr)
    {
        
        // Only a catch by Friend players 1–4 recomputes psych. Player 0 and Foe players return at
        // once.
        if(nbr == 0 || nbr > 4)
        {
            return;
        }
        int seasonCatchMax = 0;
        for (int i = 1; i <= 4; i++)
        {
            int scs = seasonCatches[i];
            if (scs > seasonCatchMax)
            {
                seasonCatchMax = scs;
            }
        }
        // all players get a bump except best receivers
        for (int i = 1; i <= 4; i++)
        {
            // psych is the gap to the season-catch leader minus one, floored at 0. For example,
            // catches 3, 5, 1, 5 give a max of 5, gaps 2, 0, 4, 0, and psych values 1, 0, 3, 0.
            int psychInc = seasonCatchMax - seasonCatches[i];
            if (psychInc > 1)
            {
                GameAI.playerObjects[i.ToString()].GetComponent<PlayerTU>().psych = psychInc - 1;
            } else
            {
                GameAI.playerObjects[i.ToString()].GetComponent<PlayerTU>().psych = 0;
            }
        }  
    }

    public static string PreparePostData()
    {
        // Builds one comma-separated line: league, H or A for whether Friend is home, both team
        // names with scores, then player 0's counters.
        string postData = GameAI.league + ",";
        if (GameAI.whoIsHome == "Friend") {
            postData += "H";
        }
        else {
            postData += "A";
        }
        postData += "," + GameAI.teamFriend + "," + GameAI.scoreFriend;
        postData += "," + GameAI.teamFoe + "," + GameAI.scoreFoe;
        // Field order here is the format a reader of this line depends on. Only slot 0 is sent, in
        // the same order the arrays are declared.
        postData += "," + catches[0];
        postData += "," + catchYards[0];
        postData += "," + completes[0];
        postData += "," + deflections[0];
        postData += "," + forcedFumbles[0];
        postData += "," + incompletes[0];
        postData += "," + interceptions[0];
        postData += "," + intercepts[0];
        postData += "," + interceptReturnYards[0];
        postData += "," + passes[0];
        postData += "," + passYards[0];
        postData += "," + pickups[0];
        postData += "," + pickupAdvanceYards[0];
        postData += "," + pickupReturnYards[0];
        postData += "," + runs[0];
        postData += "," + runYards[0];
        postData += "," + strips[0];
        postData += "," + tackles[0];
        postData += "," + touchdowns[0];
        postData += "," + yac[0];
        return postData;
    }

    /// <summary>
    /// The other team-slot fields are added onto their current values, so calling this twice
    /// without ClearGameStats doubles them.
    /// </summary>
    public static void AccumulateTotals()
    {
        // LogStat already counts passes, catches and interceptions in the team slots, so those
        // are summed from the players afresh.
        passes[10] = passes[11] = catches[10] = catches[11] = 0;
        interceptions[10] = interceptions[11] = intercepts[10] = intercepts[11] = 0;
        for (int i = 0; i <= 4; i++)
        {
            catches[10] += catches[i];
            catchYards[10] += catchYards[i];
            completes[10] += completes[i];
            deflections[10] += deflections[i];
            forcedFumbles[10] += forcedFumbles[i];
            incompletes[10] += incompletes[i];
            interceptions[10] += interceptions[i];
            intercepts[10] += intercepts[i];
            interceptReturnYards[10] += interceptReturnYards[i];
            passes[10] += passes[i];
            passYards[10] += passYards[i];
            pickups[10] += pickups[i];
            pickupAdvanceYards[10] += pickupAdvanceYards[i];
            pickupReturnYards[10] += pickupReturnYards[i];
            runs[10] += runs[i];
            runYards[10] += runYards[i];
            strips[10] += strips[i];
            tackles[10] += tackles[i];
            touchdowns[10] += touchdowns[i];
            yac[10] += yac[i];
        }

        // Defensive yards are interception and pickup returns. Offensive yards are pass,
        // pickup-advance, run and yac yards, and catchYards is not included.
        friendDefYards = interceptReturnYards[10] + pickupReturnYards[10];
        friendOffYards = passYards[10] + pickupAdvanceYards[10] + runYards[10] + yac[10];
        friendDefRating = DefenseRating();
        friendOffRating = OffenseRating();

        for (int i = 5; i <= 9; i++)
        {
            catches[11] += catches[i];
            catchYards[11] += catchYards[i];
            completes[11] += completes[i];
            deflections[11] += deflections[i];
            forcedFumbles[11] += forcedFumbles[i];
            incompletes[11] += incompletes[i];
            interceptions[11] += interceptions[i];
            intercepts[11] += intercepts[i];
            interceptReturnYards[11] += interceptReturnYards[i];
            passes[11] += passes[i];
            passYards[11] += passYards[i];
            pickups[11] += pickups[i];
            pickupAdvanceYards[11] += pickupAdvanceYards[i];
            pickupReturnYards[11] += pickupReturnYards[i];
            runs[11] += runs[i];
            runYards[11] += runYards[i];
            strips[11] += strips[i];
            tackles[11] += tackles[i];
            touchdowns[11] += touchdowns[i];
            yac[11] += yac[i];
        }
        foeDefYards = interceptReturnYards[11] + pickupReturnYards[11];
        foeOffYards = passYards[11] + pickupAdvanceYards[11] + runYards[11] + yac[11];
    }

    public static float DefenseRating()
    {
        float rating = 0;
        return rating;
    }
    public static float OffenseRating()
    {
        float rating = 0;
		return rating;
    }
    /// <summary>
    /// The drive rating is the percent of the distance to goal that was covered. For example,
    /// Friend from 70 to 40 with goalLineN 10 gives 30 / 60 * 100 = 50. A start on the goal line
    /// divides by zero. A Foe drive goes toward higher x, so its distance counts the other way.
    /// </summary>
    public static void RecordDrive(string driveTeam, float start, float end)
    {
        // distance is positive when x decreases. For Foe it is negated: start 30, end 60 and
        // goalLineS 90 give 30 / 60 * 100 = 50.
        float distance = start - end;
        float totalField = 0;
        float pctDrive = 0;
        if (driveTeam == "Friend")
        {
            drives[0]++;
            totalField = start - GameAI.goalLineN;
            pctDrive = distance / totalField * 100f;
            drivePoints[0, drives[0]] = pctDrive;
        } else
        {
            drives[1]++;
            totalField = GameAI.goalLineS - start;
            pctDrive = -distance / totalField * 100f;
            drivePoints[1, drives[1]] = pctDrive;
        }

        GameAI.displayAction = GameAI.displayAction + driveTeam + "drive Rating " + pctDrive + " from start " + start + " to end " + end + "\n";

    }
	public static void ClearGameStats() {
		// Fresh arrays replace the old ones, so any reference held elsewhere keeps the old values.
		// seasonCatches is reset too, while nbr, yardage and logAction are left untouched.
		GameStats.catches = new int[12];
		GameStats.catchYards = new float[12];
		GameStats.completes = new int[12];
		GameStats.deflections = new int[12];
		GameStats.forcedFumbles = new int[12];
		GameStats.incompletes = new int[12];
		GameStats.interceptions = new int[12];
		GameStats.intercepts = new int[12];
		GameStats.interceptReturnYards = new float[12];
		GameStats.passes = new int[12];
		GameStats.passYards = new float[12];
    	GameStats.pickups = new int[12];
		GameStats.pickupAdvanceYards = new float[12];
		GameStats.pickupReturnYards = new float[12];
		GameStats.psych = new int[5];
		GameStats.runs = new int[12];
		GameStats.runYards = new float[12];
		GameStats.seasonCatches = new int[12];
		GameStats.strips = new int[12];
		GameStats.tackles = new int[12];
		GameStats.touchdowns = new int[12];
		GameStats.yac = new float[12];
		GameStats.drives = new int[2];
		GameStats.drivePoints = new float[2,30];

		GameStats.groundings = new int[2];
		GameStats.lostOnDowns = new int[2];
		GameStats.ptsPenalties = new int[2];
		GameStats.safeties = new int[2];
		GameStats.turnovers = new int[2];

        GameStats.friendOffYards = 0;
        GameStats.friendDefYards = 0;
        GameStats.friendOffRating = 0;
        GameStats.friendDefRating = 0;
        GameStats.friendTotalYards = 0;

        GameStats.foeOffYards = 0;
        GameStats.foeDefYards = 0;
        GameStats.foeOffRating = 0;
        GameStats.foeDefRating = 0;
        GameStats.foeTotalYards = 0;

    }

    public static void SeasonStats(int gameNbr)
    {
        // Rebuilds the whole statistics text each call, using TextMeshPro <br> tags as line
        // breaks.
        CanvasMgr.TMPstatistics.text = "<br>";
        // From game 10 on, the table is headed "Season Completed".
        if (gameNbr >= 10)
        {
            CanvasMgr.TMPstatistics.text = "<br>Season Completed<br>";
        } 
        CanvasMgr.TMPstatistics.text += "<br>Team  " + "\t" + "W" + "  " + "L" + "   " + "T" + "\t " + "PF" + "      " + "PA" + "\t\t" + "Last Game";

        string padding = "";
        int padlen = 0;
        // One row per team for six teams. leagueRecords columns 1–3 fill W, L and T, 4 and 5 fill
        // PF and PA, and 6 and 7 fill Last Game.
        for (int i = 0; i < 6; i++)
        {
            CanvasMgr.TMPstatistics.text += "<br>" + Team.leagueNames[i];
            // pad the team name
            padlen = 10 - Team.leagueNames[i].Length;
            for (int j = 0; j < padlen; j++)
            {
                CanvasMgr.TMPstatistics.text += " ";
            }
            CanvasMgr.TMPstatistics.text += " " + "\t" + Team.leagueRecords[i, 1] + " - " + Team.leagueRecords[i, 2] + " - " + Team.leagueRecords[i, 3];
            // pad it
            padding = "";
            // Points are right-aligned with two spaces per missing digit: 7 gets four spaces, 42
            // gets two, and 123 gets none.
            if (Team.leagueRecords[i, 4] < 10)
            {
                padding += "  ";
            }
            if (Team.leagueRecords[i, 4] < 100)
            {
                padding += "  ";
            }
            CanvasMgr.TMPstatistics.text += "\t" + padding + Team.leagueRecords[i, 4];
            // pad it
            padding = "";
            if (Team.leagueRecords[i, 5] < 10)
            {
                padding += "  ";
            }
            if (Team.leagueRecords[i, 5] < 100)
            {
                padding += "  ";
            }
            CanvasMgr.TMPstatistics.text += " - " + padding + Team.leagueRecords[i, 5];
            CanvasMgr.TMPstatistics.text += "\t" + "\t" + Team.leagueRecords[i, 6] + " - " + Team.leagueRecords[i, 7];
        }
        // Above 99, the same six rows are appended again with fixed tabs and no number padding.
        if (gameNbr > 99)
        {
            CanvasMgr.TMPstatistics.text += "<br>" + Team.leagueNames[0] + " \t" + Team.leagueRecords[0, 1] + " - " + Team.leagueRecords[0, 2] + " - " + Team.leagueRecords[0, 3] + "\t" + Team.leagueRecords[0, 4] + " - " + Team.leagueRecords[0, 5] + "\t" + "\t" + Team.leagueRecords[0, 6] + " - " + Team.leagueRecords[0, 7];
            CanvasMgr.TMPstatistics.text += "<br>" + Team.leagueNames[1] + "   \t" + Team.leagueRecords[1, 1] + " - " + Team.leagueRecords[1, 2] + " - " + Team.leagueRecords[1, 3] + "\t" + Team.leagueRecords[1, 4] + " - " + Team.leagueRecords[1, 5] + "\t" + "\t" + Team.leagueRecords[1, 6] + " - " + Team.leagueRecords[1, 7];
            CanvasMgr.TMPstatistics.text += "<br>" + Team.leagueNames[2] + " \t" + Team.leagueRecords[2, 1] + " - " + Team.leagueRecords[2, 2] + " - " + Team.leagueRecords[2, 3] + "\t" + Team.leagueRecords[2, 4] + " - " + Team.leagueRecords[2, 5] + "\t" + "\t" + Team.leagueRecords[2, 6] + " - " + Team.leagueRecords[2, 7];
            CanvasMgr.TMPstatistics.text += "<br>" + Team.leagueNames[3] + " \t" + Team.leagueRecords[3, 1] + " - " + Team.leagueRecords[3, 2] + " - " + Team.leagueRecords[3, 3] + "\t" + Team.leagueRecords[3, 4] + " - " + Team.leagueRecords[3, 5] + "\t" + "\t" + Team.leagueRecords[3, 6] + " - " + Team.leagueRecords[3, 7];
            CanvasMgr.TMPstatistics.text += "<br>" + Team.leagueNames[4] + " \t" + Team.leagueRecords[4, 1] + " - " + Team.leagueRecords[4, 2] + " - " + Team.leagueRecords[4, 3] + "\t" + Team.leagueRecords[4, 4] + " - " + Team.leagueRecords[4, 5] + "\t" + "\t" + Team.leagueRecords[4, 6] + " - " + Team.leagueRecords[4, 7];
            CanvasMgr.TMPstatistics.text += "<br>" + Team.leagueNames[5] + " \t" + Team.leagueRecords[5, 1] + " - " + Team.leagueRecords[5, 2] + " - " + Team.leagueRecords[5, 3] + "\t" + Team.leagueRecords[5, 4] + " - " + Team.leagueRecords[5, 5] + "\t" + "\t" + Team.leagueRecords[5, 6] + " - " + Team.leagueRecords[5, 7];
        }
    }
}

/// <summary>
/// Serializable so the season-catch snapshot can be stored with Unity's serializer.
/// </summary>
[System.Serializable]
public class PsychClusterA {
	public int[] seasonCatches;

    /// <summary>
    /// Copies player slots 0–4 into a new array when constructed, so later catches do not change an
    /// existing snapshot.
    /// </summary>
    public PsychClusterA()
    {
		seasonCatches = new int[5];
		seasonCatches[0] = GameStats.seasonCatches[0];
		seasonCatches[1] = GameStats.seasonCatches[1];
		seasonCatches[2] = GameStats.seasonCatches[2];
		seasonCatches[3] = GameStats.seasonCatches[3];
		seasonCatches[4] = GameStats.seasonCatches[4];
	}
}

/// <summary>
/// League B's snapshot of season catches, taken as PsychClusterA takes league A's.
/// </summary>
[System.Serializable]
public class PsychClusterB : PsychClusterA {
}

/// <summary>
/// League C's snapshot of season catches, taken as PsychClusterA takes league A's.
/// </summary>
[System.Serializable]
public class PsychClusterC : PsychClusterA {
}
