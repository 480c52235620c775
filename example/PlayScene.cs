// シーン PlayScene をコードで組み立てる (Unity のシーンファイルの代わり)
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class PlayScene {
    public static void Build() {
        // Each object built here joins Engine.live when constructed, except those made with the
        // second argument true, which stay out of the scene until copied.
        new GameObject("Main Camera").AddComponent<Camera>();
        Text score = new GameObject("ScoreText").AddComponent<Text>();
        Text life = new GameObject("LifeText").AddComponent<Text>();
        Text message = new GameObject("MessageText").AddComponent<Text>();
        // This one message Text is later handed to GameOver, GameClear and GameManager, so all
        // three write into the same label.
        message.gameObject.AddComponent<ResetText>();

        // Place sets the width through the x scale only, so the paddle is 2 units wide and centred
        // at (0, -4).
        GameObject player = Place("Player", 0, -4, 2);
        player.tag = "Player";
        player.AddComponent<PlayerController>();
        player.AddComponent<Rigidbody>();

        // 壁の内側 (-6 .. 6) にブロックが並ぶ
        Place("Wall_Left", -7, 2, 1);
        Place("Wall_Right", 7, 2, 1);
        Place("Wall_Top", 0, 8, 15);

        // The ball is built as a prefab, so FindWithTag("Ball") finds nothing until a copy of it
        // is made in the scene.
        GameObject ball = new GameObject("Ball", true) { tag = "Ball" };
        ball.AddComponent<BallController>();
        ball.AddComponent<Rigidbody>();
        ball.AddComponent<AudioSource>();

        // The bottom wall is 15 wide at y = -6 and carries GameOver, which gets the shared message
        // label and the ball prefab.
        GameOver gameOver = Place("Wall_Bottom", 0, -6, 15).AddComponent<GameOver>();
        gameOver.gameOverMessage = message;
        gameOver.ball = ball;

        // These are seven block prefabs named Block01 to Block07. The seventh character of each
        // name, its digit, is what Program.Field prints for a placed copy.
        GameObject[] blocks = Enumerable.Range(1, 7).Select(i => new GameObject("Block0" + i, true) { tag = "Block" }).ToArray();
        foreach (GameObject block in blocks) {
            block.AddComponent<BlockController>();
        }
        GameObject field = new GameObject("Blocks");
        BlockMap map = field.AddComponent<BlockMap>();
        map.block01 = blocks[0];
        map.block02 = blocks[1];
        map.block03 = blocks[2];
        map.block04 = blocks[3];
        map.block05 = blocks[4];
        map.block06 = blocks[5];
        map.block07 = blocks[6];
        field.AddComponent<GameClear>().gameClearMessage = message;

        GameObject managerObject = new GameObject("GameManager");
        managerObject.AddComponent<AudioSource>();
        GameManager manager = managerObject.AddComponent<GameManager>();
        manager.ScoreText = score;
        manager.LifeText = life;
        manager.MessageText = message;
        manager.gameBall = ball;
        // The clips carry only a name, which AudioSource.PlayOneShot prints after a note sign.
        manager.SoundPaddle = new AudioClip { name = "Paddle" };
        manager.SoundBlock = new AudioClip { name = "Block" };
        manager.SoundGameClear = new AudioClip { name = "GameClear" };
        manager.SoundGameOver = new AudioClip { name = "GameOver" };
        manager.SoundPlayOut = new AudioClip { name = "PlayOut" };
        manager.SoundStageClear = new AudioClip { name = "StageClear" };
        manager.SoundItemGet = new AudioClip { name = "ItemGet" };
    }

    /// <summary>
    /// Sets the position to (x, y, 0) and the scale to (width, 1, 1), so the object spans x -
    /// width/2 to x + width/2. For example, the right wall at 7 with width 1 covers 6.5 to 7.5.
    /// </summary>
    static GameObject Place(string name, float x, float y, float width) {
        GameObject o = new GameObject(name);
        o.transform.position = new Vector3(x, y, 0);
        o.transform.localScale = new Vector3(width, 1, 1);
        return o;
    }
}
