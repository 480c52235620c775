/*
 * Holds the game's shared state in static fields: score, lives, stage number and the flags that
 * BallController, BlockController, GameClear and GameOver read and set. Start copies the
 * inspector's texts, clips and ball prefab into statics, so the static display and sound helpers
 * only work after it has run in the current scene. Update turns mouse clicks into the next step of
 * play according to the flags: first launch, relaunch after losing a ball, next stage, or full
 * restart. The last two reload "PlayScene", which runs Start again while the statics carry over.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class GameManager : MonoBehaviour {
    // メッセージ
    public Text ScoreText;
    public Text LifeText;
    public Text MessageText;

    //プロパティ
    internal static Text txtScore;
    internal static Text txtLife;
    internal static Text txtMessage;

    public GameObject gameBall;

    public static GameObject ball;
    // サウンド
    public AudioClip SoundPaddle;
    public AudioClip SoundBlock;
    public AudioClip SoundGameClear;
    public AudioClip SoundGameOver;
    public AudioClip SoundPlayOut;
    public AudioClip SoundStageClear;
    public AudioClip SoundItemGet;

    //プロパティ
    public static AudioClip S_Paddle;
    public static AudioClip S_Block;
    public static AudioClip S_GameClear;
    public static AudioClip S_GameOver;
    public static AudioClip S_PlayOut;
    public static AudioClip S_StageClear;
    public static AudioClip S_ItemGet;
    /// <summary>
    /// Shared by all the static Audio methods and set in Start.
    /// </summary>
    private static AudioSource aud;

    // ゲームフラグ
    internal static bool IsGameStart = false;
    internal static bool IsGameOver = false;
    internal static bool IsGameClear = false;
    internal static bool IsPlayOut = false;
    internal static bool IsStageClear = false;

    //ライフ
    private static int DefaultBallCount { get; } = 3;
    /// <summary>
    /// PlayerPrefs key under which the high score is saved and loaded.
    /// </summary>
    private static string keyHighScore { get; set; } = "HightScore";

    //プロパティ
    public static int Score { get; set; } = 0;
    public static int HighScore { get; set; } = 0;

    // 得点変数
    public static int point100 = 100;
    public static int point200 = 200;
    public static int point500 = 500;
    public static int point1000 = 1000;
    public static int point2000 = 2000;

    /// <summary>
    /// Static, so the count survives scene reloads; only InitGame resets it.
    /// </summary>
    public static int LifeBall = DefaultBallCount;

    private static int startStageId = 0;
    /// <summary>
    /// Zero-based; the score line shows stageId + 1.
    /// </summary>
    public static int stageId = startStageId;
    /// <summary>
    /// GameClear treats a stageId at or above this as the final stage, and BlockMap maps ids above
    /// 4 to the last layout.
    /// </summary>
    public static int maxStageId = 4;

    // Use this for initialization
    private void Start() {

        //プロパティにコピー
        ball = gameBall;
        S_Paddle = SoundPaddle;
        S_Block = SoundBlock;
        S_GameClear = SoundGameClear;
        S_GameOver = SoundGameOver;
        S_PlayOut = SoundPlayOut;
        S_StageClear = SoundStageClear;
        S_ItemGet = SoundItemGet;

        // テキストエリア
        txtLife = LifeText;
        txtMessage = MessageText;
        txtScore = ScoreText;

        //残機情報表示
        UpdateLifeDisp();

        // スコア情報表示
        UpdateScoreDisp();

        // AudioSourceコンポーネントを取得
        aud = GetComponent<AudioSource>();
        // SEの音量を３０％に設定
        aud.volume = 0.3f;

        //ハイスコアの取得
        HighScore = PlayerPrefs.GetInt(keyHighScore);

        //ハイスコア表示
        UpdateScoreDisp();

        //表示を更新して再スタート
        if (IsGameStart) {
            // Reached after a click in Update that set IsGameStart and then reloaded the scene, so
            // the next stage or a restart begins without another click.
            Instantiate(ball);
            AudioPaddle();
        } else {
            MessageText.text = "Click Start !";
        }
    }

    // Update is called once per frame
    private void Update() {
        // 残機情報を表示
        if (IsPlayOut) {
            UpdateLifeDisp();
        }
        // 残機情報を表示
        if (IsGameOver) {
            UpdateLifeDisp();
        }
        // クリックした時の処理
        if (!IsGameStart) {
            //ボール初期化
            if (Input.GetMouseButtonDown(0)) {
                //フラグを立てる
                IsGameStart = true;
                // メッセージを消す
                MessageText.text = string.Empty;
                // 残機情報を表示
                UpdateLifeDisp();
                // スコア情報を表示
                UpdateScoreDisp();
                // Also reached by the click that ends a stage clear, game over or game clear,
                // since IsGameStart is false then; the same click sets IsGameStart before the
                // branches below reload the scene.
                Instantiate(ball);
                AudioPaddle();
            }
        }

        // ゲームオーバー
        // クリックした時の処理
        if (IsPlayOut) {
            // ボール
            if (Input.GetMouseButtonDown(0)) {
                // 表示を元に戻す
                MessageText.text = string.Empty;
                // Timeスケールを１にする
                Time.timeScale = 1;
                // ボールを作る
                Instantiate(ball);
                //フラグを下す
                IsPlayOut = false;
            }
        }

        //ステージクリア
        if (IsStageClear && Input.GetMouseButtonDown(0)) {

            //ステージＩＤ
            stageId++;
            //フラグを下す
            IsStageClear = false;
            // 表示を元に戻す
            MessageText.text = string.Empty;

            // Undoes the freeze set by GameClear; timeScale is global and keeps its value across
            // scene loads.
            Time.timeScale = 1;

            //PlayScene に遷移する
            SceneManager.LoadScene("PlayScene");
        }

        // クリックした時の処理
        if (IsGameOver && Input.GetMouseButtonDown(0)) {
            // 表示を元に戻す
            MessageText.text = string.Empty;
            // Timeスケールを１にする
            Time.timeScale = 1;

            // Saves the high score and resets score, stage, lives and the end flags; IsGameStart
            // has already been set by the click check above.
            InitGame();

            //PlayScene に遷移する
            SceneManager.LoadScene("PlayScene");
        }

        //ゲームクリア
        if (IsGameClear && Input.GetMouseButtonDown(0)) {
            // 表示を元に戻す
            MessageText.text = string.Empty;
            // Timeスケールを１にする
            Time.timeScale = 1;

            InitGame();

            //PlayScene に遷移する
            SceneManager.LoadScene("PlayScene");
        }

        // S toggles mute on the shared AudioSource.
        if (Input.GetKeyDown(KeyCode.S)) {
            //ミュートボタン
            if (aud.mute) {
                aud.mute = false;
            } else {
                aud.mute = true;
            }
        }

        // P toggles timeScale between 0 and 1, and this also applies to the freezes set at
        // play-out, stage clear and game over.
        if (Input.GetKeyDown(KeyCode.P)) {
            //ポーズボタン
            if (Time.timeScale == 0) {
                Time.timeScale = 1;
            } else {
                Time.timeScale = 0;
            }
        }
    }

    /// <summary>
    /// Draws one asterisk per remaining life, so 3 lives give "***" and zero or fewer give an empty
    /// string.
    /// </summary>
    internal static void UpdateLifeDisp() {
        string lifeTxt = string.Empty;

        for (int i = 0; i < LifeBall; i++) {
            lifeTxt += "*";
        }
        txtLife.text = lifeTxt;
    }

    /// <summary>
    /// Raises HighScore before drawing, so the shown high score never falls below the current
    /// score; it reaches PlayerPrefs only through InitGame and OnApplicationQuit.
    /// </summary>
    internal static void UpdateScoreDisp() {
        // ハイスコアの更新
        if (HighScore < Score) {
            HighScore = Score;
        }

        txtScore.text = "Stage:" + (stageId + 1).ToString() + "   Score:" + Score.ToString() + "   HighScore:" + HighScore.ToString();
    }

    /// <summary>
    /// The high score is written before Score is reset so the finished game's best is kept;
    /// IsPlayOut, IsStageClear and IsGameStart are left unchanged.
    /// </summary>
    internal static void InitGame() {
        // ハイスコアの設定
        PlayerPrefs.SetInt(keyHighScore, HighScore);

        //各種情報の初期化
        Score = 0;
        stageId = startStageId;
        LifeBall = DefaultBallCount;
        IsGameClear = false;
        IsGameOver = false;
    }

    /// <summary>
    /// Each Audio helper plays its clip once on the shared source, so sounds can overlap; aud must
    /// already be set by Start.
    /// </summary>
    internal static void AudioPaddle() {
        aud.PlayOneShot(S_Paddle);
    }

    internal static void AudioBlock() {
        aud.PlayOneShot(S_Block);
    }

    internal static void AudioPlayOut() {
        aud.PlayOneShot(S_PlayOut);
    }

    internal static void AudioGameClear() {
        aud.PlayOneShot(S_GameClear);
    }

    internal static void AudioStageClear() {
        aud.PlayOneShot(S_StageClear);
    }

    internal static void AudioGameOver() {
        aud.PlayOneShot(S_GameOver);
    }

    internal static void AudioItemGet() {
        aud.PlayOneShot(S_ItemGet);
    }

    /// <summary>
    /// WaitForSeconds counts scaled time, so the wait does not advance while timeScale is 0; after
    /// it, the steps match the stage-clear click branch in Update.
    /// </summary>
    IEnumerator CorStageClear() {
        //サウンド再生
        AudioStageClear();

        //数秒待機
        yield return new WaitForSeconds(1f);

        // 表示を元に戻す
        MessageText.text = string.Empty;

        //フラグを下す
        IsStageClear = false;

        Time.timeScale = 1;

        //ステージＩＤ
        stageId++;

        //PlayScene に遷移する
        SceneManager.LoadScene("PlayScene");
    }


    /// <summary>
    /// After one scaled second, marks the game as over and not running.
    /// </summary>
    IEnumerator CorGameOver() {
        yield return new WaitForSeconds(1f);

        IsGameOver = true;
        IsGameStart = false;
    }

    /// <summary>
    /// Saves the high score on exit, in addition to the save in InitGame.
    /// </summary>
    private void OnApplicationQuit() {
        PlayerPrefs.SetInt(keyHighScore, HighScore);
    }
}
