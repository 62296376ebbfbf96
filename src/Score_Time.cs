using UnityEngine;

public class Score_Time : MonoBehaviour {

	public int score;
	public int enemy;
	public float time;
	private Game_Main game_main;

	// Use this for initialization
	void Start () {
		game_main = gameObject.GetComponent<Game_Main> ();
	}
	
	// Update is called once per frame
	void Update () {
		// Counts down only while the game runs; running out clears the stage.
		if (game_main.game) {
			time -= Time.deltaTime;
			if (time <= 0) {
				time = 0;
				SendMessage("Game_Cria");
			}
		}
	}

	void Score_Add(int add){
		score += add;
	}

	void Time_Add(float add){
		time += add;
	}

	void Enemy_Add(){
		enemy++;
	}
}
