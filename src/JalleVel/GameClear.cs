/*
 * Each frame while a game is running, checks whether the object this script is attached to has no
 * children left. When it is empty, the stage ends once: after the last stage it awards point2000
 * and sets IsGameClear, otherwise it awards point1000 and sets IsStageClear. It then removes the
 * ball and freezes time until GameManager handles the next click.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameClear : MonoBehaviour {
    private Transform myTransform;
    public Text gameClearMessage;

    // Use this for initialization
    private void Start() {
        myTransform = transform;
    }

    // Update is called once per frame
    private void Update() {
        //ブロックが周りにない時
        if (GameManager.IsGameStart &
            (GameManager.IsStageClear == false) &
            myTransform.childCount == 0) {
            // True once stageId reaches maxStageId; with maxStageId 4, stage 4 is the final clear
            // while stage 3 leads to the next stage.
            if (GameManager.maxStageId < GameManager.stageId + 1) {
                gameClearMessage.text = "ALL Clear !\nClick ReStart.";
                gameClearMessage.color = new Color32(39, 224, 120, 255);
                GameManager.Score += GameManager.point2000;
                GameManager.IsGameClear = true;
                // Clearing IsGameStart, together with the clear flag, stops this check from firing
                // again on the next frame.
                GameManager.IsGameStart = false;
                GameManager.AudioGameClear();
            } else {
                gameClearMessage.text = "Clear !\nClick Next Stage.";
                GameManager.Score += GameManager.point1000;
                GameManager.IsStageClear = true;
                GameManager.IsGameStart = false;
                GameManager.AudioStageClear();
            }
            GameManager.UpdateScoreDisp();
            Destroy(GameObject.FindWithTag("Ball"));
            Time.timeScale = 0;
        }
    }
}
