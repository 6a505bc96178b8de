using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Located on the Field Game Object.
/// Team and league data: colors and coaching numbers of the two teams in a game, the six league
/// names and records, the override names the user typed in, and the league's computer games.
/// </summary>
public class Team : MonoBehaviour
{
    // Colors of the two teams in this game.
    public static Color colorFriend;
    public static Color colorFoe;

    // Defensive cushion maximums, used by PlayerAI.Defend.
    public static float friendDefCushionXmax = 10f;
    public static float foeDefCushionXmax = 9f;

    // A carrier past these lines keeps the ball rather than passing.
    public static float friendGoalineKeep;
    public static float foeGoalineKeep;

    // Foe punts on fourth down with the line of scrimmage below this.
    public static float foeFourthDown;

    // The user's own names for the team and its five players.
    public static string overrideTeamName;
    public static string[] overridePlayerNames = new string[5];

    // League standings: six teams by 19 record columns, filled by FileStuff.ReadSeasonStats.
    public static string[] leagueNames = new string[6];
    public static int[,] leagueRecords = new int[6, 19];

    // The schedule's two other games (four team numbers) and their four season-stats lines.
    public static int[] leagueComputerGames = new int[4];
    public static string[] leagueGameRecord = new string[4];

    /// <summary>
    /// Reads the lines of TeamFiles/Teams: league,team,name,red,green,blue,defCushionXmax,goalineKeep,fourthDown.
    /// </summary>
    private static List<string[]> ReadTeams(string league)
    {
        var textFile = Resources.Load<TextAsset>("TeamFiles/Teams");
        List<string[]> teams = new List<string[]>();
        foreach (string line in textFile.text.Split('\n'))
        {
            var fields = line.Split(',');
            if (fields[0] == league)
            {
                teams.Add(fields);
            }
        }
        return teams;
    }

    public static void ReadTeamsGameData(string league, string teamFriend, string teamFoe)
    {
        foreach (string[] fields in ReadTeams(league))
        {
            if (fields[1] == teamFriend)
            {
                colorFriend = new Color(float.Parse(fields[3]), float.Parse(fields[4]), float.Parse(fields[5]));
                friendDefCushionXmax = float.Parse(fields[6]);
                friendGoalineKeep = float.Parse(fields[7]);
            }
            if (fields[1] == teamFoe)
            {
                colorFoe = new Color(float.Parse(fields[3]), float.Parse(fields[4]), float.Parse(fields[5]));
                foeDefCushionXmax = float.Parse(fields[6]);
                foeGoalineKeep = float.Parse(fields[7]);
                foeFourthDown = float.Parse(fields[8]);
            }
        }
    }

    /// <summary>
    /// The six team names of a league, then the season morale saved for it.
    /// </summary>
    public static void ReadTeamLeagueData(string league)
    {
        leagueNames = new string[6];
        foreach (string[] fields in ReadTeams(league))
        {
            leagueNames[int.Parse(fields[1])] = fields[2];
        }
        FileStuff.ReadTeamStats(league);
    }

    private static string OverrideNamesPath(string league)
    {
        return Application.persistentDataPath + "/TeamNames" + league + ".txt";
    }

    public static void ReadOverrideNames(string league)
    {
        string path = OverrideNamesPath(league);
        if (File.Exists(path))
        {
            string[] lines = File.ReadAllLines(path);
            overrideTeamName = lines[0];
            for (int i = 0; i < 5; i++)
            {
                overridePlayerNames[i] = lines[i + 1];
            }
        }
    }

    public static void WriteOverrideNames(string league)
    {
        using (TextWriter tw = new StreamWriter(OverrideNamesPath(league), false))
        {
            tw.WriteLine(overrideTeamName);
            foreach (string name in overridePlayerNames)
            {
                tw.WriteLine(name);
            }
        }
    }

    /// <summary>
    /// Plays the schedule's two other games of this round: leagueComputerGames[0] hosts [1] and
    /// [2] hosts [3]. Each game gives two lines, one from each side, in the season-stats format:
    /// game,team,opponent,home,score,opponentScore,yards,returnYards,1111,123,456,789,catches x5.
    /// </summary>
    public static void PlayComputerGames()
    {
        leagueGameRecord = new string[4];
        for (int g = 0; g < 2; g++)
        {
            int home = leagueComputerGames[g * 2];
            int away = leagueComputerGames[g * 2 + 1];
            int homeScore = ComputerScore();
            int awayScore = ComputerScore();
            leagueGameRecord[g * 2] = ComputerGameLine(home, away, home, homeScore, awayScore);
            leagueGameRecord[g * 2 + 1] = ComputerGameLine(away, home, home, awayScore, homeScore);
        }
    }

    private static int ComputerScore()
    {
        // Up to four touchdowns, and now and then a safety.
        int score = Random.Range(0, 5) * 7;
        if (Random.Range(0, 5) == 0)
        {
            score += 2;
        }
        return score;
    }

    private static string ComputerGameLine(int team, int opponent, int home, int score, int opponentScore)
    {
        string line = GameAI.seasonGameNumber + "," + team + "," + opponent + "," + home;
        line += "," + score + "," + opponentScore;
        line += "," + (score * 4 + Random.Range(20, 60));
        line += "," + Random.Range(0, 15);
        line += ",1111,123,456,789";
        for (int i = 0; i < 5; i++)
        {
            line += "," + Random.Range(0, 4);
        }
        return line;
    }
}
