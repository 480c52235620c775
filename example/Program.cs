// JalleVel のホスト: Unity の代わりに PlayScene を読み込み、1行のコマンドを1フレームに変える
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program {
    static GameObject shownBlocks;

    public static void Main() {
        Start();
        string line;
        // Reading stops at the end of input or at a line that is quit after trimming. Engine.Quit
        // then sends OnApplicationQuit to every live behaviour.
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit") {
            Command(line);
        }
        Engine.Quit();
    }

    public static void Start() {
        // LoadScene only records the scene name, so Build runs at the end of this first Step, and
        // the new objects get their Start calls inside that same frame.
        Engine.scenes["PlayScene"] = PlayScene.Build;
        SceneManager.LoadScene("PlayScene");
        Step();
        Print();
    }

    public static void Command(string line) {
        // Splitting with a count of 2 keeps everything after the first space as one argument, so
        // "hit Block0" gives the command hit and the prefix Block0.
        string[] words = line.Trim().Split(' ', 2);
        string arg = words.Length > 1 ? words[1] : "";
        switch (words[0]) {
            // The values set by click and key are cleared at the end of the Step after the switch,
            // so they last exactly one frame. The mouse position stays until the next mouse
            // command.
            case "click" when arg == "":
                Input.buttonDown = 0;
                break;
            case "mouse" when float.TryParse(arg, out float x):
                Input.mousePosition = new Vector3(x, 0, 0);
                break;
            // Enum.TryParse also accepts numbers such as "7", so IsDefined keeps out values that
            // are not KeyCode members.
            case "key" when Enum.TryParse(arg, out KeyCode key) && Enum.IsDefined(key):
                Input.keyDown = key;
                break;
            // The loop runs frames - 1 frames and the Step after the switch makes the last one, so
            // wait 3 runs three frames and wait 1 runs only one.
            case "wait" when int.TryParse(arg, out int frames) && frames > 0:
                for (int i = 1; i < frames; i++) {
                    Step();
                }
                break;
            case "hit" when arg != "":
                GameObject ball = GameObject.FindWithTag("Ball");
                // Takes the first live object whose name starts with arg, in scene order, so the
                // prefix Block0 picks whichever block copy comes first.
                GameObject other = Engine.live.Find(o => o.name.StartsWith(arg));
                if (ball == null || other == null) {
                    Console.WriteLine(ball == null ? "no ball in play" : "nothing named " + arg);
                    return;
                }
                if (!Engine.Contact(ball, other)) {
                    Console.WriteLine("paused: the contact is refused");
                    return;
                }
                break;
            // Unknown words, and commands whose guard fails, land here and run no frame.
            default:
                Console.WriteLine("unknown command: " + line);
                return;
        }
        Step();
        Print();
    }

    // 1フレーム: シーンを読み込んだらブロックの並びを表示する
    static void Step() {
        Engine.Frame();
        GameObject blocks = GameObject.Find("Blocks");
        // A new Blocks object appears only after a scene load, so the field prints once per load
        // rather than every frame.
        if (blocks != shownBlocks) {
            shownBlocks = blocks;
            Console.WriteLine(Field());
        }
    }

    // 上の段から: BlockMap の配置 (x = -5.5 から 1 ずつ, y = 4.0 から 0.61 ずつ)
    public static string Field() {
        char[,] field = new char[BlockMap.SizeY, BlockMap.SizeX];
        foreach (GameObject block in Engine.live.Where(o => o.transform.parent == shownBlocks.transform)) {
            Vector3 pos = block.transform.position;
            // Maps each layout position back to a grid cell. x = -5.5 gives column 0 and x = 5.5
            // gives column 11; y = 4.0 gives row 0 and y = 4.61 gives row 1. name[6] is the digit,
            // e.g. '6' for Block06(Clone).
            field[(int)Math.Round((pos.y - 4.0f) / 0.61f), (int)Math.Round(pos.x + 5.5f)] = block.name[6];
        }
        return string.Join("\n", Enumerable.Range(0, BlockMap.SizeY).Reverse()
            .Select(y => new string(Enumerable.Range(0, BlockMap.SizeX).Select(x => field[y, x] == '\0' ? '.' : field[y, x]).ToArray())));
    }

    static void Print() {
        foreach (string name in new[] { "ScoreText", "LifeText", "MessageText" }) {
            // Newlines are printed as a backslash and n, so each label stays on one output line.
            Console.WriteLine(name + ": " + GameObject.Find(name).GetComponent<Text>().text.Replace("\n", "\\n"));
        }
        GameObject ball = GameObject.FindWithTag("Ball");
        if (ball != null) {
            Vector3 p = ball.transform.position, v = ball.GetComponent<Rigidbody>().velocity;
            Console.WriteLine($"Ball: position ({p.x:F2}, {p.y:F2}) velocity ({v.x:F2}, {v.y:F2})");
        }
    }
}
