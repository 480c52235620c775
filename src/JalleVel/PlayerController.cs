/*
 * Moves the paddle along x to follow the mouse each frame, keeping its y and z and stopping it
 * short of the two walls, which are found by name.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    private Rigidbody myRigidbody;

    void Start()
    {
        myRigidbody = GetComponent<Rigidbody>();
    }

    void Update()
    {
        GameObject wallLeft = GameObject.Find("Wall_Left");
        GameObject wallRight = GameObject.Find("Wall_Right");

        Vector3 paddlePos = Input.mousePosition;
        paddlePos = Camera.main.ScreenToWorldPoint(paddlePos);
        // The left wall's x scale serves as the margin on both sides; walls at -7 and 7 with scale
        // 1 let the paddle move strictly between -6 and 6, and when the mouse is outside that
        // range the paddle stays where it was.
        float wallSize = wallLeft.transform.localScale.x;

        //サイドバーの手前にくるまでマウスで移動
        if (wallLeft.transform.position.x + wallSize < paddlePos.x &
            wallRight.transform.position.x - wallSize > paddlePos.x)
        {

            paddlePos.y = this.transform.position.y;
            paddlePos.z = this.transform.position.z;

            this.transform.position = paddlePos;
        }
    }
}
