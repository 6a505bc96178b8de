/*
 * Runs the game's registration, licence, results and feedback traffic against a GameServer that
 * writes what it receives into a temporary folder. xUnit builds a new instance for each test, so
 * each test gets its own server and folder, and Dispose stops the server and deletes the folder.
 * Most tests drive the screens through Play and then read the server's files, while the last one
 * calls the Security validators directly.
 */
using System;
using System.IO;
using Xunit;

/// <summary>
/// Registration, the licence check, results and feedback against the web service stand-in on the
/// address the game ships with.
/// </summary>
public sealed class WebTests : IDisposable
{
    /// <summary>
    /// A GUID in the folder name keeps each instance's files apart.
    /// </summary>
    readonly string serverData = Path.Combine(Path.GetTempPath(), "fiveaside-server-" + Guid.NewGuid().ToString("N"));
    GameServer server;

    public WebTests()
    {
        server = new GameServer(serverData, "http://localhost:5311/");
        server.Start();
    }

    public void Dispose()
    {
        server.Stop();
        Directory.Delete(serverData, true);
    }

    /// <summary>
    /// A missing file reads as empty, so checks that nothing was sent pass whether or not the
    /// server created the file.
    /// </summary>
    static string Read(string path) => File.Exists(path) ? File.ReadAllText(path) : "";

    static void Register(Play play, string email, string password)
    {
        play.Run("press PlayBall", "type TMPInputEmail " + email, "type TMPInputPwd " + password, "press Register", "wait 2");
    }

    [Fact]
    public void BadEmailOrPasswordShowsItsMessageAndSendsNothing()
    {
        using Play play = new Play();
        // A bad email or a six-character password puts its message into that same input field and
        // keeps the register screen. Nothing is written on either side.
        Register(play, "fan.example.com", "goodpass123");
        Assert.Equal("Please enter a valid email address.", Play.Text("TMPInputEmail"));
        Register(play, "fan@example.com", "short1");
        Assert.StartsWith("Use 8 to 20", Play.Text("TMPInputPwd"));
        Assert.True(Play.Shown("CanvasRegister"));
        Assert.Equal("", Read(server.RegistrationsPath));
        Assert.False(File.Exists(Path.Combine(play.Data, "ClusterA")));
    }

    [Fact]
    public void RegisterReachesTheServiceThenTheNextStartGoesToTheDocsAndStaysUnlicensed()
    {
        string data;
        using (Play play = new Play())
        {
            Register(play, "fan@example.com", "goodpass123");
            Assert.True(Play.Shown("CanvasWelcome"));
            Assert.StartsWith("fan@example.com,", Read(server.RegistrationsPath));
            // ClusterA in the data folder records the registration, which the next Play opened on
            // the same folder reads back.
            Assert.True(File.Exists(Path.Combine(play.Data, "ClusterA")));
            Assert.Contains("Sent to web - email: fan@example.com", play.File("GameLog.txt"));
            data = play.Data;
            using Play next = new Play(data);
            next.Run("wait 2");
            Assert.True(Security.REGISTERED);
            Assert.Equal("fan@example.com", Security.userName);
            // Registered is not licensed. PlayBall now goes straight to the docs, and Scrimmage
            // stays on game choice with the non-registered message.
            Assert.False(Security.AUTHORIZED);
            next.Run("press PlayBall");
            Assert.True(Play.Shown("CanvasDocs"));
            next.Run("press Play", "press Scrimmage", "wait 2");
            Assert.True(Play.Shown("CanvasChooseGame"));
            Assert.False(GameAI.PRACTICEGAME);
            Assert.StartsWith("As a non-registered user", Play.Text("TMPChooseMsg"));
        }
    }

    [Fact]
    public void FeedbackSendsTheCleanedTextAndAnEmptyFieldNothing()
    {
        using Play play = new Play();
        play.Run("press SendFeedback", "wait 2");
        Assert.Equal("", Read(server.FeedbackPath));
        // The markup tags are dropped, the run of spaces closes to one, and the field is cleared
        // afterward.
        play.Run("type TMPInputFeedback More <b>plays</b>   please!", "press SendFeedback", "wait 2");
        Assert.EndsWith(",More plays please!\n", Read(server.FeedbackPath));
        Assert.Equal("", Play.Text("TMPInputFeedback"));
        Assert.True(Play.Shown("CanvasFeedback"));
    }

    [Fact]
    public void TeamNamesAreCheckedSavedAndReadAtTheNextLoad()
    {
        using Play play = new Play();
        play.Run("press Play", "press PracticeO", "wait 2", "screen 10");
        Assert.True(Play.Shown("CanvasTeam"));
        string[] names = { "TeamName Thirteen", "Ann", "Bo", "Cy", "Di", "Ed" };
        // The first name is 17 characters with a space, so it fails the 1-to-12 rule and no
        // TeamNamesD.txt is written.
        play.Run("type TMPInputTeamName " + names[0]);
        for (int i = 0; i < 5; i++)
        {
            play.Run("type TMPInputPlayerName" + i + " " + names[i + 1]);
        }
        play.Run("press TeamDone");
        Assert.Equal("Use 1 to 12 letters or digits.", Play.Text("TMPInputTeamName"));
        Assert.True(Play.Shown("CanvasTeam"));
        Assert.False(File.Exists(Path.Combine(play.Data, "TeamNamesD.txt")));
        play.Run("type TMPInputTeamName Rovers", "press TeamDone");
        Assert.True(Play.Shown("CanvasChooseGame"));

        using Play next = new Play(play.Data);
        next.Run("press Play", "press PracticeD", "wait 2");
        Assert.Equal("Rovers", Team.overrideTeamName);
        Assert.Equal("Ed", Team.overridePlayerNames[4]);
    }

    /// <summary>
    /// Plays a licensed scrimmage to the end. The clock is cut from 90 to 0.5 before the snap, so
    /// the first play ends the game. The caller disposes the returned Play.
    /// </summary>
    static Play ScrimmageToTheEnd()
    {
        Play play = new Play();
        Security.AUTHORIZED = true;
        play.Run("press Play", "press Scrimmage", "wait 2");
        Assert.True(GameAI.PRACTICEGAME);
        Assert.Equal(90f, GameAI.clockLeft);
        GameAI.clockLeft = 0.5f;
        Assert.True(play.Until(() => GameAI.READY));
        play.Run("click right");
        Assert.True(play.Until(() => GameAI.GAMEOVER));
        play.Run("wait 2");
        Assert.Contains("Scrimmage ended", Program.Show());
        return play;
    }

    [Fact]
    public void ScrimmageBehindTheLicencePlaysToTheEndAndPostsItsResults()
    {
        using Play play = ScrimmageToTheEnd();
        Assert.True(play.Until(() => Play.Shown("CanvasFeedback"), 400));
        Assert.Contains(",D,H,0,", Read(server.ResultsPath));
        Assert.True(GameAI.FEEDBACKSENT);
    }

    [Fact]
    public void FailedResultsPostShowsTheNoticeAndRetrySendsThem()
    {
        // The server is stopped before the game, so the results post fails. A new server on the
        // same folder and address starts before Retry, and since it replaces the field, Dispose
        // stops the new one.
        server.Stop();
        using Play play = ScrimmageToTheEnd();
        Assert.True(play.Until(() => Play.Shown("CanvasNotify"), 400));
        Assert.Contains("could not be sent", Play.Text("TMPNotifyWords"));
        server = new GameServer(serverData, "http://localhost:5311/");
        server.Start();
        play.Run("press Retry");
        Assert.Contains("Please wait", Play.Text("TMPNotifyWords"));
        Assert.True(play.Until(() => Play.Shown("CanvasChooseGame"), 10));
        Assert.Contains(",D,H,0,", Read(server.ResultsPath));
    }

    [Fact]
    public void ValidatorsKeepToTheirRules()
    {
        // The validators return ~good~ on success and a message otherwise. A password needs 8 to
        // 20 characters with a letter and a digit and no space; the failing cases have 7
        // characters, no digit, no letter, a space, and 21 characters.
        Assert.Equal("~good~", Security.ValidateEmail("a.b-c@mail.example.org"));
        foreach (string bad in new[] { "", "a@b", "a b@c.org", "@c.org", "a@@c.org" })
        {
            Assert.NotEqual("~good~", Security.ValidateEmail(bad));
        }
        Assert.Equal("~good~", Security.ValidatePassword("abcdefg1"));
        foreach (string bad in new[] { "abcdef1", "abcdefgh", "12345678", "abcd 1234", "abcdefghij1234567890x" })
        {
            Assert.NotEqual("~good~", Security.ValidatePassword(bad));
        }
        Assert.Equal("~good~", Security.ValidateName("O'Neil-Jr.", 1, 12));
        Assert.NotEqual("~good~", Security.ValidateName("", 1, 12));
        Assert.NotEqual("~good~", Security.ValidateName("Semi;colon", 1, 12));
        // Feedback is trimmed, tags are removed but their text is kept, braces are dropped and
        // line breaks close to one space. The result is also stored in userFeedback.
        Assert.Equal("Hi there", Security.ValidateFeedback("  Hi\n\n<script>there</script>{}"));
        Assert.Equal("Hi there", Security.userFeedback);
    }
}
