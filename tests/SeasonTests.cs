/*
 * Plays and reads back a season for league A. LoadSeasonGame sets the licence and season flags so
 * that the next frame loads the scheduled game, and the results go to SeasonStatsA.txt in the
 * Play's data folder. ReadSchedule picks the opponent and the home side for a game number. After
 * Team.ReadTeamLeagueData, ReadSeasonStats turns the file back into standings, and ClearSeason
 * empties it.
 */
using System.IO;
using System.Linq;
using Xunit;

/// <summary>
/// The season behind the licence, reached as a test reaches it: the licence and the season mode
/// are set, then the next frame loads the game.
/// </summary>
public class SeasonTests
{
    /// <summary>
    /// All four values must be set before the frame runs, since that single frame does the loading.
    /// </summary>
    static void LoadSeasonGame(Play play)
    {
        Security.AUTHORIZED = true;
        GameAI.PLAYGAME = true;
        GameAI.league = "A";
        GameAI.STARTGAME = true;
        play.Run("wait 1");
    }

    static string SeasonFile(Play play) => Path.Combine(play.Data, "SeasonStatsA.txt");

    [Fact]
    public void SeasonGamePlaysTheScheduledOpponentAndWritesTheSeasonFiles()
    {
        using Play play = new Play();
        FileStuff.ClearSeasonStats("A");
        LoadSeasonGame(play);
        Assert.Equal(1, GameAI.seasonGameNumber);
        Assert.Equal("1", GameAI.teamFoe);
        Assert.Equal("Foe", GameAI.onOffense);
        // With only half a unit left on the clock, the game soon reaches GAMEOVER.
        GameAI.clockLeft = 0.5f;
        Assert.True(play.Until(() => GameAI.GAMEOVER));
        play.Run("wait 2");
        Assert.Matches("GAME OVER\nYou (Won !|Lost|Tied)", GameAI.GOsplash);
        Assert.Contains(GameAI.gameResultFriend + " Friend " + GameAI.scoreFriend, play.File("GameRecord.txt"));
        string[] lines = File.ReadAllLines(SeasonFile(play));
        // One finished game writes six lines to the season file.
        Assert.Equal(6, lines.Length);
        Assert.StartsWith("1,0,1,0,", lines[0]);
        Assert.StartsWith("1,2,5,2,", lines[2]);
        Assert.True(File.Exists(Path.Combine(play.Data, "TeamStatsA.txt")));
        foreach (string name in Team.leagueNames)
        {
            Assert.Contains(name, CanvasMgr.TMPstatistics.text);
        }

        // A season tally saved with WriteTeamStats must come back at the next load, which also
        // moves on to game 2 against team 2.
        GameStats.seasonCatches[1] = 4;
        FileStuff.WriteTeamStats("A");
        play.Until(() => GameAI.IDLE, 400);
        LoadSeasonGame(play);
        Assert.Equal(2, GameAI.seasonGameNumber);
        Assert.Equal("2", GameAI.teamFoe);
        Assert.Equal(4, GameStats.seasonCatches[1]);
        Assert.Equal(1, Team.leagueRecords[0, 1] + Team.leagueRecords[0, 2] + Team.leagueRecords[0, 3]);
    }

    [Fact]
    public void StandingsAddUpTheSeasonFileAndClearSeasonEmptiesThem()
    {
        using Play play = new Play();
        // In these lines, team 0 played three games: 14-7, 3-10 and 7-7. That makes one win, one
        // loss and one tie, with 24 points for (14+3+7) and 24 against (7+10+7).
        File.WriteAllLines(SeasonFile(play), new[]
        {
            "1,0,1,0,14,7,100,5,1111,123,456,789,1,2,0,0,0",
            "1,1,0,0,7,14,80,0,1111,123,456,789,0,0,0,0,0",
            "2,0,2,2,3,10,60,0,1111,123,456,789,0,1,0,0,0",
            "2,2,0,2,10,3,90,0,1111,123,456,789,0,0,0,0,0",
            "3,0,3,0,7,7,70,0,1111,123,456,789,0,0,0,0,0",
        });
        Team.ReadTeamLeagueData("A");
        // ReadSeasonStats returns 3, matching games 1 to 3 in the file.
        Assert.Equal(3, FileStuff.ReadSeasonStats("A"));
        Assert.Equal(new[] { 3, 1, 1, 1, 24, 24, 7, 7 }, Enumerable.Range(0, 8).Select(c => Team.leagueRecords[0, c]));
        Assert.Equal(new[] { 0, 0, 1, 0, 7, 14 }, Enumerable.Range(0, 6).Select(c => Team.leagueRecords[1, c]));
        Assert.Equal(3, GameStats.seasonCatches[6]);
        GameStats.SeasonStats(3);
        // The standings line is matched with its <br> breaks removed.
        Assert.Contains(Team.leagueNames[0] + " \t1 - 1 - 1\t  24 -   24\t\t7 - 7", CanvasMgr.TMPstatistics.text.Replace("<br>", ""));

        GameAI.league = "A";
        // ClearSeason empties the season file and zeroes the standings read from it.
        play.Run("press ClearSeason");
        Assert.True(Play.Shown("CanvasStats"));
        Assert.Equal("", File.ReadAllText(SeasonFile(play)));
        Assert.Equal(0, Team.leagueRecords[0, 0] + Team.leagueRecords[0, 4] + Team.leagueRecords[1, 5]);
    }

    [Fact]
    public void ScheduleGivesHomeAndAwayAndItsOtherGames()
    {
        using Play play = new Play();
        // Game 1 is at home, so Foe goes on offense first. In game 2 Friend is away and starts on
        // offense. Game 11 is past the schedule and returns seasonDone.
        Assert.Equal("playGame", FileStuff.ReadSchedule("A", 1));
        Assert.Equal("Friend", GameAI.whoIsHome);
        Assert.Equal("1", GameAI.teamFoe);
        Assert.Equal("Foe", GameAI.onOffense);
        Assert.Equal(new[] { 2, 5, 3, 4 }, Team.leagueComputerGames);
        Assert.Equal("playGame", FileStuff.ReadSchedule("A", 2));
        Assert.Equal("Foe", GameAI.whoIsHome);
        Assert.Equal("2", GameAI.teamFoe);
        Assert.Equal("Friend", GameAI.onOffense);
        Assert.Equal("seasonDone", FileStuff.ReadSchedule("A", 11));
    }

    [Fact]
    public void AfterTheTenthGameTheLoadEndsTheSeasonOnTheStatsScreen()
    {
        using Play play = new Play();
        // Ten 7-0 wins for team 0 fill the season, so the load shows the final standings instead
        // of starting a game.
        File.WriteAllLines(SeasonFile(play), Enumerable.Range(1, 10).Select(g => g + ",0,1,0,7,0,50,0,1111,123,456,789,0,0,0,0,0"));
        LoadSeasonGame(play);
        Assert.False(GameAI.PLAYGAME);
        Assert.True(Play.Shown("CanvasStats"));
        Assert.StartsWith("<br>Season Completed<br>", CanvasMgr.TMPstatistics.text);
        Assert.Contains("10 - 0 - 0", CanvasMgr.TMPstatistics.text);
    }
}
