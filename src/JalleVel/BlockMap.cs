/*
 * Builds a stage's blocks from a text layout. InitMap copies one character per cell from the
 * MapData string for the stage into a 12 by 6 grid. CreateBlock turns each digit 1–7 into an
 * instance of the matching prefab, places it on a grid and parents it under the "Blocks" object.
 * Start copies the inspector prefabs into static fields first, then builds the layout for
 * GameManager.stageId.
 */
using UnityEngine;

public class BlockMap : MonoBehaviour {
    // Prefab
    public GameObject block01;
    public GameObject block02;
    public GameObject block03;
    public GameObject block04;
    public GameObject block05;
    public GameObject block06;
    public GameObject block07;

    /// <summary>
    /// Sized from the static SizeX and SizeY, which are set during type initialization before this
    /// instance initializer runs, so the grid is 12 by 6.
    /// </summary>
    internal char[,] mapArray { get; set; } = new char[SizeX, SizeY];

    // スタートの位置
    private float posX = -5.5f;
    private float posY = 4.0f;

    // ブロックの配置数
    internal static int SizeX = 12;
    internal static int SizeY = 6;

    // プロパティ
    public static GameObject block_01;
    public static GameObject block_02;
    public static GameObject block_03;
    public static GameObject block_04;
    public static GameObject block_05;
    public static GameObject block_06;
    public static GameObject block_07;

    // Use this for initialization
    private void Start() {

        // プロパティに代入する
        block_01 = this.block01;
        block_02 = this.block02;
        block_03 = this.block03;
        block_04 = this.block04;
        block_05 = this.block05;
        block_06 = this.block06;
        block_07 = this.block07;

        CreateBlock(GameManager.stageId);
    }

    // Update is called once per frame
    private void Update() {
    }

    internal void CreateBlock(int mapId) {
        // ブロックをMAPの配列に設定
        this.InitMap(mapId);

        // Row y grows upwards: a cell's x is x - 5.5 and its y is y × 0.61 + 4.0, so cell (11, 5)
        // lands at (5.5, 7.05).
        for (int y = 0; y < SizeY; y++) {
            for (int x = 0; x < SizeX; x++) {
                // ブロックの位置を求める
                Vector3 pos = new Vector3(x + posX, y * 0.61f + posY, 0);
                // ブロックのインスタンス化
                GameObject block;
                switch (this.mapArray[x, y]) {
                    case '1':
                        block = Instantiate(block_01);
                        break;
                    case '2':
                        block = Instantiate(block_02);
                        break;
                    case '3':
                        block = Instantiate(block_03);
                        break;
                    case '4':
                        block = Instantiate(block_04);
                        break;
                    case '5':
                        block = Instantiate(block_05);
                        break;
                    case '6':
                        block = Instantiate(block_06);
                        break;
                    case '7':
                        block = Instantiate(block_07);
                        break;
                    // Any character other than '1' to '7' leaves the cell empty.
                    default:
                        continue;
                }
                // 場所の移動
                block.transform.position = pos;

                // 親を"Blocks"にする
                block.transform.parent = GameObject.Find("Blocks").transform;
            }
        }
    }

    /// <summary>
    /// Each MapData string is read row by row, with cell (x, y) at index y × 12 + x, so it needs at
    /// least 72 characters; cell (3, 2) reads index 27. A mapId above 4 or below 0 reuses mapData4.
    /// </summary>
    internal void InitMap(int mapId) {
        // ブロックデータをMapArrayに設置
        for (int y = 0; y < SizeY; y++) {
            for (int x = 0; x < SizeX; x++) {
                switch (mapId) {
                    case 0:
                        this.mapArray[x, y] = char.Parse(MapData.mapData0.Substring((y * SizeX) + x, 1));
                        break;
                    case 1:
                        this.mapArray[x, y] = char.Parse(MapData.mapData1.Substring((y * SizeX) + x, 1));
                        break;
                    case 2:
                        this.mapArray[x, y] = char.Parse(MapData.mapData2.Substring((y * SizeX) + x, 1));
                        break;
                    case 3:
                        this.mapArray[x, y] = char.Parse(MapData.mapData3.Substring((y * SizeX) + x, 1));
                        break;
                    case 4:
                        this.mapArray[x, y] = char.Parse(MapData.mapData4.Substring((y * SizeX) + x, 1));
                        break;
                    default:
                        this.mapArray[x, y] = char.Parse(MapData.mapData4.Substring((y * SizeX) + x, 1));
                        break;
                }
            }
        }
    }

}
