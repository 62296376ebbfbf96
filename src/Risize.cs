/*
 * Rescales and repositions a UI image every frame relative to a 400 by 300 reference screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class Risize : MonoBehaviour {

	public Image img;
	public float scale;
	public float position_x;
	public float position_y;
	public float screen_width = Screen.width;
	public float screen_height = Screen.height;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		screen_width =(Screen.width / 400f);
		screen_height =(Screen.height / 300f);
		// At 800 by 600 both factors are 2: scale 1 becomes 2 and position_x 10 becomes 20.
		img.rectTransform.localScale = new Vector3 (screen_width * scale, screen_height * scale,0);
		img.rectTransform.localPosition = new Vector3(position_x * screen_width,position_y * screen_height ,0);
		}
}
