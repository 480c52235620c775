/*
 * Plays whole games through Program's text commands and checks the labels, the printed field,
 * GameManager's static score and life fields, and the sounds and log lines written to the console.
 * Each test resets GameManager's static state with Fresh and then builds the scene with
 * Program.Start, which runs one frame. The constructor deletes the saved preferences file and
 * sends console output to a new StringWriter, so output checks see only the current test.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// スクリプトは static に状態を持つので、テストは一つずつ
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {
    readonly StringWriter output = new StringWriter();

    public GameTests() {
        // Without this, a high score saved by an earlier test would appear as HighScore in the
        // next one.
        File.Delete("PlayerPrefs.txt");
        Console.SetOut(output);
    }

    // 新しいゲームの状態: stage は stageId から
    static void Fresh(int stageId = 0) {
        // Static fields outlive scene loads, so loading a new scene alone would carry over the
        // previous game's score, lives and stage.
        GameManager.IsGameStart = GameManager.IsGameOver = GameManager.IsGameClear = false;
        GameManager.IsPlayOut = GameManager.IsStageClear = false;
        GameManager.Score = GameManager.HighScore = 0;
        GameManager.LifeBall = 3;
        GameManager.stageId = stageId;
        Time.timeScale = 1;
    }

    static void NewGame(int stageId = 0) {
        Fresh(stageId);
        Program.Start();
    }

    static void Run(params string[] commands) {
        foreach (string command in commands) {
            Program.Command(command);
        }
    }

    static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;

    static GameObject Ball => GameObject.FindWithTag("Ball");

    static Vector3 BallVelocity => Ball.GetComponent<Rigidbody>().velocity;

    static int BlockCount => GameObject.Find("Blocks").transform.childCount;

    // 上の段から、'0' は '.'
    static string Field(string map) => string.Join("\n", Enumerable.Range(0, 6).Reverse().Select(y => map.Substring(y * 12, 12).Replace('0', '.')));

    static void ClearStage() {
        // "hit Block0" strikes the first live block each time, so a block that needs two hits,
        // such as Block06, simply takes two rounds.
        while (GameObject.FindWithTag("Block") != null) {
            Run("hit Block0");
        }
    }

    [Fact]
    public void StageStartsWithItsMap() {
        NewGame();
        Assert.Contains(Field(MapData.mapData0), output.ToString());
        Assert.Equal("Stage:1   Score:0   HighScore:0", Text("ScoreText"));
        Assert.Equal("***", Text("LifeText"));
        Assert.Equal("Click Start !", Text("MessageText"));
    }

    [Fact]
    public void StageIndexPastTheLastLaysOutTheLastMap() {
        NewGame(5);
        // Stage index 5 is past the last map, yet the layout equals mapData4.
        Assert.Equal(Field(MapData.mapData4), Program.Field());
    }

    [Fact]
    public void PaddleFollowsTheMouseBetweenTheWalls() {
        NewGame();
        Transform paddle = GameObject.Find("Player").transform;
        Run("mouse 3");
        Assert.Equal(3, paddle.position.x);
        Run("mouse 6.5", "mouse -6.5");
        // Neither ±6.5 moves the paddle from where mouse 3 put it.
        Assert.Equal(3, paddle.position.x);
    }

    [Fact]
    public void ClickLaunchesTheBallFromThePaddle() {
        NewGame();
        Run("mouse 2", "click");
        // With the paddle at x = 2, the ball starts at about 2.34 and moves at (17, 17).
        Assert.Equal(2.34f, Ball.transform.position.x, 3);
        Assert.Equal(new Vector3(17, 17, 0), BallVelocity);
        Assert.Contains("♪ Paddle", output.ToString());
    }

    [Fact]
    public void ContactKeepsTheSpeedAndThePaddleSendsTheBallAwayFromItsCentre() {
        NewGame();
        Run("click", "hit Wall_Left");
        // After the left wall, y is still 17 and x is about 12.02. After the paddle at 3, x turns
        // negative, y stays positive and a speed line is logged.
        Assert.Equal(17, BallVelocity.y);
        Assert.Equal(12.02f, BallVelocity.x, 2);
        Run("mouse 3", "hit Player");
        Assert.True(BallVelocity.x < 0 && BallVelocity.y > 0);
        Assert.Contains("speed 補正:", output.ToString());
        Run("hit Block0");
        Assert.Contains("♪ Block", output.ToString());
    }

    [Fact]
    public void BlocksScoreAndBlock06NeedsTwoHits() {
        NewGame();
        // Block01 adds 100 and removes its block, leaving 33 of the stage's 34.
        Run("click", "hit Block01");
        Assert.Equal(100, GameManager.Score);
        Assert.Equal(33, BlockCount);
        // The first hit on Block06 neither scores nor removes it; the second adds 200.
        Run("hit Block06");
        Assert.Equal(100, GameManager.Score);
        Assert.Equal(33, BlockCount);
        Run("hit Block06");
        Assert.Equal(300, GameManager.Score);
        Assert.Equal(32, BlockCount);
        Assert.Equal("Stage:1   Score:300   HighScore:300", Text("ScoreText"));
    }

    [Fact]
    public void Block07GivesSixHundredAndOneMoreLife() {
        NewGame(4);
        // On stage index 4, Block07 adds 600 and raises three lives to four.
        Run("click", "hit Block07");
        Assert.Equal(600, GameManager.Score);
        Assert.Equal("****", Text("LifeText"));
        Assert.Contains("♪ ItemGet", output.ToString());
    }

    [Fact]
    public void LostBallPausesUntilClick() {
        NewGame();
        // Losing the ball costs one life, removes the ball and stops time until the next click.
        Run("click", "hit Wall_Bottom");
        Assert.Equal("**", Text("LifeText"));
        Assert.Equal("!\nClick Start.", Text("MessageText"));
        Assert.Contains("♪ PlayOut", output.ToString());
        Assert.Null(Ball);
        Assert.Equal(0, Time.timeScale);
        Run("click");
        Assert.NotNull(Ball);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void GameOverAndRestart() {
        NewGame();
        // Three losses after one 100-point block end the game. The click that follows restarts at
        // score 0 with 100 kept as the high score.
        Run("click", "hit Block01", "hit Wall_Bottom", "click", "hit Wall_Bottom", "click", "hit Wall_Bottom");
        Assert.Equal("Game Over !\nClick ReStart.", Text("MessageText"));
        Run("click");
        Assert.Equal("Stage:1   Score:0   HighScore:100", Text("ScoreText"));
        Assert.Equal("***", Text("LifeText"));
        Assert.NotNull(Ball);
    }

    [Fact]
    public void StageClearAndNextStageWithAFasterBall() {
        NewGame();
        Run("click");
        ClearStage();
        int score = GameManager.Score;
        // ClearStage leaves no Block-tagged object, and the single frame of wait 1 adds the 1000
        // bonus.
        Run("wait 1");
        Assert.Equal(score + 1000, GameManager.Score);
        Assert.Equal("Clear !\nClick Next Stage.", Text("MessageText"));
        Assert.Contains("♪ StageClear", output.ToString());
        Assert.Null(Ball);
        Assert.Equal(0, Time.timeScale);
        Run("click");
        Assert.Equal(Field(MapData.mapData1), Program.Field());
        Assert.Equal("", Text("MessageText"));
        // The next stage launches at 18 instead of 17.
        Assert.Equal(new Vector3(18, 18, 0), BallVelocity);
    }

    [Fact]
    public void AllClearAndRestart() {
        NewGame(4);
        Run("click");
        ClearStage();
        int score = GameManager.Score;
        Run("wait 1");
        // Clearing the last stage adds 2000 instead of 1000.
        Assert.Equal(score + 2000, GameManager.Score);
        Assert.Equal("ALL Clear !\nClick ReStart.", Text("MessageText"));
        Assert.Contains("♪ GameClear", output.ToString());
        Run("click");
        Assert.Equal("Stage:1   Score:0   HighScore:" + (score + 2000), Text("ScoreText"));
    }

    [Fact]
    public void KeySMutesAndUnmutes() {
        NewGame();
        // After the first key S no note prints at all, not even the launch's paddle sound; a
        // second key S brings the notes back.
        Run("key S", "click", "hit Block0");
        Assert.DoesNotContain("♪", output.ToString());
        Run("key S", "hit Block0");
        Assert.Contains("♪ Block", output.ToString());
    }

    [Fact]
    public void KeyPPausesTheBallAndRefusesContacts() {
        NewGame();
        Run("click", "key P");
        Vector3 position = Ball.transform.position;
        // While paused, two frames leave the ball in place and the contact is refused, so nothing
        // scores. After the second key P, the same hit scores 100.
        Run("wait 2", "hit Block0");
        Assert.Equal(position, Ball.transform.position);
        Assert.Equal(0, GameManager.Score);
        Run("key P", "hit Block0");
        Assert.Equal(100, GameManager.Score);
        Assert.NotEqual(position, Ball.transform.position);
    }

    [Fact]
    public void HighScoreLastsToTheNextRun() {
        // The first run clicks, breaks Block01 and quits. The second reads empty input, so it only
        // builds the scene and quits.
        Console.SetIn(new StringReader("click\nhit Block01\nquit\n"));
        Fresh();
        Program.Main();
        Console.SetIn(new StringReader(""));
        Fresh();
        Program.Main();
        // Fresh zeroed HighScore, so the 100 can only come from PlayerPrefs.txt, which the
        // constructor deleted just once, before both runs.
        Assert.Equal("Stage:1   Score:0   HighScore:100", Text("ScoreText"));
    }
}
