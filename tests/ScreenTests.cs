/*
 * Walks the menu screens through Play. Program.Show renders the current screen as text headed by
 * its canvas name in brackets. Play.Shown tells whether a canvas is visible, Play.Text reads a
 * text field, and each docs page is compared with its file under Resources/TextFiles.
 */
using System.IO;
using Xunit;

public class ScreenTests
{
    [Fact]
    public void StartShowsTheIntroScreenWithItsText()
    {
        using Play play = new Play();
        string screen = Program.Show();
        Assert.StartsWith("[CanvasIntro]", screen);
        Assert.Contains("PlayBall", screen);
        Assert.DoesNotContain("[CanvasDocs]", screen);
    }

    [Fact]
    public void DocsButtonsChangeTheScreensAndTheDocsText()
    {
        using Play play = new Play();
        play.Run("press PlayBall");
        Assert.True(Play.Shown("CanvasRegister"));
        // Later skips registration, and the welcome words then come from WelcomeLater.txt.
        play.Run("press Later");
        Assert.True(Play.Shown("CanvasWelcome"));
        Assert.Equal(File.ReadAllText("Resources/TextFiles/WelcomeLater.txt"), Play.Text("TMPWelcomeWords"));
        play.Run("press Proceed");
        Assert.True(Play.Shown("CanvasDocs"));
        Assert.False(Play.Shown("CanvasWelcome"));
        foreach (string page in new[] { "Controls", "Instructions", "VictoryTips" })
        {
            play.Run("press " + page);
            Assert.Equal(File.ReadAllText("Resources/TextFiles/" + page + ".txt"), Play.Text("TMPDocWords"));
        }
        play.Run("press Play");
        Assert.True(Play.Shown("CanvasChooseGame"));
    }

    [Fact]
    public void ExpiredVersionGoesToTheNoticeAndTheOtherButtonsToTheirScreens()
    {
        using Play play = new Play();
        // With EXPIRED set, Play leads to the expiry notice instead of game choice, and the
        // remaining buttons are then pressed in turn.
        Security.EXPIRED = true;
        play.Run("press Play");
        Assert.True(Play.Shown("CanvasNotify"));
        Assert.False(Play.Shown("CanvasChooseGame"));
        Assert.Contains("expired", Play.Text("TMPNotifyWords"));
        play.Run("press AfterNotify");
        Assert.True(Play.Shown("CanvasIntro"));
        play.Run("press ToggleStats");
        Assert.True(Play.Shown("CanvasFeedback"));
        play.Run("press PlayAgain");
        Assert.True(Play.Shown("CanvasChooseGame"));
        play.Run("press Docs");
        Assert.True(Play.Shown("CanvasDocs"));
        // Quit is checked before FBexit as well as after, so the change is pinned to that button.
        Assert.False(UnityEngine.Application.quitRequested);
        play.Run("press FBexit");
        Assert.True(UnityEngine.Application.quitRequested);
    }
}
