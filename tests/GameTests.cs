/*
 * Each test redirects console output into a buffer, clears PlayerPrefs and Constant's static
 * state, and starts the game fresh through Host.Start. The test then plays by sending Host.Command
 * strings and checks the printed screen, the captured console text, PlayerPrefs and Constant's
 * statics. Tap projects an object's world position with Camera.main into the same screen
 * coordinates that Screen prints. Jump taps the pad at Constant.indexOfLeaf in the spawner list.
 * Parallel runs are turned off because the console, PlayerPrefs, Engine and Constant are all
 * shared static state.
 */
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game anew and plays it through the example host's commands.
public class GameTests
{
    StringWriter output = new StringWriter();

    public GameTests()
    {
        System.Console.SetOut(output);
        // Both resets run before Start, because Home's startup is expected to store soundKey as 1.
        PlayerPrefs.DeleteAll();
        Constant.ResetValue();
        Host.Start();
    }

    static string Do(params string[] commands)
    {
        foreach (string command in commands) Host.Command(command);
        return Host.Screen();
    }

    static Constant Constants { get { return GameObject.Find("Constants").GetComponent<Constant>(); } }

    static GameObject Frog { get { return GameObject.FindGameObjectWithTag("Frog"); } }

    static string Tap(GameObject target)
    {
        Vector3 p = Camera.main.WorldToScreenPoint(target.transform.position);
        return Do("tap " + p.x + " " + p.y);
    }

    static string Jump() { return Tap(Constants.leafSpawner[Constant.indexOfLeaf]); }

    /// <summary>
    /// Level loads after a delay; 0.5 s is already enough for it to show, so 0.6 s ensures the mode
    /// buttons exist.
    /// </summary>
    static string ToMainPlay(string mode) { return Do("click Play", "wait 0.6", "click " + mode); }

    [Fact]
    public void HomeOpens()
    {
        Assert.Equal(1, PlayerPrefs.GetInt(Constant.soundKey));
        Assert.Contains("Banner ad shown", output.ToString());
        Assert.Contains("Authenticated", output.ToString());
        Assert.Equal(6f, GameObject.Find("Background").transform.localScale.x * 4.8f, 3);
        Assert.Same(Camera.main, GameObject.Find("Canvas").GetComponent<Canvas>().worldCamera);
        // "1O" contains a letter O and "x" is not a number, so both fall to the usage text.
        Do("tap 1O 20", "wait x");
        Assert.Contains("commands: click NAME", output.ToString());
    }

    [Fact]
    public void SoundToggleMutesAndUnmutes()
    {
        Assert.Contains("music muted\nToggle isOn: True", Do("click Toggle"));
        Assert.Equal(0, PlayerPrefs.GetInt(Constant.soundKey));
        Assert.Contains("music playing\nToggle isOn: False", Do("click Toggle"));
        Assert.Equal(1, PlayerPrefs.GetInt(Constant.soundKey));
        // The third click mutes the sound again, so the Play click plays no click sound.
        Do("click Toggle", "click Play");
        Assert.DoesNotContain("Sound: click", output.ToString());
    }

    [Fact]
    public void PlayOpensLevelKeepingTheMusic()
    {
        // Once Play is clicked, the toggle is disabled and ignored, and Home stays until the
        // delayed load.
        Assert.Contains("== Home ==\nmusic playing\nToggle isOn: False (disabled)", Do("click Play", "click Toggle"));
        Assert.Contains("Sound: click", output.ToString());
        Assert.Contains("== Level ==\nmusic playing", Do("wait 0.5"));
    }

    [Theory]
    [InlineData("Classic", 1)]
    [InlineData("TimeTrial", 0)]
    public void ModeSelectOpensMainPlay(string mode, int levelKey)
    {
        // Classic stores levelKey 1 and TimeTrial stores 0; the music object does not survive into
        // MainPlay.
        Assert.StartsWith("== MainPlay ==", ToMainPlay(mode));
        Assert.Equal(levelKey, PlayerPrefs.GetInt(Constant.levelKey));
        Assert.Null(GameObject.Find("MusicOnPlay"));
    }

    [Fact]
    public void LeaderBoardShowsTheStoredScores()
    {
        PlayerPrefs.SetInt(Constant.cls_num1, 12);
        PlayerPrefs.SetInt(Constant.time_num2, 30);
        string screen = Do("click LeaderBoard");
        // Unset ranks read 0, and Time ranks carry an "s" suffix.
        Assert.Contains("Classic1: 12\nClassic2: 0\n", screen);
        Assert.Contains("Classic7: 0\nTime1: 0s\nTime2: 30s\n", screen);
        Assert.Contains("Time7: 0s", screen);
    }

    [Fact]
    public void RateOpensTheStorePage()
    {
        Do("click Rate");
        Assert.Contains("Open URL: market://details?id=com.frog.river", output.ToString());
    }

    [Fact]
    public void EscapeGoesHomeOrQuits()
    {
        // Escape returns to Home from LeaderBoard and from Level; on Home it sets quit.
        Assert.StartsWith("== Home ==", Do("click LeaderBoard", "key escape"));
        Assert.StartsWith("== Home ==", Do("click Play", "wait 0.6", "key escape"));
        Do("key escape");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void ReportScoreAnswersThroughSocial()
    {
        GameObject.Find("GameCenter").GetComponent<GameCenter>().ReportScore(12, "classic");
        Assert.Contains("Reporting score 12 on leaderboard classic\nReported score successfully", output.ToString());
    }

    [Fact]
    public void JumpOnlyToTheNextPad()
    {
        ToMainPlay("TimeTrial");
        Vector3 start = Frog.transform.position;
        // A pad two rows ahead and an empty spot are both ignored, so no jump is counted.
        Tap(Constants.leafSpawner[2]);
        Do("tap 20 20");
        Assert.Equal(0, Constant.numJump);
        Assert.Equal(start.y, Frog.transform.position.y);
        GameObject target = Constants.leafSpawner[1];
        string screen = Jump();
        Assert.Equal(target.transform.position.x, Frog.transform.position.x);
        // One valid jump raises the frog, the camera holder and spawnerYPos by 2.5 (3.75 to 6.25),
        // adds one pad to the four, and moves indexOfLeaf from 1 to 2.
        Assert.Equal(start.y + 2.5f, Frog.transform.position.y);
        Assert.Equal(2.5f, GameObject.FindGameObjectWithTag("LocalPos").transform.position.y);
        Assert.Equal(6.25f, Constant.spawnerYPos);
        Assert.Equal(5, Constants.leafSpawner.Count);
        Assert.Equal(2, Constant.indexOfLeaf);
        Assert.True(Constants.stageOfLeaf[2]);
        Assert.DoesNotContain("Tap:", screen);
    }

    [Fact]
    public void ClassicCountsDownAndWins()
    {
        ToMainPlay("Classic");
        Jump();
        // Classic counts down from 1:00; after the countdown ends, the single jump is the score,
        // saved as rank 1 and as ScoreClassic.
        Assert.Contains("Time: 0:59", Do("wait 0.5"));
        string screen = Do("wait 60");
        Assert.Contains("panel PanelParentWin open", screen);
        Assert.Contains("ScoreWin: 1\nNewBest: New best!", screen);
        Assert.Equal(1, PlayerPrefs.GetInt(Constant.cls_num1));
        Assert.Equal(1, PlayerPrefs.GetInt("ScoreClassic"));
        Do("wait 1.5");
        Assert.Equal(1f, GameObject.Find("PanelUIWin").transform.localScale.x);
    }

    [Fact]
    public void TimeTrialEndsOnTheFinishGround()
    {
        ToMainPlay("TimeTrial");
        Jump();
        // TimeTrial counts up in whole seconds, and the final time becomes rank 1.
        Assert.Contains("Time: 2", Do("wait 2"));
        Assert.Contains("Time: 62", Do("wait 60"));
        for (int i = 1; i < 52; i++) Jump();
        Assert.Equal(53, Constants.leafSpawner.Count);
        GameObject finish = GameObject.Find("FinishGround");
        Assert.Equal(Constant.spawnerYPos + 0.8f, finish.transform.position.y);
        string screen = Tap(finish);
        int seconds = GameObject.Find("GameManager").GetComponent<GameManager>().seconds;
        Assert.Contains("panel PanelParentWin open", screen);
        Assert.Contains("ScoreWin: " + seconds + "s\nNewBest: New best!", screen);
        Assert.True(seconds >= 62);
        Assert.Equal(seconds, PlayerPrefs.GetInt(Constant.time_num1));
    }

    [Theory]
    [InlineData("LaRong")]
    [InlineData("XoayNuoc")]
    [InlineData("LaRach")]
    public void HazardPadEndsTheGame(string hazard)
    {
        ToMainPlay("Classic");
        GameObject frog = Frog;
        // The pad chosen is on the row 2.5 above the frog and not tagged Untagged; it is then
        // retagged with the hazard under test.
        GameObject pad = Engine.objects.Find(o => o.GetComponent<OnLeafEvent>() != null && o.tag != "Untagged" && o.transform.position.y == frog.transform.position.y + 2.5f);
        pad.tag = hazard;
        Assert.DoesNotContain("panel PanelParent open", Tap(pad));
        Assert.True(Constant.isGameOver);
        if (hazard == "LaRach")
        {
            Assert.False(frog.inScene);
            Assert.True(pad.GetComponent<Animator>().enabled);
        }
        else
        {
            Assert.True(frog.GetComponent<Animator>().GetBool("OnWater"));
            Assert.Equal(pad.transform.position.y, frog.transform.position.y);
        }
        // The game-over panel opens only after a delay, along with the interstitial ad.
        Assert.Contains("panel PanelParent open", Do("wait 1"));
        Assert.Contains("Interstitial ad shown", output.ToString());
    }

    [Fact]
    public void RetryAndMenuStartAnew()
    {
        ToMainPlay("Classic");
        Jump();
        Do("wait 60", "click Retry");
        Assert.False(Constant.isGameOver);
        Jump();
        Assert.Equal(1, Constant.numJump);
        // -1.25 is -3.75 + 2.5, which shows Retry restarted the run from the start row; Menu then
        // resets the jump count and spawnerYPos.
        Assert.Equal(-1.25f, Frog.transform.position.y);
        Assert.StartsWith("== Home ==", Do("click Menu"));
        Assert.Equal(0, Constant.numJump);
        Assert.Equal(3.75f, Constant.spawnerYPos);
    }

    [Fact]
    public void EscapeIsIgnoredInMainPlay()
    {
        ToMainPlay("Classic");
        Assert.StartsWith("== MainPlay ==", Do("key escape"));
    }

    /// <summary>
    /// Classic ranks descend (12 goes above 10) and time ranks ascend (20 goes above 30); in the
    /// full list, 25 enters at rank 3, the lower ranks shift down, and 70 drops out.
    /// </summary>
    [Theory]
    [InlineData(true, "", 7, "cls_num1=7 cls_num2=0")]
    [InlineData(true, "cls_num1=10", 12, "cls_num1=12 cls_num2=10 cls_num3=0")]
    [InlineData(true, "cls_num1=10 cls_num2=5", 7, "cls_num1=10 cls_num2=7 cls_num3=5")]
    [InlineData(false, "time_num1=10 time_num2=20 time_num3=30 time_num4=40 time_num5=50 time_num6=60 time_num7=70", 25, "time_num2=20 time_num3=25 time_num4=30 time_num7=60")]
    [InlineData(false, "time_num1=30", 40, "time_num1=30 time_num2=40")]
    [InlineData(false, "time_num1=30", 20, "time_num1=20 time_num2=30")]
    public void WinUpdatesTheTopSeven(bool classic, string stored, int score, string expected)
    {
        ToMainPlay(classic ? "Classic" : "TimeTrial");
        foreach (string pair in stored.Split(' ', System.StringSplitOptions.RemoveEmptyEntries))
        {
            PlayerPrefs.SetInt(pair.Split('=')[0], int.Parse(pair.Split('=')[1]));
        }
        GameManager game = GameObject.Find("GameManager").GetComponent<GameManager>();
        // Both fields are set so that either mode scores the same value, and UIScale is called
        // directly to run the win bookkeeping without playing.
        Constant.numJump = score;
        game.seconds = score;
        game.UIScale();
        foreach (string pair in expected.Split(' '))
        {
            Assert.Equal(int.Parse(pair.Split('=')[1]), PlayerPrefs.GetInt(pair.Split('=')[0]));
        }
    }
}
