/*
 * Handles the ball reaching the object this script sits on. Each collision costs a life, destroys
 * the colliding object and freezes time. When lives reach 0 the game ends; otherwise IsPlayOut is
 * set so GameManager waits for a click to launch a new ball.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameOver : MonoBehaviour {
    private DateTime stTime { get; set; } = DateTime.MinValue;

    public GameObject ball;
    public Text gameOverMessage;

    private bool IsWait { get; set; }

    // Use this for initialization
    private void Start() {
    }

    // Update is called once per frame
    private void Update() {
    }

    private void OnCollisionEnter(Collision collision) {

        // 残機を減らす
        GameManager.LifeBall--;

        //LifeBallが0ならゲームオーバー
        if (GameManager.LifeBall == 0) {
            gameOverMessage.text = "Game Over !\nClick ReStart.";
            gameOverMessage.color = new Color32(255, 132, 47, 255);   // ひわだ(灰)
            Destroy(collision.gameObject);
            GameManager.AudioGameOver();

            //ゲーム関係
            GameManager.UpdateLifeDisp();
            Time.timeScale = 0;
            GameManager.IsGameOver = true;
            // IsGameStart is cleared only in this branch, so a play-out keeps the game running and
            // GameClear keeps checking after the relaunch.
            GameManager.IsGameStart = false;
        } else {
            gameOverMessage.text = "!\nClick Start.";
            Destroy(collision.gameObject);
            GameManager.AudioPlayOut();

            //ゲーム関係
            GameManager.UpdateLifeDisp();
            Time.timeScale = 0;
            GameManager.IsPlayOut = true;
        }
    }

    /// <summary>
    /// Sets IsPlayOut after one second of scaled time, so the wait does not finish while timeScale
    /// is 0.
    /// </summary>
    IEnumerator CorPlayOut() {
        yield return new WaitForSeconds(1f);

        GameManager.IsPlayOut = true;
    }


    IEnumerator CorGameOver() {
        yield return new WaitForSeconds(1f);

        GameManager.IsGameOver = true;
        GameManager.IsGameStart = false;
    }
}
