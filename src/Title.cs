/*
 * Runs the title screen. While act is true, OnGUI draws start, help and quit buttons. The help
 * button hands control to Opretion_Dic by clearing act, setting its act and resetting its count to
 * 0. Opretion_Dic gives control back by setting act again. Independently, Update spins this
 * object, sweeps the "spon" marker back and forth along x, and drops a copy of chary at the marker
 * every 25 frames.
 */
using UnityEngine;
public class Title : MonoBehaviour {
// タイトルのボタンを表示するフラグ.
    public bool act;
// 配置オブジェクト.
    public GameObject chary;
// 操作説明スクリプト格納.
    private Opretion_Dic ope;
// オブジェクトを配置する座標格納用.
    private GameObject spon;
// 画面のリサイズ幅.
    private float ori_width = 400;
// 画面のリサイズ高さ.
    private float ori_height = 300;
// オブジェクトを配置する間隔.
    private int spon_count;
// 配置座標の移動方向.
    private int spon_x = 1;
// Use this for initialization.
	void Start () {
        ope = gameObject.GetComponent<Opretion_Dic>();
        // Update uses spon every frame, so an object with this name must exist in the scene.
        spon = GameObject.Find("spon");
	}
// ボタン用GUI.
    void OnGUI() {
    // 作動中フラグか確認.
        if (act)
        {
        float scwidth = (Screen.width / ori_width);
        float scheight = (Screen.height / ori_height);
    // ゲーム開始のボタン.
            if (GUI.Button(new Rect(100 * scwidth, 180 * scheight, 200 * scwidth, 25 * scheight), "スタート"))
            {
                // Loads the scene named "chary".
                Application.LoadLevel("chary");
            }
    // 操作説明のボタン.
            if (GUI.Button(new Rect(100 * scwidth, 220 * scheight, 200 * scwidth, 25 * scheight), "操作説明"))
            {
                act = false;
				ope.act = true;
				ope.count = 0;
            }
    // 終了のボタン.
            if (GUI.Button(new Rect(100 * scwidth, 260 * scheight, 200 * scwidth, 25 * scheight), "エンド"))
            {
                Application.Quit();
            }
        }

    }
	// Update is called once per frame.
	void Update () {
		transform.Rotate(new Vector3(0f, -0.1f, 0f));
// オブジェクトを配置する座標移動.
        if (spon.transform.position.x <= -9.0f)
        {
            spon_x = 1;
        }
        // The marker moves 0.3 per frame, so it can pass ±9 by up to 0.3 before it turns back.
        if (spon.transform.position.x >= 9.0f)
        {
            spon_x = -1;
        }
// オブジェクトを配置する座標を移動.
        spon.transform.position += new Vector3(0.3f*spon_x, 0, 0); 
// オブジェクトの配置とオブジェクトの削除.
        if (spon_count == 0)
        {
        var instance = Instantiate(chary, spon.transform.position, spon.transform.rotation) as GameObject;
        // Each spawned copy is destroyed 3 seconds after it is placed.
        Destroy(instance, 3);
        }
        // The counter cycles from 0 to 24, so a copy spawns on one Update call in every 25.
        spon_count = (spon_count+1)%25;
	}
}
