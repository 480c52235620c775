/*
 * Keeps a physics ball moving at a speed that grows with the stage. Start places it on the
 * "Player" object and launches it diagonally. On every collision the velocity is first rescaled,
 * and then a paddle hit turns the ball away from the paddle's centre. Sounds play through
 * GameManager's static audio helpers. Block hits only trigger a sound here; scoring and removal
 * happen in BlockController.
 */
using UnityEngine;

public class BallController : MonoBehaviour {
    // 調整用速度
    float speed = 17.0f;

    // Ballの移動速度
    private Rigidbody myRigidbody;
    private Transform myTransform;

    // Blockの情報
    private Transform blockTransform;
    private AudioSource aud;

    // Use this for initialization
    private void Start() {

        // Paddleの場所に移動
        GameObject paddle = GameObject.Find("Player");
        this.transform.position = paddle.transform.position;

        // Rigidbodyを取得する
        myRigidbody = GetComponent<Rigidbody>();

        // Rigidbodyを飛ばします
        this.speed += GameManager.stageId;
        // Both components equal speed, so the launch magnitude is speed times √2 (about 24.04 at
        // stage 0) until the first collision rescales it.
        this.myRigidbody.velocity = new Vector3(speed, this.speed, 0);

        // Transformのキャッシュ
        myTransform = this.transform;

        // Blockの情報の取得
        blockTransform = GameObject.Find("Blocks").transform;
        // AudioSourceコンポーネントを取得
        aud = GetComponent<AudioSource>();
    }


    private void Update() {
    }


    /// <summary>
    /// The speed correction runs before the angle change, so a paddle bounce keeps the magnitude
    /// that BallSpeedCheck set.
    /// </summary>
    private void OnCollisionEnter(Collision collision) {
        // 速度補正
        BallSpeedCheck();

        // 角度補正
        BallAngleCheck(collision);
    }

    private void BallSpeedCheck() {
        // 速度補正
        Vector3 velocity = this.myRigidbody.velocity;

        // Min and max are both this.speed, so the result is always this.speed whatever the current
        // magnitude.
        float speed = Mathf.Clamp(velocity.magnitude, this.speed, this.speed);
        this.myRigidbody.velocity = velocity.normalized * speed;

        // Any vertical component below full speed is pushed to plus or minus speed while x is
        // kept, so the magnitude then exceeds speed; at speed 17 a velocity of (17, 0, 0) becomes
        // (17, 17, 0).
        float floor_v_p= 1.0f;
        // ボールのy軸が短い時間にバウンドさせていると
        // 水平軸による動きが増えます
        if (0 <= myRigidbody.velocity.y && myRigidbody.velocity.y < this.speed)
        {
            myRigidbody.velocity = new Vector3(myRigidbody.velocity.x, speed * floor_v_p, myRigidbody.velocity.z);
        }

        // The first branch leaves y at exactly speed, so this one only acts on downward
        // velocities.
        if (-this.speed < myRigidbody.velocity.y && myRigidbody.velocity.y < 0)
        {
            myRigidbody.velocity = new Vector3(myRigidbody.velocity.x, -speed * floor_v_p, myRigidbody.velocity.z);
        }

    }

    private void BallAngleCheck(Collision collision) {
        //パドルとの場合
        if (collision.gameObject.CompareTag("Player")) {
            // Direction is taken from the paddle's centre, not the contact point, so a ball
            // further to the side of the centre bounces off more sideways.
            Vector3 hitPos = collision.transform.position;

            // 衝突地点からの新しい方向を割り出す = 跳ね返る方向
            Vector3 direction = (this.myTransform.position - hitPos).normalized;

            // 今の速度を取っておく
            float speed = this.myRigidbody.velocity.magnitude;

            // 速度を合成する
            this.myRigidbody.velocity = (direction * speed);
            Debug.Log("speed 補正:" + myRigidbody.velocity.y.ToString());
            GameManager.AudioPaddle();
        }
        if (collision.gameObject.CompareTag("Block"))
        {
            GameManager.AudioBlock();
        }
    }
}
