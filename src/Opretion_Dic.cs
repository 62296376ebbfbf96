/*
 * Shows a sequence of help images over the title screen. Title's help button sets act and resets
 * count to 0; the next and back buttons step count, and Update shows ope_img[count] for counts 0
 * to 3. Any other count hides the image, clears act and sets Title's act. Both components must
 * share one GameObject, since each finds the other with GetComponent.
 */
using UnityEngine;
using UnityEngine.UI;
public class Opretion_Dic : MonoBehaviour {
// 操作説明を表示中のフラグ.
    public bool act;
// 説明用画像の表示先.
    public Image ope;
// タイトルスクリプト格納.
    private Title title;
// 説明用画像.
    public Sprite[] ope_img = new Sprite[5];
// 画面のリサイズ幅.
    private float ori_width = 400;
// 画面のリサイズ高さ.
    private float ori_height = 300;
// 表示する説明用画像.
	public int count = -1;
// Use this for initialization.
	void Start () {
        title = gameObject.GetComponent<Title>();
	}
// ボタン用GUI.
    void OnGUI(){
// 作動中は表示.
        if (act){
        ope.color = new Color(255f, 255f, 255f, 255f);
        // Buttons use a 400x300 reference layout. For example, on an 800x600 screen scwidth is 2,
        // so the next button sits at x 720.
        float scwidth = (Screen.width / ori_width);
        float scheight = (Screen.height / ori_height);
        if (GUI.Button(new Rect(360 * scwidth, 150 * scheight, 25 * scwidth, 25 * scheight), "次に"))
        {
                count++;
        }
        if (GUI.Button(new Rect(10 * scwidth, 150 * scheight, 25 * scwidth, 25 * scheight), "戻る"))
        {
				// Going back from the first image gives -1, which Update's default branch treats
				// as leaving.
				count--;
        }
        }
    }
	// Update is called once per frame.
	void Update () {
		switch(count){
			// 1枚目の説明用画像.
			case 0:
				ope.sprite = ope_img[0];
			break;
			// 2枚目の説明用画像.
			case 1:
				ope.sprite = ope_img[1];
			break;
			// 3枚目の説明用画像.
			case 2:
				ope.sprite = ope_img[2];
			break;
			// 4枚目の説明用画像.
			case 3:
				ope.sprite = ope_img[3];
			break;
			// それ以外の説明用画像とタイトルフラグの操作.
			default:
				// Count starts at -1, so this branch also runs every idle frame and keeps Title's
				// buttons shown.
				act = false;
				title.act = true;
				ope.color = new Color(0f, 0f, 0f, 0f);
			break;

		}
	}
}
