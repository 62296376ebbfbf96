/*
 * Tracks a zombie's hit points; bullets and Enemy_Body_Hp messages lower hp, and once it reaches
 * zero Update rewards game_main and destroys the whole zombie.
 */
using UnityEngine;

public class Enemy_Body : MonoBehaviour {

	public int hp;
	public GameObject enemy_main;
	public GameObject game_main;
	public AudioSource oudio;
	public AudioClip damege_sound;


	// Use this for initialization
	void Start () {
		enemy_main = (transform.root ).gameObject;
		game_main = GameObject.Find ("game_main");
		oudio = enemy_main.transform.FindChild ("zonbi_oudio").GetComponent<AudioSource> ();
	}
	
	void Enemy_Body_Hp(int sub){
	
		hp -= sub;
	
	}

	void Update () {
	
	

		if (hp <= 0) {
			game_main.SendMessage("Score_Add", 500);
			game_main.SendMessage("Time_Add", 5f);
			game_main.SendMessage("Enemy_Add");
			Destroy(enemy_main);


				}

	}


	void OnTriggerEnter(Collider coll){
		if(coll.gameObject.tag == "balet"){
			oudio.PlayOneShot(damege_sound);
			// Knocks the whole zombie, not just this part, two units back along this part's
			// forward axis.
			enemy_main.transform.position -= transform.forward*2.0f;


			hp -- ;
			Destroy(coll.gameObject);
		}
	}
	void OnCollisionEnter(Collision coll){
		if(coll.gameObject.tag == "plyer"){
			// Turns the player toward the zombie and tilts it 50 degrees before ending the game.
			coll.transform.LookAt(transform.position);
			coll.transform.Rotate(new Vector3(-50,0,0));

			game_main.SendMessage("Game_Over");

		}


	}
}
