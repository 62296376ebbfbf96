/*
 * Holds the game-running flag and shows the result screen: Game_Over and Game_Cria play a sound
 * only while the game is still running, then Game_Rizalt stops the game and fills in score and
 * rank, and Update animates the mouse prompt and returns to the title on click.
 */
using UnityEngine;
using UnityEngine.UI;

public class Game_Main : MonoBehaviour {
	public bool game;
	public GameObject rizalt_img;
	public Image back_imge;
	public Image rank_imge;
	public Sprite[] rank = new Sprite[4];
	public Image mouse_img;
	public Text text_score;
	public Text text_enemy;
	public Sprite mause_left;
	public Sprite mause_orizin;
	private Score_Time score_time;
	public AudioClip plyer_deth;
	public AudioClip plyer_cria;
	public AudioSource oudio;
	private int mouse_count;

	// Use this for initialization
	void Start () {
		score_time =	gameObject.GetComponent<Score_Time> ();
		oudio =	gameObject.GetComponent<AudioSource> ();
	}

	void Game_Rizalt (){
		game = false;
		back_imge.color  = new Color (255, 255, 255, 255);
		text_score.text ="最終スコア：" + score_time.score;
		text_enemy.text = "倒したゾンビの数：" + score_time.enemy +"体";
		// Rank sprites run from best at index 0 to worst at 3; a score of 25000 gets rank[1].
		if(score_time.score < 8000 ){
			rank_imge.sprite = rank[3];
		}else if(score_time.score >= 8000 && score_time.score < 20000 ){
			rank_imge.sprite = rank[2];
		}else if(score_time.score >= 20000 && score_time.score < 30000 ){
			rank_imge.sprite = rank[1];
		}else if(score_time.score >= 30000 ){
			rank_imge.sprite = rank[0];
		}
		rank_imge.color = new Color (255, 255, 255, 255);
		mouse_img.color = new Color (255, 255, 255, 255);

	}


	void Game_Cria (){
		if(game){
			oudio.PlayOneShot (plyer_cria);
		}
		Game_Rizalt ();

	}
	
	void Game_Over(){
		// Game_Rizalt clears game, so later calls skip the sound.
		if(game){
			oudio.PlayOneShot (plyer_deth);
		}
		Game_Rizalt ();
	}

	// Update is called once per frame
	void Update () {
		if (game == false) {
			if(Input.GetMouseButtonDown(0) == true){
				Application.LoadLevel("title"); 
			}
			if(mouse_count >= 30){
				mouse_img.sprite = mause_left;
			}else{
				mouse_img.sprite = mause_orizin;
			}
			// Counts 0 to 59 and wraps, so the prompt switches sprite every 30 frames.
			mouse_count =(mouse_count + 1)%60; 

		}
	}
}
