/*
 * Loads and saves the game's local files: a text game log, a game record, pass stats, per-league
 * season stats, binary team-stats and ClusterA files, plus two read-only text assets for players
 * and schedules. Start builds every path under Application.persistentDataPath and recreates the
 * log, so the static path-based methods rely on Start having run first. Until then the paths are
 * null, File.Exists returns false, and AppendLogFile does nothing. Season results are written by
 * WriteSeasonStats as comma-separated integer rows, and ReadSeasonStats totals them into
 * Team.leagueRecords and GameStats.seasonCatches. Binary reads go through SaveBinder, and
 * ReadClusterA copies its fields into Security.
 */
using UnityEngine.Networking;
using UnityEngine.UI;
using UnityEngine;
using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using TMPro;

public class FileStuff : MonoBehaviour 
{
    /// <summary>
    /// Found in Awake, which Unity runs before Start, so Start can use it to switch canvases.
    /// </summary>
    private CanvasMgr CanvasMgr;
    /// <summary>
    /// These three statics are overwritten for each matching row in ReadPlayers; they keep whatever
    /// component was set last.
    /// </summary>
    static PlayerAI PlayerXai;
    static PlayerTU PlayerTU;
    static PlayerUU PlayerUU;
    static string passStatsPath;
    static string licensePath;
    static string pathClusterA;
    static string gameLogPath;
    static string gameRecordPath;

    //***************************************************
    // Only lets the saved class and simple values be read back
    //***************************************************
    private sealed class SaveBinder : SerializationBinder
    {
        /// <summary>
        /// The one non-simple type the stream may contain; it is matched by full name only,
        /// whatever assembly name the stream records.
        /// </summary>
        private readonly Type expected;

        public SaveBinder(Type expected)
        {
            this.expected = expected;
        }

        /// <summary>
        /// Returns the expected type on a name match. Otherwise it resolves the name, strips any
        /// array ranks, and allows only primitives, string, decimal, DateTime or arrays of them;
        /// any other type throws.
        /// </summary>
        public override Type BindToType(string assemblyName, string typeName)
        {
            if (typeName == expected.FullName)
            {
                return expected;
            }

            // Type.GetType returns null for a name it cannot resolve, so element stays null and
            // the throw below is reached.
            Type type = Type.GetType(typeName + ", " + assemblyName);
            Type element = type;
            // Unwraps nested arrays such as int[][] down to int, so an array is judged by its
            // element type.
            while (element != null && element.IsArray)
            {
                element = element.GetElementType();
            }

            if (element != null && (element.IsPrimitive || element == typeof(string) || element == typeof(decimal) || element == typeof(DateTime)))
            {
                return type;
            }

            // Throwing stops BinaryFormatter.Deserialize, so the caller gets an exception instead
            // of a partly built object.
            throw new SerializationException("Unexpected type in save file: " + typeName);
        }
    }

    void Awake()
    {
         CanvasMgr = GameObject.Find("CommonMgr").GetComponent<CanvasMgr>();
    }

    void Start()
    {
        // These paths must be set before CreateLogFile and before any other static method here
        // that reads them.
        passStatsPath = Application.persistentDataPath + "/PassStats.txt";
        pathClusterA = Application.persistentDataPath + "/ClusterA";
        gameLogPath = Application.persistentDataPath + "/GameLog.txt";
        gameRecordPath = Application.persistentDataPath + "/GameRecord.txt";
        CreateLogFile();


        //***************************************************
        // Read Cluster A 
        //***************************************************

        string status = ReadClusterA();
        // ReadClusterA returns "present" only when the ClusterA file existed and was read.
        if (status == "present")
        {
            Security.REGISTERED = true;
            // This overrides the level and daysLeft values that ReadClusterA just copied from the
            // file.
            Security.level = 0;
            Security.daysLeft = 0;
            StartCoroutine(WebStuff.CheckUserAuthorization());

        }

        // Runs whether or not the ClusterA file was found.
        CanvasMgr.CanvasChangeTo(1);
    }

    //***************************************************
    // Start Game Log
    //***************************************************
    public static void CreateLogFile()
        {

            // Deleting first means each session starts a fresh log that holds only this header
            // line.
            if (File.Exists(gameLogPath))
             {
            File.Delete(gameLogPath);
             }

            // Uses the local culture's default date format; the newline ends the header so
            // appended entries start on their own line.
            string stuff = "Game Log " + DateTime.Now.ToString() + "\n"; 
            StreamWriter sw = new StreamWriter(gameLogPath);
            sw.Write(stuff);  
            sw.Close();
    }

    //***************************************************
    // Read Log && Show
    //***************************************************
    
    public static string ReadLogFile()
    {
        // Returned as-is when the log does not exist, so callers always get displayable text.
        string logText = "Log file not found.";
      
        if (File.Exists(gameLogPath))
        {
            StreamReader sr = new StreamReader(gameLogPath);
            logText = sr.ReadToEnd();
            sr.Close();
        }
        return logText;   
    }

    //***************************************************
    // Append to Log File
    //***************************************************
    public static void AppendLogFile(string inputLine)
    {
        // Only appends to an existing log; if CreateLogFile has not run, the line is dropped and
        // no file is created.
        if (File.Exists(gameLogPath))
        {
            StreamWriter sr = new StreamWriter(gameLogPath, true);
            string stuff = inputLine + "\n";
            sr.Write(stuff);
            sr.Close();
        }   
    }

    //***************************************************
    // Create Game Record File
    //***************************************************
    public static void CreateGameRecord(string homeTeam, string awayTeam)
    {
        // WriteAllText replaces any earlier record, so each call starts a new record for one game.
        string stuff = "Game Record - " + DateTime.Now.ToString("yyyy MMMM dd  HH:mm:ss");
        File.WriteAllText(gameRecordPath, stuff);

        // The leading newline puts the teams on a second line, and the text ends without a
        // newline.
        stuff = "\nHome: " + homeTeam + " Away: " + awayTeam;
        File.AppendAllText(gameRecordPath, stuff);

    }
    //***************************************************
    // Append to Record File
    //***************************************************
    public static void AppendGameRecord(string data)
    {
        // This text is always added, making the file longer over time
        // if it is not deleted.
        
         using (TextWriter tw = new StreamWriter(gameRecordPath, true)) {
            // Appending creates the file if it does not exist, so this works even without
            // CreateGameRecord.
            tw.WriteLine(data);
            tw.Close();
        }
    }

    public static void WritePassStats(string data)
    {
        // Appends one line per call; nothing in this class clears this file.
        using (TextWriter tw = new StreamWriter(passStatsPath, true)) {
            tw.WriteLine(data);
            tw.Close();
        }
    }



    //***************************************************
    // Read League File
    //***************************************************
    public static void ReadPlayers(string league, string teamFriend, string teamFoe)
        {     
            // Each row holds the league, team number, player key and then the stat columns parsed
            // below; rows for other leagues or teams are skipped.
            var textFile = Resources.Load<TextAsset>("TeamFiles/Players");
            foreach (string line in textFile.text.Split('\n'))
            {
                var fields = line.Split(',');
                // A blank line splits to a single empty field, so this check fails before
                // fields[1] is read, unless league is itself empty.
                if (fields[0] == league)
                {
                    if (fields[1] == teamFriend || fields[1] == teamFoe)
                    {
                    // Must be a key in GameAI.playerObjects, otherwise the dictionary lookup
                    // throws.
                    string playerKey = fields[2];

                    // Team 
                    PlayerTU = GameAI.playerObjects[playerKey].GetComponent<PlayerTU>();
                    // The team column is read as an int here, although it was compared as text
                    // above.
                    PlayerTU.teamNbr = int.Parse(fields[1]);
                    PlayerTU.playerPOS = fields[3];
                    PlayerTU.playerName = fields[4];
                    PlayerTU.robot = fields[5];
                    PlayerTU.typeTU = fields[6];

                    PlayerTU.speedMaxF = float.Parse(fields[7]);
                    PlayerTU.speedMaxR = float.Parse(fields[8]);
                    PlayerTU.acceleration = float.Parse(fields[9]);
                    PlayerTU.deceleration = float.Parse(fields[10]);  
                    
                    PlayerTU.cutDegreeForSpeed = float.Parse(fields[11]);
                    PlayerTU.cutDegreeForForward = float.Parse(fields[12]);
                    PlayerTU.cutLoss = float.Parse(fields[13]);
                    PlayerTU.rotateSpeed = float.Parse(fields[14]);
                    PlayerTU.stopDist = float.Parse(fields[15]);
                    PlayerTU.carryReduction = float.Parse(fields[16]);
                    // Column 17 packs two one-digit values with one character between them; for a
                    // value like "3x5", rush is 3 and time is 5.
                    PlayerTU.adrenalineRush = float.Parse(fields[17].Substring(0, 1));
                    PlayerTU.adrenalineTime = float.Parse(fields[17].Substring(2, 1));     
                    // Column 18 packs two two-digit values with one character between them, each
                    // scaled by 0.1; "12x34" gives reactO 1.2 and reactD 3.4.
                    PlayerTU.reactO = float.Parse(fields[18].Substring(0,2)) * .1f;    
                    PlayerTU.reactD = float.Parse(fields[18].Substring(3,2)) * .1f; 

                    // AI
                    PlayerXai = GameAI.playerObjects[playerKey].GetComponent<PlayerAI>();
                    // Each AI column packs fixed-width values with one separator character between
                    // them; column 20 reads characters 0-1, 3, 5, 7-8 and 10-11.
                    PlayerXai.passPadFront = float.Parse(fields[19].Substring(0,2));
                    PlayerXai.passPadBack = float.Parse(fields[19].Substring(3,2));
                    PlayerXai.passToBreakawayPct = float.Parse(fields[20].Substring(0,2));
                    PlayerXai.passToBreakawayMin = float.Parse(fields[20].Substring(3,1));
                    PlayerXai.passToBreakawayNow = float.Parse(fields[20].Substring(5,1));
                    PlayerXai.passToDeepestPct = float.Parse(fields[20].Substring(7,2));
                    PlayerXai.passToMostOpenPct = float.Parse(fields[20].Substring(10,2));
                    PlayerXai.passAimAvoidPct = float.Parse(fields[21].Substring(0,2));
                    PlayerXai.passLeadMax = float.Parse(fields[21].Substring(3,1));
                    PlayerXai.PassAimComebackPad = float.Parse(fields[21].Substring(5,1));

                    // User
                    PlayerUU = GameAI.playerObjects[playerKey].GetComponentInChildren<PlayerUU>();
                    // PlayerUU is looked up with GetComponentInChildren, so it may sit on a child
                    // object, unlike the two components above.
                    PlayerUU.howHanded = fields[22];
                    PlayerUU.hands = int.Parse(fields[23]);
                    PlayerUU.secBeforePass = float.Parse(fields[24]);
                    PlayerUU.passAccuracy = float.Parse(fields[25]);
                    PlayerUU.UUreact = float.Parse(fields[26]);


                    }
                }     
            }
        }
   
    //***************************************************
    // Read File
    //***************************************************
    public static int ReadSeasonStats(string league)
        {

            // Counts rows whose second column is 0, which WriteSeasonStats writes once per game
            // for the friendly team.
            int recordCnt = 0;
            string fileName = "/SeasonStats" + league + ".txt"; 
            string path = Application.persistentDataPath + fileName;
            if (File.Exists(path))
            {
                // Reset only when the file exists; the first index is the team number in column 1,
                // so it must be 0 to 5, and each row has 19 totals.
                Team.leagueRecords = new int[6,19];   // 19 records
                StreamReader sr = new StreamReader(path);
                string line;
                while ((line = sr.ReadLine()) != null) 
                {
                // int.Parse on each field means a blank line or any non-integer value throws
                // FormatException.
                int[] fields = Array.ConvertAll(line.Split(','), int.Parse);

                int gameNbr = fields[1];
                
                // These totals are added to GameStats.seasonCatches without clearing it first, so
                // a second call doubles them.
                if (gameNbr == 0)
                {
                    recordCnt = recordCnt + 1;
                    GameStats.seasonCatches[5] += fields[12];
                    GameStats.seasonCatches[6] += fields[13];
                    GameStats.seasonCatches[7] += fields[14];
                    GameStats.seasonCatches[8] += fields[15];
                    GameStats.seasonCatches[9] += fields[16];                 
                }

                int friendScore = fields[4];
                int foeScore = fields[5];
                int gamePoints;
                // Points are 2 for a win, 1 for a tie and 0 for a loss, with counts kept in
                // columns 1, 2 and 3; a 21 to 14 result adds 2 points and one win.
                if (friendScore > foeScore)
                {
                    gamePoints = 2;
                    Team.leagueRecords[gameNbr, 1] += 1;
                }
                else if (friendScore < foeScore)
                {
                    gamePoints = 0;
                    Team.leagueRecords[gameNbr, 2] += 1;
                }
                else
                {
                    gamePoints = 1;
                    Team.leagueRecords[gameNbr, 3] += 1;
                }

                Team.leagueRecords[gameNbr, 0] += gamePoints;
                Team.leagueRecords[gameNbr, 4] += fields[4];
                Team.leagueRecords[gameNbr, 5] += fields[5];
                // Columns 6 and 7 are overwritten, not summed, so they hold the scores of the last
                // row read for that team.
                Team.leagueRecords[gameNbr, 6] = fields[4];
                Team.leagueRecords[gameNbr, 7] = fields[5];
                Team.leagueRecords[gameNbr, 8] += fields[6];
                Team.leagueRecords[gameNbr, 9] += fields[7];
                Team.leagueRecords[gameNbr, 10] += fields[8];

                // Columns 11 to 13 sum each value's distance from a fixed constant; a written
                // value of 123 adds |123 - 213| = 90.
                int diff = Mathf.Abs(fields[9] - 213);
                Team.leagueRecords[gameNbr, 11] += diff;

                diff = Mathf.Abs(fields[10] - 746);
                Team.leagueRecords[gameNbr, 12] += diff;

                diff = Mathf.Abs(fields[11] - 589);
                Team.leagueRecords[gameNbr, 13] += diff;
                Team.leagueRecords[gameNbr, 14] += fields[12];
                Team.leagueRecords[gameNbr, 15] += fields[13];
                Team.leagueRecords[gameNbr, 16] += fields[14];
                Team.leagueRecords[gameNbr, 17] += fields[15];
                Team.leagueRecords[gameNbr, 18] += fields[16];

                }
                sr.Close();
            }

            // If file not found, create an empty file.
            else
            {
                // A missing file is created empty, and 99 is returned instead of a count so
                // callers can tell this case apart from zero games.
                TextWriter tw = new StreamWriter(path, false);
                tw.Close();   
                recordCnt = 99;
            }
            
            return recordCnt;
        }

     //***************************************************
    // Clear Season Stats
    //***************************************************
    public static void ClearSeasonStats(string league)
    {   
        string fileName = "/SeasonStats" + league + ".txt";
        string path = Application.persistentDataPath + fileName;
        if (File.Exists(path))
        {
            File.Delete(path);
        }
        // Always leaves an empty file at the path, the same state ReadSeasonStats creates when no
        // file exists.
        TextWriter tw = new StreamWriter(path, false);
        tw.Close();   
    }
    //***************************************************
    // Read Team Stats
    //***************************************************
    public static string ReadTeamStats(string league)
        {
            string status = "missing";
            string fileName = "/TeamStats" + league + ".txt"; 
            string path = Application.persistentDataPath + fileName;
            if (File.Exists(path))
            {
          
                // The file is opened before the league check, so for a league other than A, B or C
                // it is closed unread and "present" is still returned.
                BinaryFormatter bf = new BinaryFormatter();
                FileStream file = new FileStream(path, FileMode.Open);

                // Each branch sets a binder for its own class, so a file saved for another league
                // fails binding and throws.
                if (league == "A")
                {
                bf.Binder = new SaveBinder(typeof(PsychClusterA));
                PsychClusterA data = bf.Deserialize(file) as PsychClusterA;  
                GameStats.seasonCatches[0] = data.seasonCatches[0];
                GameStats.seasonCatches[1] = data.seasonCatches[1];
                GameStats.seasonCatches[2] = data.seasonCatches[2];
                GameStats.seasonCatches[3] = data.seasonCatches[3];
                GameStats.seasonCatches[4] = data.seasonCatches[4];
                }
                if (league == "B")
                {
                bf.Binder = new SaveBinder(typeof(PsychClusterB));
                PsychClusterB data = bf.Deserialize(file) as PsychClusterB;
                GameStats.seasonCatches[0] = data.seasonCatches[0];
                GameStats.seasonCatches[1] = data.seasonCatches[1];
                GameStats.seasonCatches[2] = data.seasonCatches[2];
                GameStats.seasonCatches[3] = data.seasonCatches[3];
                GameStats.seasonCatches[4] = data.seasonCatches[4];
                }
                if (league == "C")
                {
                bf.Binder = new SaveBinder(typeof(PsychClusterC));
                PsychClusterC data = bf.Deserialize(file) as PsychClusterC;
                GameStats.seasonCatches[0] = data.seasonCatches[0];
                GameStats.seasonCatches[1] = data.seasonCatches[1];
                GameStats.seasonCatches[2] = data.seasonCatches[2];
                GameStats.seasonCatches[3] = data.seasonCatches[3];
                GameStats.seasonCatches[4] = data.seasonCatches[4];
                }
                file.Close();
               
                
                status = "present";
            }

            return status;
        }
//***************************************************
// Write Team Stats
//***************************************************
public static void WriteTeamStats(string league)
{
    // For a league other than A, B or C, no branch runs and nothing is written.
    string path = "";

    if (league == "A")
    {
        path = Application.persistentDataPath + "/TeamStatsA.txt"; 
        // Serializes a newly constructed object, so the file holds whatever that constructor sets,
        // not values read from GameStats.
        PsychClusterA data = new PsychClusterA();

        // Delete the file if it exists.
        if (File.Exists(path))
        {
        File.Delete(path);
        }
        
        BinaryFormatter bf = new BinaryFormatter();
        // FileMode.Create makes the file, or truncates it if it exists.
        FileStream file = new FileStream(path, FileMode.Create);
                
        bf.Serialize(file, data);
        file.Close(); 
    }

     if (league == "B")
    {
        path = Application.persistentDataPath + "/TeamStatsB.txt"; 
        PsychClusterB data = new PsychClusterB();

        // Delete the file if it exists.
        if (File.Exists(path))
        {
        File.Delete(path);
        }
        
        BinaryFormatter bf = new BinaryFormatter();
        FileStream file = new FileStream(path, FileMode.Create);
                
        bf.Serialize(file, data);
        file.Close(); 
    }

     if (league == "C")
    {
        path = Application.persistentDataPath + "/TeamStatsC.txt"; 
        PsychClusterC data = new PsychClusterC();

        // Delete the file if it exists.
        if (File.Exists(path))
        {
        File.Delete(path);
        }
        
        BinaryFormatter bf = new BinaryFormatter();
        FileStream file = new FileStream(path, FileMode.Create);
                
        bf.Serialize(file, data);
        file.Close(); 
    }

}

       
    //***************************************************
    // Read Schedule
    //***************************************************
    public static string  ReadSchedule(string league, int gameNumberInt)
    {     
        string gameNumber = gameNumberInt.ToString();
 
        // Schedule rows hold league, game number, a host flag, the foe when the flag is "0", and
        // four ints for Team.leagueComputerGames.
        var textFile = Resources.Load<TextAsset>("TeamFiles/Schedules");
        // Replaced on every call, so if no row matches it is left as four zeros.
        Team.leagueComputerGames = new int[4];

        foreach (string line in textFile.text.Split('\n'))
        {
            var fields = line.Split(',');
            
            // Compares the game number as text, so "5" matches but "05" would not.
            if (fields[0] == league && fields[1] == gameNumber)
            {
                // Setup Hosting 
                if (fields[2] == "0")              // Friend is hosting
                {
                // The friendly team hosts, so the foe receives first and starts on offense.
                GameAI.whoIsHome = "Friend";
                GameAI.onOffense = "Foe";
                GameAI.playersOnOffense = GameAI.playersOnOffenseFoe;
                GameAI.lineOfScrimmage = GameAI.startAtFoe;

                GameAI.onDefense = "Friend";
                GameAI.teamWithBall = "Foe";

                GameAI.teamFriend = "0";
                GameAI.teamFoe = fields[3];
                }
                else                            // Foe is hosting
                {
                // Here the host column itself is read as the foe's team number, and the friendly
                // side starts on offense.
                GameAI.whoIsHome = "Foe";
                GameAI.onOffense = "Friend";
                GameAI.playersOnOffense = GameAI.playersOnOffenseFriend;
                GameAI.lineOfScrimmage = GameAI.startAtFriend;

                GameAI.onDefense = "Foe";
                GameAI.teamWithBall = "Friend";

                GameAI.teamFriend = "0";      // We're always team 0
                GameAI.teamFoe = fields[2];     // Foe naome in ordre game
                }
                
                // Any non-integer in these columns makes int.Parse throw before "playGame" is
                // returned.
                Team.leagueComputerGames[0] = int.Parse(fields[4]);
                Team.leagueComputerGames[1] = int.Parse(fields[5]);
                Team.leagueComputerGames[2] = int.Parse(fields[6]);
                Team.leagueComputerGames[3] = int.Parse(fields[7]);
  
                // Returns at the first matching row; any later duplicate rows for the same game
                // are ignored.
                return "playGame";
            }
        }
        // No row for this league and game number means the schedule has run out.
        return "seasonDone";
    }

    //***************************************************
    // Write Season Stats
    //***************************************************
    public static void WriteSeasonStats(string league)
    {

        string fileName = "/SeasonStats" + league + ".txt"; 
        string path = Application.persistentDataPath + fileName;
 
        float yards = 0;
        float returnYards = 0;

        // Appending below would also create the file; this step makes sure it exists before
        // writing.
        if (!File.Exists(path))
        {
            File.Create(path).Dispose();
        }

        using (TextWriter tw = new StreamWriter(path, true))
        {
            // Writes two rows per game, one for each side, in the 17-column layout that
            // ReadSeasonStats parses.
            string line1 = GameAI.seasonGameNumber.ToString();
            // Column 1 is the team number used as the row index in ReadSeasonStats; 0 is always
            // the friendly team.
            line1 += "," + "0";
            line1 += "," + GameAI.teamFoe;

            if (GameAI.whoIsHome == "Friend")
            line1 += "," + "0";
            else
            line1 += "," + GameAI.teamFoe;
                          
            line1 += "," + GameAI.scoreFriend;
            line1 += "," + GameAI.scoreFoe;

            yards = GameStats.passYards[0] + GameStats.runYards[0] + GameStats.yac[0];
            line1 += "," + yards;

            returnYards = GameStats.interceptReturnYards[0] + GameStats.pickupReturnYards[0];
            line1 += "," + returnYards;

            // Columns 8 to 11 are always written with these fixed values; ReadSeasonStats sums
            // column 8 and measures columns 9 to 11 against its own constants.
            line1 += "," + "1111";
            line1 += "," + "123";
            line1 += "," + "456";
            line1 += "," + "789";   

            // GameStats index 0 to 4 holds friendly stats, and index 5 to 9 holds foe stats in the
            // second row.
            line1 += "," + GameStats.catches[0];
            line1 += "," + GameStats.catches[1];
            line1 += "," + GameStats.catches[2];
            line1 += "," + GameStats.catches[3];
            line1 += "," + GameStats.catches[4];


            // The mirrored row puts the foe's number in column 1 and 0 in column 2, so
            // ReadSeasonStats credits this result to the foe's row.
            string line2 = GameAI.seasonGameNumber.ToString();
            line2 += "," + GameAI.teamFoe + "," + "0";

            if (GameAI.whoIsHome == "Friend")
            line2 += "," + "0";
            else
            line2 += "," + GameAI.teamFoe;
                          
            // Scores are swapped so that column 4 is always the score of the team named in column
            // 1.
            line2 += "," + GameAI.scoreFoe;
            line2 += "," + GameAI.scoreFriend;
 
            // Yards are floats, so a fractional total would produce text that int.Parse in
            // ReadSeasonStats rejects.
            yards = GameStats.passYards[5] + GameStats.runYards[5] + GameStats.yac[5];
            line2 += "," + yards;

            returnYards = GameStats.interceptReturnYards[5] + GameStats.pickupReturnYards[5];
            line2 += "," + returnYards;

            line2 += "," + "1111";
            line2 += "," + "123";
            line2 += "," + "456";
            line2 += "," + "789";

            line2 += "," + GameStats.catches[5];
            line2 += "," + GameStats.catches[6];
            line2 += "," + GameStats.catches[7];
            line2 += "," + GameStats.catches[8];
            line2 += "," + GameStats.catches[9];

            tw.WriteLine(line1);
            tw.WriteLine(line2);
            // These four lines come from Team.leagueGameRecord and are read back by
            // ReadSeasonStats like the two rows above.
            tw.WriteLine(Team.leagueGameRecord[0]);
            tw.WriteLine(Team.leagueGameRecord[1]);
            tw.WriteLine(Team.leagueGameRecord[2]);
            tw.WriteLine(Team.leagueGameRecord[3]);
            tw.Close();

    
        }
    }

    //***************************************************
    // Read ClusterA
    //***************************************************
    public string ReadClusterA()
        {
            // Becomes "present" only after the file has been fully deserialized and copied.
            string status = "missing";
            if (File.Exists(pathClusterA))
            {
                BinaryFormatter bf = new BinaryFormatter();
                // The binder accepts ClusterA and simple values only, so any other class in the
                // stream throws.
                bf.Binder = new SaveBinder(typeof(ClusterA));
                FileStream file = new FileStream(pathClusterA, FileMode.Open);
                ClusterA data = bf.Deserialize(file) as ClusterA;  
                file.Close();
                
                // All nine values are copied into Security's static fields.
                Security.userLicense = data.ca10;
                Security.userName = data.ca11;
                Security.userPwd = data.ca12;
                Security.userToken = data.ca13;
                Security.userIP = data.ca14;
                Security.levelCode = data.ca15;
                Security.level = data.ca16;
                Security.daysLeftCode =  data.ca17;
                Security.daysLeft = data.ca18;
               
                status = "present";
            }

            return status;
        }

     //***************************************************
    // Write ClusterA
    //***************************************************
    public static void WriteClusterA()
    {
        // Uses pathClusterA, which is set in Start, so this must run after Start.
        BinaryFormatter bf = new BinaryFormatter();
        FileStream file = new FileStream(pathClusterA, FileMode.Create);
            
        // Serializes a newly constructed ClusterA, so the file holds whatever its constructor
        // sets.
        ClusterA data = new ClusterA();
             
        bf.Serialize(file, data);
        file.Close();     
    }
   
}
