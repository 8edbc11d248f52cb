/*
 * Drives the game through Program.Run, the same command path the console uses, and reads the
 * results from Program's static fields. Each test rebuilds scene 0 and then moves the stub clock
 * with wait commands. Clicks are given as world points and turned into screen pixels first. The
 * tests check the intro, the drum and its follower, the shuffling, the picking of garments, the
 * scoring, the timer, the music, restarting and quitting.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// One class, run serially, as the stand-in is static.
public class GameTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so each test starts from a freshly built scene,
    /// while the player's clock and quit flag are static and carry over.
    /// </summary>
    public GameTests()
    {
        Player.scenes[0] = Program.BuildScene;
        SceneManager.LoadScene(0);
    }

    private static GameManager Manager => Program.Manager;
    private static string TimerText => Manager.timer.timerText.text;
    /// <summary>
    /// Finds the sock whose image is the one shown, through the index that socks and sockImages
    /// share.
    /// </summary>
    private static Vector3 Target => Manager.socks[Manager.sockImages.IndexOf(Manager.sockToFindImage.sprite)].position;
    private static Vector3 Shirt => Program.Mixer.clothes[12].transform.position;
    private static int[] Orders => Program.Mixer.clothes.Select(c => c.sortingOrder).ToArray();

    private static void Run(string command) => Assert.True(Program.Run(command));

    /// <summary>
    /// Turns a world point into the screen pixels that Run's click expects, using the same camera
    /// that maps them back.
    /// </summary>
    private static void Click(Vector3 world)
    {
        Vector3 screen = Camera.main.WorldToScreenPoint(world);
        Run($"click {screen.x} {screen.y}");
    }

    [Fact]
    public void PlayRunsTheCameraIntoTheMachine()
    {
        Run("wait 1");
        Assert.False(Camera.main.GetComponent<Animator>().enabled);
        Run("play");
        Run("wait 1");
        Assert.True(Camera.main.GetComponent<Animator>().enabled);
        Run("wait 2.1");
        Assert.True(Manager.timer.gameObject.activeSelf);
        Assert.False(Program.FrontParts.activeSelf);
    }

    [Fact]
    public void DrumTurnsEachPhysicsStepAndItsFollowerCopiesIt()
    {
        Run("wait 1");
        // One second is 50 steps of 20 ms, so 50 degrees means one degree per step.
        Assert.Equal(50, Program.Drum.rotation.eulerAngles.z, 3);
        Assert.Equal(Program.Drum.rotation, Program.Rim.rotation);
        Assert.Equal(Program.Drum.position, Program.Rim.position);
    }

    [Fact]
    public void ClothesShuffleAmongTheSameOrders()
    {
        int[] before = Orders;
        Run("wait 30");
        Assert.NotEqual(before, Orders);
        // The same set of orders, only handed out differently.
        Assert.Equal(before.Order(), Orders.Order());
    }

    [Fact]
    public void ClickWhereGarmentsOverlapPicksTheOneOnTop()
    {
        SpriteRenderer left = Program.Mixer.clothes[0], right = Program.Mixer.clothes[1];
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        // Sock 1 at x -2 spans -2.6 to -1.4 and Sock 2 at x -1 spans -1.6 to -0.4, so x -1.5 lies
        // on both.
        Click(new Vector3(-1.5f, 1, 0));
        Assert.Contains("Clicked " + (left.sortingOrder > right.sortingOrder ? left : right).name, output.ToString());
    }

    [Fact]
    public void FindingTheShownSockScoresAndAnyOtherGarmentEndsTheRound()
    {
        Run("play");
        // Waits past the waitTime of 3 set in BuildScene.
        Run("wait 5");
        Click(Target);
        Assert.False(Manager.CanvasWin.activeSelf);
        Click(Shirt);
        string stoppedAt = TimerText;
        Run("wait 2");
        Assert.Equal(stoppedAt, TimerText);
        Assert.Equal("You saved 1 pairs of socks", Manager.winMessage.text);
    }

    [Fact]
    public void TimerShowsMinutesAndSeconds()
    {
        Run("play");
        Run("wait 3.1");
        Assert.Equal("00:00", TimerText);
        // The timer is expected to count from about 3 s after play: 3.1 s plus 75 s shows 01:15.
        Run("wait 75");
        Assert.Equal("01:15", TimerText);
    }

    [Fact]
    public void MusicButtonTurnsTheMusicOffAndOnAgain()
    {
        Run("music");
        Assert.False(Program.Music.enabled);
        Run("music");
        Assert.True(Program.Music.enabled);
    }

    [Fact]
    public void RestartAfterARoundBringsBackTheTitleTimerAndScore()
    {
        Run("play");
        Run("wait 5");
        Click(Target);
        // Any sock other than the shown one is expected to end the round and show the win canvas.
        Click(Manager.socks.First(s => !s.position.Equals(Target)).position);
        Assert.True(Manager.CanvasWin.activeSelf);
        Run("restart");
        Assert.True(Program.Title.activeSelf);
        Assert.Equal("00:00", TimerText);
        Click(Shirt);
        Assert.Equal("You saved 0 pairs of socks", Manager.winMessage.text);
    }

    [Fact]
    public void EscapeQuits()
    {
        Run("wait 1");
        Assert.False(Player.quit);
        Run("esc");
        Assert.True(Player.quit);
    }
}
