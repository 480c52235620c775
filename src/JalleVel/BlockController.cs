/*
 * Scores a block when the ball hits it and removes it, choosing the points and the number of hits
 * from the prefix of the object's name.
 */
using UnityEngine;

public class BlockController : MonoBehaviour {
    /// <summary>
    /// Hits taken so far; only Block06 blocks read it, and they go on the second hit.
    /// </summary>
    private int count = 0;



    // Use this for initialization
    private void Start() {

    }

    // Update is called once per frame
    private void Update() {

    }

    private void OnCollisionEnter(Collision collision) {
        count++;

        // 名前で何の色か分けて次のブロックを自はす
        if (this.gameObject.name.StartsWith("Block06")) {
            if (count == 2) {
                GameManager.Score += GameManager.point200;
                GameManager.UpdateScoreDisp();
                Destroy(this.gameObject);
            }
        } else {
            // Names starting with Block07 also take this branch, so together with the check below
            // they earn point100 plus point500 (600) and add one life.
            GameManager.Score += GameManager.point100;
            GameManager.UpdateScoreDisp();
            Destroy(this.gameObject);
        }

        if (this.gameObject.name.StartsWith("Block07")) {
            GameManager.AudioItemGet();
            GameManager.Score += GameManager.point500;
            GameManager.LifeBall++;
            GameManager.UpdateScoreDisp();
            GameManager.UpdateLifeDisp();
            Destroy(this.gameObject);
        }
    }
}
