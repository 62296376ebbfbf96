/*
 * Places the player at one of four start points chosen at random and turns it to face the object
 * named game_main.
 */
using UnityEngine;

public class Charcter_Start : MonoBehaviour {
	public GameObject start_p_0;
	public GameObject start_p_1;
	public GameObject start_p_2;
	public GameObject start_p_3;

	// Use this for initialization
	void Start () {
		float start_p= 	Random.value*4;
		int start_b = (int)start_p;
		// Random.value can return exactly 1, giving 4; that case is folded into start point 2.
		if(start_b == 4){
			start_b = 2;
		}
		switch(start_b){
		case 0 : 
			transform.position = start_p_0.transform.position;
			break;
		case 1 :
			transform.position = start_p_1.transform.position;
			break;
		case 2 : 
			transform.position = start_p_2.transform.position;
			break;
		case 3 :
			transform.position = start_p_3.transform.position;
			break;
		}

		GameObject game_main = GameObject.Find ("game_main");
		transform.LookAt (game_main.transform.position);
	
	}

	
	// Update is called once per frame
	void Update () {

	}
}
