/*
 * Moves the player each frame while game_main.game is true. The mouse near the screen edges turns
 * it, and the mouse buttons choose speed and footstep interval. Holding the right button raises
 * the gun and sends Shot_Act true to this object's components. The Horizontal and Vertical axes
 * move it along its own axes. A footstep sound replays when an axis is at exactly 1 and the
 * se_count countdown is 0.
 */
using UnityEngine;
public class charcter : MonoBehaviour {
// 移動値.
private float Speed;
// ダッシュ.
    public float dashSpeed;
// 通常.
    public float nomalSpeed;
// 銃を構えてるとき.
    public float setSpeed;
// SE間隔格納.
    public int se_count;
// SE間隔最大値.
	private int se_count_max;
// 回転速度.
    public float rotateSpeed = 1.0f;
// 銃.
    private GameObject gun;
// 銃の射撃時.
    private GameObject gun_act_p;
// 銃の非射撃時.
    private GameObject gun_pass_p;
// プレイヤー本体.
    private Rigidbody rigid;
// SEオブジェ.
    private AudioSource se;
// ゲームシステム.
    private Game_Main game_main;
// 銃を構えるSE.
    public AudioClip set_sound;
// Use this for initialization.
	void Start () {
		gun = GameObject.Find("gun");
        gun_act_p = GameObject.Find("gun_act_p");
        gun_pass_p = GameObject.Find("gun_pass_p");
        rigid = GetComponent<Rigidbody>();
        game_main = GameObject.Find("game_main").GetComponent<Game_Main>();
        se = GameObject.Find("plyer_oudio").GetComponent<AudioSource>();
	}
// Y回転の配置.
    void Rotation_Y()
    {
        int s_width = Screen.width;
        Vector3 pos = Input.mousePosition;
		// マウスの座標を取得しキャラを回転.
        if (pos.x <= (s_width/8 * 1))
        {
                    transform.Rotate(new Vector3(0, -rotateSpeed * 2, 0));
        }
        else if (pos.x <= (s_width/4))
        {
                    transform.Rotate(new Vector3(0, -rotateSpeed, 0));
        }
        if (pos.x >= (s_width - s_width/8 * 1))
        {
                    transform.Rotate(new Vector3(0, rotateSpeed * 2, 0));
        }
        else if (pos.x >= (s_width - s_width/4))
        {
                    transform.Rotate(new Vector3(0, rotateSpeed, 0));
        }
    }
	// Update is called once per frame.
	void Update () {
		if (game_main.game){
        Rotation_Y();
// プレイヤーがゲームデバイスの左クリック入力を検知し移動速度をセット.
        if (Input.GetMouseButton(0) && !Input.GetMouseButton(1))
        {
            Speed = dashSpeed;
			se_count_max = 15;
        }
        else
        {
            Speed = nomalSpeed;
			se_count_max = 20;
        }
// プレイヤーがゲームデバイスの右クリック入力を検知し銃を構える.
        if (Input.GetMouseButtonDown(1))
        {
            // Plays only on the frame the right button goes down.
            se.PlayOneShot(set_sound);
            gun.transform.position = gun_act_p.transform.position;
        }
// プレイヤーがゲームデバイスの右クリック解除を検知し銃を戻す.
        if (Input.GetMouseButtonUp(1))
        {
            gun.transform.position = gun_pass_p.transform.position;
            gun.transform.rotation = gun_pass_p.transform.rotation;
        }

        // Comes after the dash check, so holding both buttons ends with setSpeed and an interval
        // of 30.
        if (Input.GetMouseButton(1))
        {
            SendMessage("Shot_Act", true);
            Speed = setSpeed;
			se_count_max = 30;
        }
        else
        {
            SendMessage("Shot_Act", false);
        }
		
        float x = Input.GetAxis("Horizontal");
        float z = Input.GetAxis("Vertical");

        // Axis values scale Speed, so a half-tilted axis moves half as far each frame.
        transform.position += transform.right * x * Speed;
        transform.position += transform.forward * z * Speed;
		
		// && binds before ||, so either axis at exactly 1 starts the sound; negative values never
		// do.
		if (Input.GetAxis("Horizontal") == 1 && se_count == 0 || Input.GetAxis("Vertical") == 1 && se_count == 0){
			se_count = se_count_max;
			se.PlayOneShot(se.clip);
		}
		// After a reset to 15, the countdown reaches 0 fourteen frames later, so a dash replays
		// the sound every 15 frames.
		if (se_count > 0){
			se_count -= 1;
		}
	}
	}
    void OnCollisionEnter(Collision collision)
    {
    }
}
